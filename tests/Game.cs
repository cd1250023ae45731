using System;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A fresh player for each test: the stand-in server in-process on a free port, the engine reset
/// and the example's Login scene loaded, driven with the example's own commands.
/// </summary>
public class Game : IDisposable
{
    protected readonly GameServer server = new GameServer();
    public readonly string Url;

    public Game()
    {
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        server.Start(port);
        Url = "http://127.0.0.1:" + port + "/";
        Engine.Reset();
        PlayerPrefs.DeleteAll();
        Application.quitRequested = false;
        Input.SetButton("Fire1", false);
        Program.Register(Url);
        Program.Load("Login");
    }

    public void Dispose() { server.Stop(); }

    /// <summary>A guest starts from the login screen and lands in the main menu.</summary>
    public static void EnterMenu(string name = "Tester")
    {
        Do("type Login/Normal/InputName/Label " + name);
        Do("click Login onClickStartNormal");
        Do("run 1");
    }

    /// <summary>Sets a player's coins and kills on the server, as a save from the room does.</summary>
    protected void Save(string id, int coins, string kills = "")
    {
        server.Handle("save", k => k == "id" ? id : k == "score" ? coins.ToString() : kills);
    }

    public static void Do(string command) { Program.Command(command); }

    public static GameObject Find(string path) { return Engine.Find(path); }

    public static string Text(string path) { return Find(path).GetComponent<UILabel>().text; }
}
