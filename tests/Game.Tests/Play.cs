using System;
using System.IO;
using System.Linq;
using UnityEngine;

// A run of the host's scene on its own data folder, driven with the host's typed commands, as a player plays it.
public sealed class Play
{
    public readonly string data;

    public Play(string scene = "Map", string dataFolder = null, int seed = 1)
    {
        // Without a folder a new temporary one is made; passing an earlier Play's data folder lets
        // a second start read that Play's save.
        this.data = dataFolder ?? Directory.CreateTempSubdirectory("pohjantahti-").FullName;
        // This variable and the statics below are process-wide, which is why the assembly runs its
        // tests one at a time.
        Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", this.data);
        // A new process: the game's statics as they start.
        PlayerStatistics.BASE_BONUS_ATT = 3;
        PlayerStatistics.BASE_BONUS_DEF = 3;
        Engine.reset();
        Engine.seed(seed);
        Scenes.register();
        Engine.loadScene(scene);
        Engine.frame();
    }

    // Runs typed commands and returns what they printed.
    public string run(params string[] commands)
    {
        StringWriter output = new StringWriter();
        foreach (string command in commands)
        {
            Commands.run(command, output);
        }
        return output.ToString();
    }

    public T get<T>(string name)
    {
        // Falls back to the first engine object of that name; default (null for a component) when
        // neither finds one.
        GameObject go = Commands.find(name) ?? Engine.allObjects().FirstOrDefault(o => o.name == name);
        return go == null ? default(T) : go.GetComponent<T>();
    }

    public bool shown(string name)
    {
        return Commands.find(name) != null;
    }
}
