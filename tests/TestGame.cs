// Test helpers: a scene started through the host's layout on a clean engine, and the web server stand-in.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class TestGame
{
    public static readonly List<string> Printed = new List<string>();

    /// Empties the engine and Photon, lets `prefs` set the saved data, then loads the scene as the host does.
    public static void Start(string scene = "Game", Action prefs = null)
    {
        Engine.Reset();
        PhotonNetwork.Reset();
        Printed.Clear();
        Engine.Print = Printed.Add;
        Scenes.Install();
        prefs?.Invoke();
        Engine.LoadScene(scene);
        Engine.Run(0.5f);
    }

    public static GameObject Find(string path) => GameObject.Find(path);

    public static T Get<T>(string path) where T : Component => GameObject.Find(path).GetComponent<T>();

    public static string Text(string path) => Get<Text>(path).text;

    public static bool Shown(string path) => GameObject.Find(path) is GameObject g && g.activeInHierarchy;

    /// A player's click through the host, then the frames the host runs after a command.
    public static bool Click(string path)
    {
        bool ran = Get<Button>(path).Click();
        Engine.Run(Commands.SettleSeconds);
        return ran;
    }
}

/// The web server stand-in as its own process on a free loopback port; WWW_BASE points the game at it.
public sealed class WebServer : IDisposable
{
    private readonly Process process;
    public readonly string Base;

    public WebServer(string down = "")
    {
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        var start = new ProcessStartInfo("dotnet", "\"" + Path.Combine(AppContext.BaseDirectory, "WebServer.dll") + "\" " + port)
        {
            RedirectStandardOutput = true,
            UseShellExecute = false,
        };
        start.Environment["WEBSERVER_DOWN"] = down;
        start.Environment["WEBSERVER_RANKING_FILE"] = "";
        var listening = new ManualResetEventSlim();
        process = new Process { StartInfo = start };
        process.OutputDataReceived += (s, e) => listening.Set();
        process.Start();
        process.BeginOutputReadLine();
        Assert.True(listening.Wait(TimeSpan.FromSeconds(30)), "web server did not start");
        Base = "http://127.0.0.1:" + port;
        Environment.SetEnvironmentVariable("WWW_BASE", Base);
    }

    public void Dispose()
    {
        Environment.SetEnvironmentVariable("WWW_BASE", null);
        process.Kill();
        process.WaitForExit();
    }
}
