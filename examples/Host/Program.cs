// The host's program: lays out scene "Game", runs frames and reads typed commands from stdin.
using System;
using UnityEngine;

public static class Program
{
    public static int Main(string[] args)
    {
        Scenes.Install();
        Engine.LoadScene("Game");
        Engine.Run(0.5f);
        Engine.Print("Scene Game ready. Commands: click PATH, key NAME [SECONDS], type PATH TEXT, select PATH N, wait SECONDS, show PATH, quit");
        string line;
        while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
        {
            Engine.Print("> " + line);
            if (!Commands.Execute(line)) break;
        }
        return 0;
    }
}
