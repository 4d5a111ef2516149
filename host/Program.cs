// The start: the server address, the first scene, then the player's typed commands from standard input or a file.
using System;
using System.IO;
using UnityEngine.Headless;

public static class Program
{
    public static void Main(string[] args)
    {
        string file = null;
        string server = Environment.GetEnvironmentVariable("DOG_TRIBE_SERVER");
        for (int i = 0; i < args.Length; i++)
        {
            if (args[i] == "--server" && i + 1 < args.Length) server = args[++i];
            else file = args[i];
        }
        if (!string.IsNullOrEmpty(server)) HTTPDate.BaseUrl = server.TrimEnd('/') + "/";
        Host.Register();
        Host.Start();
        using (TextReader input = file == null ? Console.In : new StreamReader(file))
            Commands.Run(input, Console.Out);
    }
}
