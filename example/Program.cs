using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Globalization;
using System.Threading;
using UnityEngine;

/// <summary>
/// Plays the engine: builds the scene, runs about 60 frames a second and carries out the commands
/// read from standard input, one a line. The end of input quits.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Scene.Build();
        BlockingCollection<string> commands = new BlockingCollection<string>();
        new Thread(() =>
        {
            string line;
            while ((line = Console.ReadLine()) != null)
                commands.Add(line);
            commands.Add("quit");
        }) { IsBackground = true }.Start();

        Stopwatch clock = Stopwatch.StartNew();
        double waitUntil = 0;
        while (!Engine.QuitRequested)
        {
            while (clock.Elapsed.TotalSeconds >= waitUntil && commands.TryTake(out string command))
            {
                try
                {
                    if (command.StartsWith("wait "))
                        waitUntil = clock.Elapsed.TotalSeconds + double.Parse(command.Substring(5), CultureInfo.InvariantCulture);
                    else if (command.Trim() != "")
                        Scene.Command(command);
                }
                catch (Exception e)
                {
                    Console.WriteLine(e.InnerException?.Message ?? e.Message);
                }
            }
            Engine.Frame();
            Thread.Sleep(16);
        }
        Engine.Quit();
        // A few more frames let the requests that quitting started go out.
        for (int i = 0; i < 30; i++)
        {
            Engine.Frame();
            Thread.Sleep(16);
        }
    }
}
