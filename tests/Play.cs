// Test helper: a fresh game started through the host, with what it prints captured.
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class Play : IDisposable
{
    readonly TextWriter console = Console.Out;
    readonly StringWriter printed = new StringWriter();

    protected Play()
    {
        Console.SetOut(printed);
        Engine.Reset();
        PlayerPrefs.DeleteAll();
        Constants.starttime = false;
        ModeSelection.FreeMoode = false;
        Host.Start();
    }

    public void Dispose() => Console.SetOut(console);

    protected string Printed => printed.ToString();

    protected static void Run(params string[] commands)
    {
        foreach (var c in commands) Host.Run(c);
    }

    protected static bool Shown(string name) => GameObject.Find(name) != null;

    /// <summary>AppLovin has no rewarded video from now on.</summary>
    protected static void NoVideo()
    {
        AppLovin.SdkKey = "";
        AppLovin.LoadRewardedInterstitial();
    }

    /// <summary>The menu answered, then level selection, then the level chosen.</summary>
    protected static void StartLevel(int level = 1) =>
        Run("AdsManager.SetGDPRActivation true", "load 2", "LevelSelectionScript.LevelSelect " + level, "wait 0.1");
}
