using System.IO;
using HutongGames.PlayMaker;
using UnityEngine;
using Xunit;

// GDEDataManager is static and the tests share files: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts with no saved files and the game's GDE data freshly read.
/// </summary>
public abstract class GameTest
{
    protected GameTest()
    {
        Directory.Delete(Application.persistentDataPath, true);
        GameDataEditor.GDEDataManager.Init("gde_data");
    }

    // Runs an action as PlayMaker does on entering its state.
    protected static void Enter(FsmStateAction action)
    {
        action.OnEnter();
        Assert.True(action.Finished);
    }

    // What the code run here writes to the console, the host's log stand-in included.
    protected static string Output(System.Action run)
    {
        TextWriter console = System.Console.Out;
        StringWriter output = new StringWriter();
        System.Console.SetOut(output);
        try { run(); }
        finally { System.Console.SetOut(console); }
        return output.ToString();
    }
}
