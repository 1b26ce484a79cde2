using System;
using System.IO;
using UnityEngine;

/// <summary>
/// Runs the game as the example's host does, a frame at a time.
/// </summary>
public static class TestGame
{
    public static StringWriter Log;

    /// <summary>
    /// Starts the game on the scene; setup runs on the fresh assets before the scene loads.
    /// </summary>
    public static void Load(string scene, Action setup = null)
    {
        Log = new StringWriter();
        Engine.Out = Log;
        Scenes.Start(scene);
        setup?.Invoke();
        Engine.Frame();
    }

    /// <summary>
    /// Runs the game through the example's host with timed input lines and returns its log.
    /// </summary>
    public static string Play(string scene, float seconds, string input = "", bool realTime = false)
    {
        Log = new StringWriter();
        Engine.Out = Log;
        Program.Run(scene, seconds, input, realTime);
        return Log.ToString();
    }

    public static void Run(float seconds)
    {
        for (var i = 0; i < Math.Round(seconds * 60); i++)
        {
            Engine.Frame();
        }
    }

    public static T Get<T>(string name) => Engine.Find(name).GetComponent<T>();
}
