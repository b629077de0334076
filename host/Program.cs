// The host program: does Unity's part for the game's scripts and no more. It registers the scenes "Map" and
// "MainMenu" (built in code, see MapScene.cs and MainMenuScene.cs), starts the one named on the command line, runs the
// frames and takes typed commands from standard input until its end (see Commands.cs).
//   dotnet run --project host -- [Map|MainMenu] [--seed N]
// PlayerPrefs and the save file live in the folder named by the setting PERSISTENT_DATA_PATH.
using System;
using UnityEngine;

public static class Program
{
    public static int Main(string[] args)
    {
        string scene = "Map";
        for (int i = 0; i < args.Length; i++)
        {
            if (args[i] == "--seed" && i + 1 < args.Length)
            {
                Engine.seed(int.Parse(args[++i]));
            }
            else
            {
                scene = args[i];
            }
        }

        Scenes.register();
        Engine.loadScene(scene);
        Engine.frame();

        string line;
        while ((line = Console.ReadLine()) != null)
        {
            if (!Commands.run(line, Console.Out))
            {
                break;
            }
        }
        return 0;
    }
}
