// Starts the duel on the engine stand-in: 60 frames a second, keys from the console or standard
// input, the console as the screen. Usage: [human players 0-2] [difficulty].
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using UnityEngine;

/// <summary>
/// Runs the duel in real time: a background thread queues keys, and each frame the loop turns them
/// into one-frame Click1 and Click2 presses or a tutorial close, steps the engine by 1/60 s, prints
/// changed labels and sleeps to hold 60 frames a second. After one frame on the winner screen it
/// reports which winner marker is active.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        // Reset clears scenes, TriggerSet and the random seed, so it must come before Register and
        // InitState.
        Engine.Reset();
        UnityEngine.Random.InitState(Environment.TickCount);
        DuelScenes.Register();
        Engine.TriggerSet += (animator, trigger) => Console.WriteLine(animator.name + " <- " + trigger);
        PlayerPrefs.SetInt("playersCount", args.Length > 0 ? int.Parse(args[0]) : 0);
        PlayerPrefs.SetInt("difficulty", args.Length > 1 ? int.Parse(args[1]) : 3);

        ConcurrentQueue<char> keys = new ConcurrentQueue<char>();
        Thread reader = new Thread(() =>
        {
            while (true)
            {
                // Read gives -1 at the end of redirected input, which ends the thread; as a
                // background thread it never keeps the process alive.
                int c = Console.IsInputRedirected ? Console.In.Read() : Console.ReadKey(true).KeyChar;
                if (c < 0) return;
                keys.Enqueue((char)c);
            }
        });
        reader.IsBackground = true;
        reader.Start();

        Engine.LoadLevel(0);
        Dictionary<UILabel, string> shown = new Dictionary<UILabel, string>();
        Stopwatch clock = Stopwatch.StartNew();
        for (int frame = 1; ; frame++)
        {
            // Read before Step, so the loop still runs one full frame on the winner screen before
            // it breaks.
            bool onWinnerScreen = Application.loadedLevel == 1;
            // Cleared each frame, so a key press lasts one frame and several presses in a frame
            // still give 1.
            Input.SetAxis("Click1", 0);
            Input.SetAxis("Click2", 0);
            char key;
            while (keys.TryDequeue(out key))
            {
                if (key == 'a') Input.SetAxis("Click1", 1);
                if (key == 'l') Input.SetAxis("Click2", 1);
                TutorialController tutorial = UnityEngine.Object.FindObjectOfType<TutorialController>();
                if ((key == '\n' || key == '\r' || key == ' ') && tutorial != null) tutorial.CloseTutorial();
            }
            Engine.Step(1f / 60);
            foreach (UILabel label in UnityEngine.Object.FindObjectsOfType<UILabel>())
            {
                string before;
                if (shown.TryGetValue(label, out before) ? before != label.text : label.text.Length > 0)
                    Console.WriteLine(label.name + ": " + label.text);
                shown[label] = label.text;
            }
            if (onWinnerScreen) break;
            // Frame 3 targets 3000 / 60 = 50 ms after start; when behind, frames run without
            // sleeping until the clock is caught up.
            int wait = (int)(frame * 1000 / 60 - clock.ElapsedMilliseconds);
            if (wait > 0) Thread.Sleep(wait);
        }
        foreach (string name in new[] { "Player1Wins", "Player2Wins" })
            Console.WriteLine(name + (Active(name) ? " is shown" : " is hidden"));
    }

    static bool Active(string name)
    {
        foreach (GameObject go in GameObject.FindGameObjectsWithTag("Untagged"))
            if (go.name == name) return true;
        return false;
    }
}
