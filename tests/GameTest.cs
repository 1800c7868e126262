// What every test stands on: the server stand-in started once on a free loopback port with http_proxy
// pointing at it, and a new game (fresh save folder and statics) booted through the host before each test.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public sealed class ServerFixture : IDisposable
{
    readonly Process server;
    public readonly string Url;

    public ServerFixture()
    {
        var start = new ProcessStartInfo("dotnet", "\"" + Path.Combine(AppContext.BaseDirectory, "GameServer.dll") + "\" --port 0")
        { RedirectStandardOutput = true, UseShellExecute = false };
        server = Process.Start(start);
        string line = server.StandardOutput.ReadLine() ?? "";
        Url = line.Substring(line.IndexOf("http://", StringComparison.Ordinal));
        Environment.SetEnvironmentVariable("http_proxy", Url);
        HttpClient.DefaultProxy = new WebProxy(Url);
    }

    public void Dispose() { server.Kill(); server.Dispose(); }
}

[CollectionDefinition("game")]
public class GameCollection : ICollectionFixture<ServerFixture> { }

[Collection("game")]
public abstract class GameTest
{
    protected readonly ServerFixture Server;
    readonly StringWriter printed = new StringWriter();

    protected GameTest(ServerFixture server)
    {
        Server = server;
        NewGame("");
    }

    /// <summary>A new player (no save) signed in as user ("" = nobody), at the Menu.</summary>
    protected void NewGame(string user)
    {
        Environment.SetEnvironmentVariable("GAME_SAVE_DIR", Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N")));
        Environment.SetEnvironmentVariable("GAME_USER", user);
        NewRun.Restore();
        Engine.Errors.Clear();
        Console.SetOut(printed);
        GameHost.Boot();
    }

    /// <summary>Runs host commands, one a line, and gives back what they and the game printed.</summary>
    protected string Do(params string[] lines)
    {
        printed.GetStringBuilder().Clear();
        foreach (var l in lines) printed.WriteLine(GameHost.Execute(l));
        return printed.ToString();
    }

    protected static GameObject On(string name) { return GameHost.Find<Component>(name); }
    protected static string TextOf(string name) { return On(name).GetComponent<tk2dTextMesh>().text; }
    protected static bool Shown(string name) { return On(name) != null; }
    protected static void NoErrors() { Assert.Empty(Engine.Errors.Select(e => e.Message)); }
}

/// <summary>
/// The game's statics as a new run has them, taken when the tests load and put back before each game
/// (invoking a type initializer again doesn't run it on .NET 10).
/// </summary>
static class NewRun
{
    static readonly List<(FieldInfo field, object value)> values = new List<(FieldInfo, object)>();

    [ModuleInitializer]
    internal static void Take()
    {
        foreach (var t in new[] { typeof(GameManager), typeof(DataController), typeof(ShopController), typeof(SystemBagController), typeof(DemonSave) })
            foreach (var f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                if (!f.IsLiteral && !f.IsInitOnly) values.Add((f, Copy(f.GetValue(null))));
    }

    public static void Restore()
    {
        foreach (var (field, value) in values) field.SetValue(null, Copy(value));
    }

    static object Copy(object v)
    {
        if (v is Array a) return a.Clone();
        if (v is IList l && v.GetType().IsGenericType) return Activator.CreateInstance(v.GetType(), l);
        return v;
    }
}
