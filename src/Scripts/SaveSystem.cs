/*
 * Saves and loads one binary save file under Unity's persistent data path, both methods building
 * the path from the shared fileName. SaveGame copies a PlayerStatistics into a PlayerData and
 * serializes it, replacing any earlier file; LoadGame reads it back through a binder that admits
 * only PlayerData, returning null if no file exists.
 */
using UnityEngine;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

public class SaveSystem
{
    public static string fileName = "save.ptg";
	public static void SaveGame (PlayerStatistics player) {
		BinaryFormatter formatter = new BinaryFormatter ();
		string path = Path.Combine (Application.persistentDataPath, fileName);
		FileStream stream = new FileStream(path, FileMode.Create);

		PlayerData data = new PlayerData (player);

		try {
			formatter.Serialize (stream, data);
		} finally {
			stream.Close ();
		}
	}

	public static PlayerData LoadGame(){
		// The "loading" flag is set before the existence check, so it stays set even when no save
		// is found.
		PlayerPrefs.SetInt ("loading", 1);
        string path = Path.Combine(Application.persistentDataPath, fileName);
		if (File.Exists (path)) {
			BinaryFormatter formatter = new BinaryFormatter ();
			formatter.Binder = new PlayerDataBinder ();
			FileStream stream = new FileStream (path, FileMode.Open);
			try {
				return formatter.Deserialize (stream) as PlayerData;
			} finally {
				stream.Close ();
			}
		} else {
			Debug.LogError ("Save file not found in: " + path);
			return null;
		}
	}

	// A save file holds a PlayerData and nothing else: no other type is built from the file.
	class PlayerDataBinder : SerializationBinder {
		public override System.Type BindToType (string assemblyName, string typeName) {
			// Only the type name is compared; the assembly name is ignored.
			if (typeName != typeof (PlayerData).FullName) {
				throw new SerializationException ("Save file holds an unexpected type: " + typeName);
			}
			return typeof (PlayerData);
		}
	}

}
