// Stand-in for the Unity player: creates the Engine object, runs frames and takes typed lines standing for input and the screen.
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Threading;
using System;
using UnityEngine;

public static class Program
{
    static readonly ConcurrentQueue<string> lines = new ConcurrentQueue<string>();
    static volatile bool inputEnded;

    public static void Main()
    {
        new GameObject("Engine").AddComponent<Engine>();
        Thread reader = new Thread(ReadInput) { IsBackground = true };
        reader.Start();
        RunLoop();
    }

    static void ReadInput()
    {
        string line;
        while ((line = Console.In.ReadLine()) != null)
            lines.Enqueue(line);
        inputEnded = true;
    }

    // About 30 frames a second of real time; typed lines run between frames. At the end of input,
    // the player stops once the lines read so far have run.
    static void RunLoop()
    {
        Stopwatch clock = Stopwatch.StartNew();
        double nextFrame = 0;
        while (true)
        {
            bool ended = inputEnded;
            string line;
            while (lines.TryDequeue(out line))
                if (!Commands.Run(line))
                    return;
            if (ended)
                return;
            PlayerLoop.RunFrame();
            nextFrame += Time.step * 1000.0;
            int wait = (int)(nextFrame - clock.ElapsedMilliseconds);
            if (wait > 0)
                Thread.Sleep(wait);
        }
    }
}
