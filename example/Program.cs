/*
 * Drives the game from standard input: the scene is built and given one frame so that its scripts
 * run Awake and Start, then each line becomes a tap, a change to the GB flags, a menu or store
 * call, an ad close, or a network change. After each command the engine advances, usually by one
 * frame, and the screen is printed again. Typing quit or reaching the end of input stops the loop.
 */
using System;
using System.Globalization;
using AppodealAds.Unity.Api;
using UnityEngine;

/// <summary>
/// Does the engine's part: loads the scene, runs its frames and passes on the player's taps and
/// button presses, typed one a line; prints the screen after each.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        if (args.Length > 0)
        {
            // The first argument replaces the save folder, and it is set before the scene is built
            // and its first frame runs.
            Application.persistentDataPath = args[0];
        }
        Scene scene = Scene.Build();
        Engine.Frame();
        scene.Print();
        string line;
        while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            menu m = scene.menu;
            int frames = 1;
            try
            {
                switch (words.Length > 0 ? words[0] : "")
                {
                    case "tap": m.tap(); break;
                    case "finger": GB.finger = 1; GB.fingerb = 0; break;
                    case "head": GB.finger = 0; GB.fingerb = 1; break;
                    case "clear": GB.finger = 0; GB.fingerb = 0; break;
                    // For example, wait 1.5 runs 90 frames at 60 a second, and any time under one
                    // frame, such as 0, still runs one. A missing or unparsable number throws, is
                    // caught below, and leaves frames at 1.
                    case "wait": frames = Math.Max(1, (int)(float.Parse(words[1], CultureInfo.InvariantCulture) * 60)); break;
                    case "store": m.OpenStore(); break;
                    case "close": m.CloseStore(); break;
                    case "item": m.StoreOpen(int.Parse(words[1])); break;
                    case "sound": m.SoundOffOn(); break;
                    case "restart": m.Restart(); break;
                    case "x2": m.Ads2x(); break;
                    case "watch": Appodeal.CloseRewardedVideo(true); break;
                    case "skip": Appodeal.CloseRewardedVideo(false); break;
                    case "leaderboard": m.ShowLeaderboard(); break;
                    case "noads": scene.purchases.BuyNonConsumable(0); break;
                    case "offline": Application.internetReachability = NetworkReachability.NotReachable; break;
                    case "online": Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork; break;
                    // An empty line also lands here, and continue skips both the frames and the
                    // print, so the game does not advance.
                    default: Console.WriteLine("unknown command: " + line); continue;
                }
            }
            catch (Exception e)
            {
                // As the engine's console would, the error is shown and the game goes on.
                Console.WriteLine(e.GetType().Name + ": " + e.Message);
            }
            for (int i = 0; i < frames; i++)
            {
                Engine.Frame();
            }
            scene.Print();
        }
    }
}
