// Stand-in for Unity: time, input, screen, PlayerPrefs, Resources, scenes, logging and the other static services the
// game's scripts call, only with the members they use. Not Unity's code; see README.md.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using TMPro;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float timeScale { get; set; } = 1f;
    }

    /// <summary>
    /// Members are numbered from 0 in this stub, so a KeyCode cast to int differs from Unity, where
    /// None is 0 but Alpha1 is 49.
    /// </summary>
    public enum KeyCode
    {
        None, Alpha1, Alpha2, Alpha3, Alpha4, Alpha9, B, D, Escape, F, K, LeftArrow, N, P, R, RightArrow, S, T
    }

    public static class Input
    {
        // The host has no pointer position: the pointer is at the screen's corner.
        public static Vector3 mousePosition { get { return new Vector3(0f, 0f); } }

        public static bool GetKeyDown(KeyCode key)
        {
            return Engine.keysDown.Contains(key);
        }

        public static bool GetKeyUp(KeyCode key)
        {
            return Engine.keysUp.Contains(key);
        }

        public static bool GetMouseButtonDown(int button)
        {
            return Engine.mouseDown.Contains(button);
        }

        public static bool GetMouseButtonUp(int button)
        {
            return Engine.mouseUp.Contains(button);
        }
    }

    public static class Screen
    {
        /// <summary>
        /// The size is fixed at 1920 by 1080 in this stub; Unity reports the real window or screen
        /// size.
        /// </summary>
        public static int width { get { return 1920; } }
        public static int height { get { return 1080; } }
    }

    public static class Application
    {
        // The setting PERSISTENT_DATA_PATH names the folder of PlayerPrefs and the save file.
        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");
                if (string.IsNullOrEmpty(path))
                {
                    path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Pohjantahti");
                }
                Directory.CreateDirectory(path);
                return path;
            }
        }
    }

    // Kept in the file PlayerPrefs.txt under Application.persistentDataPath, written on every change.
    public static class PlayerPrefs
    {
        private static Dictionary<string, string> values;
        private static string loadedFrom;

        private static string file
        {
            get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); }
        }

        internal static void forget()
        {
            values = null;
        }

        private static Dictionary<string, string> all()
        {
            string path = file;
            if (values == null || loadedFrom != path)
            {
                values = new Dictionary<string, string>();
                loadedFrom = path;
                if (File.Exists(path))
                {
                    foreach (string line in File.ReadAllLines(path))
                    {
                        int tab = line.IndexOf('\t');
                        if (tab > 0)
                        {
                            values[line.Substring(0, tab)] = line.Substring(tab + 1);
                        }
                    }
                }
            }
            return values;
        }

        private static void set(string key, string value)
        {
            all()[key] = value;
            File.WriteAllLines(loadedFrom, values.Select(p => p.Key + "\t" + p.Value));
        }

        public static bool HasKey(string key)
        {
            return all().ContainsKey(key);
        }

        public static int GetInt(string key)
        {
            return all().TryGetValue(key, out string v) && int.TryParse(v, NumberStyles.Integer, CultureInfo.InvariantCulture, out int i) ? i : 0;
        }

        public static void SetInt(string key, int value)
        {
            set(key, value.ToString(CultureInfo.InvariantCulture));
        }

        public static float GetFloat(string key)
        {
            return all().TryGetValue(key, out string v) && float.TryParse(v, NumberStyles.Float, CultureInfo.InvariantCulture, out float f) ? f : 0f;
        }

        public static void SetFloat(string key, float value)
        {
            set(key, value.ToString("R", CultureInfo.InvariantCulture));
        }
    }

    // Loads from the Resources folder beside the program. A file is an asset of the kind its extension names; a folder
    // is what LoadAll reads (an atlas of sprites, a pool of clips). Prefabs are built by the host and registered by path.
    public static class Resources
    {
        private static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

        internal static string root
        {
            get { return Path.Combine(AppContext.BaseDirectory, "Resources"); }
        }

        private static Object loadFile(string file)
        {
            if (cache.TryGetValue(file, out Object cached))
            {
                return cached;
            }
            string relative = Path.GetRelativePath(root, file).Replace('\\', '/');
            string path = relative.Substring(0, relative.Length - Path.GetExtension(relative).Length);
            Object asset;
            switch (Path.GetExtension(file))
            {
                // A .png always becomes a Sprite here, so Load<Texture2D> on it gives null, unlike
                // Unity, which can return the texture of an imported image.
                case ".png": asset = new Sprite(); break;
                case ".wav": asset = new AudioClip(); break;
                case ".asset": asset = new TMP_FontAsset(); break;
                case ".controller": asset = new RuntimeAnimatorController(); break;
                case ".prefab": Engine.prefabs.TryGetValue(path, out GameObject prefab); return prefab;
                default: return null;
            }
            asset.name = Path.GetFileNameWithoutExtension(file);
            cache[file] = asset;
            return asset;
        }

        public static Object Load(string path)
        {
            string full = Path.Combine(root, path.TrimEnd('/'));
            string folder = Path.GetDirectoryName(full);
            if (!Directory.Exists(folder))
            {
                return null;
            }
            string name = Path.GetFileName(full);
            string file = Directory.GetFiles(folder).OrderBy(f => f, StringComparer.Ordinal)
                .FirstOrDefault(f => Path.GetFileNameWithoutExtension(f) == name);
            return file == null ? null : loadFile(file);
        }

        public static T Load<T>(string path) where T : Object
        {
            return Load(path) as T;
        }

        public static T[] LoadAll<T>(string path) where T : Object
        {
            string full = Path.Combine(root, path.TrimEnd('/'));
            if (Directory.Exists(full))
            {
                return Directory.GetFiles(full, "*", SearchOption.AllDirectories).OrderBy(f => f, StringComparer.Ordinal)
                    .Select(loadFile).OfType<T>().ToArray();
            }
            T single = Load<T>(path);
            return single == null ? new T[0] : new[] { single };
        }
    }

    public static class Debug
    {
        // Plain log lines are printed only when the setting UNITY_LOG is set; warnings and errors always.
        public static void Log(object message)
        {
            if (!string.IsNullOrEmpty(Environment.GetEnvironmentVariable("UNITY_LOG")))
            {
                Console.Error.WriteLine(message);
            }
        }

        public static void LogWarning(object message)
        {
            Console.Error.WriteLine("Warning: " + message);
        }

        public static void LogError(object message)
        {
            Console.Error.WriteLine("Error: " + message);
        }
    }

    public enum CursorMode
    {
        Auto
    }

    public static class Cursor
    {
        internal static Texture2D current;

        /// <summary>
        /// Only the texture is recorded; the hotspot and mode are ignored and no cursor changes,
        /// unlike Unity, which sets the hardware cursor.
        /// </summary>
        public static void SetCursor(Texture2D texture, Vector2 hotspot, CursorMode cursorMode)
        {
            current = texture;
        }
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class AsyncOperation
    {
        public float progress { get; internal set; }
        public bool allowSceneActivation { get; set; } = true;
        internal bool isDone;
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public sealed class HeaderAttribute : Attribute
    {
        /// <summary>
        /// The argument is dropped; Unity keeps it in a public field (header, min and max, tooltip)
        /// for the inspector.
        /// </summary>
        public HeaderAttribute(string header)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class TooltipAttribute : Attribute
    {
        public TooltipAttribute(string tooltip)
        {
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // As in Unity, the scene is replaced at the end of the current frame.
        public static void LoadScene(string sceneName)
        {
            Engine.requestScene(sceneName, null);
        }

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            AsyncOperation operation = new AsyncOperation();
            Engine.requestScene(sceneName, operation);
            return operation;
        }
    }
}
