// The start: does the Unity player's part. Builds "main", then reads commands, one a line, from standard
// input until its end. serverstatics' addresses come from GAME_SERVER_URL and GAME_INSTALL_URL or from
// the arguments --server URL and --install URL.
using System;
using UnityEngine;

public static class Program
{
    public static int Main(string[] args)
    {
        Scenes.serverUrl = Environment.GetEnvironmentVariable("GAME_SERVER_URL") ?? "";
        Scenes.installServerUrl = Environment.GetEnvironmentVariable("GAME_INSTALL_URL") ?? "";
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            if (args[i] == "--server") Scenes.serverUrl = args[i + 1];
            else if (args[i] == "--install") Scenes.installServerUrl = args[i + 1];
        }
        Shell.Start();
        string line;
        while (!Application.quitRequested && (line = Console.ReadLine()) != null)
        {
            Console.WriteLine("> " + line);
            try
            {
                Shell.Do(line);
            }
            catch (Exception e)
            {
                Exception inner = e.InnerException ?? e;
                Console.WriteLine("error: " + inner.Message);
            }
        }
        return 0;
    }
}
