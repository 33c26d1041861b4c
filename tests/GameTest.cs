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
}
