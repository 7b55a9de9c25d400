// The start: does the Unity player's part for this game. It points the game at the server, registers the
// scene table, loads the first scene, runs the frame loop and takes a user's acts typed on standard input.
using System;
using System.Threading;
using UnityEngine;

public static class Program
{
    public static int Main(string[] args)
    {
        string server = "127.0.0.1:8088";
        for (int i = 0; i < args.Length - 1; i++)
        {
            if (args[i] == "--server")
            {
                server = args[i + 1];
            }
        }
        int colon = server.LastIndexOf(':');
        GameConstant.Server.IP = server.Substring(0, colon);
        GameConstant.Server.PORT = int.Parse(server.Substring(colon + 1));

        SceneTable.Register();
        Thread input = new Thread(ReadCommands);
        input.IsBackground = true;
        input.Start();
        UnityPlayer.Start();
        UnityPlayer.Run();
        // The player ends with its loop, as Unity's does, whatever threads the scripts left waiting.
        Environment.Exit(0);
        return 0;
    }

    private static void ReadCommands()
    {
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            line = line.Trim();
            if (line.Length == 0 || line.StartsWith("#"))
            {
                continue;
            }
            if (line.StartsWith("wait "))
            {
                Thread.Sleep((int)(float.Parse(line.Substring(5)) * 1000));
                continue;
            }
            string command = line;
            try
            {
                Console.Write(UnityPlayer.Call(() => Commands.Run(command)));
            }
            catch (Exception e)
            {
                Console.WriteLine("! " + command + ": " + e.Message);
            }
        }
    }
}
