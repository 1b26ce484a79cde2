// The host: it plays the engine's part. It loads a scene built in code (Scenes.cs), runs the frames
// and applies timed input lines from standard input, "<second> <action> <args>".
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    public static void Main(string[] args)
    {
        var seconds = args.Length > 1 ? Number(args[1]) : 10f;
        Run(args.Length > 0 ? args[0] : null, seconds, Console.IsInputRedirected ? Console.In.ReadToEnd() : "", true);
    }

    /// <summary>
    /// Runs the scene (the first in build order when none is named) for the given seconds at 60
    /// frames a second, until the game quits. In real time, as the engine runs, frame N starts no
    /// earlier than N/60 s after the start; otherwise the frames run back to back.
    /// </summary>
    public static void Run(string scene, float seconds, string input, bool realTime = false)
    {
        var clock = System.Diagnostics.Stopwatch.StartNew();
        Scenes.Start(scene);
        var lines = input.Split('\n').Select(l => l.Trim().Split(' ', 3)).Where(w => w.Length > 1 && !w[0].StartsWith("#"))
            .OrderBy(w => Number(w[0])).ToList();
        var taps = new List<string>();
        for (var frame = 0; frame < seconds * 60 && !Engine.QuitRequested; frame++)
        {
            taps.ForEach(c => Input.Set(c, false));
            taps.Clear();
            for (; lines.Count > 0 && Number(lines[0][0]) <= frame * Time.FrameStep + 1e-4f; lines.RemoveAt(0))
            {
                Apply(lines[0][1], lines[0].Length > 2 ? lines[0][2] : "", taps);
            }
            while (realTime && clock.Elapsed.TotalSeconds < frame * Time.FrameStep)
            {
                Thread.Sleep(1);
            }
            Engine.Frame();
        }
    }

    static float Number(string text) => float.Parse(text, CultureInfo.InvariantCulture);

    static void Apply(string action, string rest, List<string> taps)
    {
        var args = rest.Split(' ');
        switch (action)
        {
            case "press":
            case "tap":
                Input.Set(rest, true);
                if (action == "tap") taps.Add(rest);
                break;
            case "release": Input.Set(rest, false); break;
            case "mouse": Input.mousePosition = new Vector3(Number(args[0]), Number(args[1])); break;
            case "mousedown": Input.Set("Mouse0", true); break;
            case "mouseup": Input.Set("Mouse0", false); break;
            case "touch":
                Input.mousePosition = new Vector3(Number(args[0]), Number(args[1]));
                Input.touchCount = 1;
                Input.Set("Mouse0", true);
                break;
            case "untouch":
                Input.touchCount = 0;
                Input.Set("Mouse0", false);
                break;
            case "platform": Application.platform = Enum.Parse<RuntimePlatform>(rest); break;
            case "click":
                var button = Engine.Find(rest)?.GetComponent<Button>();
                var clickable = button != null && button.enabled && button.interactable && button.gameObject.activeInHierarchy
                    && button.GetComponentInParent<Canvas>().enabled;
                Engine.Log(clickable ? "click " + rest : $"click {rest}: nothing to click");
                if (clickable) button.onClick.Invoke();
                break;
            case "event":
                Engine.Find(args[0])?.GetComponent<SkeletonAnimation>()?.RaiseEvent(rest.Substring(args[0].Length).Trim());
                break;
            case "dump": Engine.Log(Engine.Dump(rest)); break;
            case "call":
                try
                {
                    Scenes.Call(args[0], args.Length > 1 ? rest.Substring(args[0].Length + 1) : "");
                }
                catch (Exception e)
                {
                    Debug.LogError(e.Message);
                }
                break;
            default: Engine.Log("unknown input: " + action); break;
        }
    }
}
