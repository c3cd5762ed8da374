using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in is one static world, so the tests run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from an empty world, no saved progress and the game's first choices.</summary>
public abstract class GameTest
{
    protected GameTest()
    {
        Engine.Reset();
        PlayerPrefs.DeleteAll();
        Constant.SelectedMission = 1;
        Constant.SelectedLevel = 1;
        Constant.SelectedVehicle = 1;
        UIController.moveToLevelSelection = false;
    }

    /// <summary>What the action prints: the scripts' print, the audio device, the ads.</summary>
    protected static string Printed(Action action)
    {
        TextWriter console = Console.Out;
        StringWriter printed = new StringWriter();
        Console.SetOut(printed);
        try { action(); }
        finally { Console.SetOut(console); }
        return printed.ToString();
    }
}
