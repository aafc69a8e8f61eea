// Installs the host's scene layouts as the engine stand-in's scene loader.
using UnityEngine;

public static class Scenes
{
    public static void Install()
    {
        Engine.SceneLoader = name =>
        {
            if (name == "Game") GameScene.Build();
            else if (name == "Online") OnlineScene.Build(); // hook: scene "Online" (examples/Host/OnlineScene.cs)
            else Engine.Print("Scene not found: " + name);
        };
    }
}
