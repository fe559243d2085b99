using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine's state is static, as Unity's is, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test gets its own folders for the preferences, dataPath and the printer's spool, and the
/// scene that the start builds, driven by the start's commands.
/// </summary>
public abstract class SceneTest : IDisposable
{
    protected readonly string folder = Directory.CreateTempSubdirectory("lottery").FullName;

    protected SceneTest()
    {
        Environment.SetEnvironmentVariable("LOTTERY_PREFS", Path.Combine(folder, "prefs"));
        Environment.SetEnvironmentVariable("LOTTERY_DATA", Path.Combine(folder, "data"));
        Environment.SetEnvironmentVariable("LOTTERY_SPOOL", Path.Combine(folder, "spool"));
        // Dates print with slashes and month first here, so the date code must not rest on the machine's culture.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        // No server listens on a port just freed, unless a test starts one there.
        TestSocketIO.myIp = "http://127.0.0.1:" + FreePort();
    }

    public static int FreePort()
    {
        TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        return port;
    }

    protected static void Run(params string[] commands)
    {
        foreach (string command in commands)
            Scene.Command(command);
    }

    protected static void Frames(int count = 1)
    {
        for (int i = 0; i < count; i++)
            Engine.Frame();
    }

    /// <summary>Runs frames until done holds, for 10 seconds at most.</summary>
    protected static void Until(Func<bool> done)
    {
        Stopwatch clock = Stopwatch.StartNew();
        while (!done())
        {
            Assert.True(clock.Elapsed.TotalSeconds < 10, "timed out; the scene shows:\n" + Scene.Show());
            Engine.Frame();
            Thread.Sleep(5);
        }
    }

    protected static GameObject Object(string name) => Engine.Objects.First(o => o.name == name);

    protected static string Text(string name)
    {
        GameObject owner = Object(name);
        return owner.GetComponent<InputField>()?.text ?? owner.GetComponent<Text>()?.text ?? owner.GetComponent<TextMeshProUGUI>().text;
    }

    protected static bool Focused(string name) => Object(name).GetComponent<InputField>().isFocused;

    protected string[] Jobs(string printer) =>
        Directory.Exists(Path.Combine(folder, "spool", printer)) ? Directory.GetFiles(Path.Combine(folder, "spool", printer)) : new string[0];

    public virtual void Dispose()
    {
        Engine.Quit();
        Frames();
        Directory.Delete(folder, true);
    }
}

/// <summary>The retailer server stand-in, started on a free loopback port for one test.</summary>
public sealed class Server : IDisposable
{
    readonly Process process;
    public readonly List<string> Log = new List<string>();
    public readonly string Url;

    public Server()
    {
        string root = AppContext.BaseDirectory;
        while (!Directory.Exists(Path.Combine(root, "stubs", "server")))
            root = Path.GetDirectoryName(root);
        int port = SceneTest.FreePort();
        Url = "http://127.0.0.1:" + port;
        ProcessStartInfo start = new ProcessStartInfo("node", "server.js")
        {
            WorkingDirectory = Path.Combine(root, "stubs", "server"),
            RedirectStandardOutput = true,
        };
        start.Environment["PORT"] = port.ToString();
        process = Process.Start(start);
        ManualResetEventSlim listening = new ManualResetEventSlim();
        new Thread(() =>
        {
            string line;
            while ((line = process.StandardOutput.ReadLine()) != null)
            {
                lock (Log)
                    Log.Add(line);
                if (line.Contains("listening"))
                    listening.Set();
            }
        }) { IsBackground = true }.Start();
        Assert.True(listening.Wait(10000), "the server stand-in did not start");
    }

    public int Count(string request)
    {
        lock (Log)
            return Log.Count(line => line == request);
    }

    public void Dispose()
    {
        process.Kill();
        process.WaitForExit();
    }
}
