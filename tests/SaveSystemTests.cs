/*
 * Drives the save system through the example scene. SaveChangedScene edits a built scene and saves
 * it; the tests then build a second scene, load into it, and check GDE values, FSM variables,
 * child objects, active flags and sent events. Other tests cover loading with no save, deleting
 * the save, loading one section at a time, recipes made from a leaf collection, the permanent log
 * and the example's command line. Within a test the save files carry over between steps, because
 * only GameTest's constructor clears the persistent folder.
 */
using System;
using System.IO;
using System.Linq;
using GameDataEditor;
using HutongGames.PlayMaker;
using UnityEngine;
using Xunit;
using static ExampleScene;

public class SaveSystemTests : GameTest
{
    /// <summary>
    /// Save and load actions reach the manager through the GameObject it sits on, wrapped as an FSM
    /// variable.
    /// </summary>
    static FsmGameObject Of(LoadSaveAll manager)
    {
        return new FsmGameObject { Value = manager.gameObject };
    }

    /// <summary>
    /// The index counts only PlayMakerFSM components, in the order they were added to the
    /// GameObject.
    /// </summary>
    static PlayMakerFSM Component(GameObject go, int index)
    {
        return go.GetComponents<PlayMakerFSM>()[index];
    }

    /// <summary>
    /// The index counts children in the order they were parented.
    /// </summary>
    static bool Active(GameObject go, int child)
    {
        return go.transform.GetChild(child).gameObject.activeSelf;
    }

    // The example scene, changed from what Build gives, then saved; GDE is then read afresh.
    static void SaveChangedScene()
    {
        LoadSaveAll scene = Build();
        // Each edit here is a value that the load test checks afterwards. Money 750 differs from
        // the 500 that an unedited scene saves in the command-line test.
        new GDEGameDataData("money").gameItem = 750;
        new GDEGameDataData("maxWorkers").gameItem = 6;
        new GDEGameDataData("workers").gameItem = 3;
        new GDEGameDataData("deployed").gameItem = 1;
        new GDEHousingAreaData("HousingArea3").lockStatus = false;
        Fsm(scene.houseObjectList[0], 1).GetFsmInt("status").Value = 2;
        Fsm(scene.houseObjectList[0], 1).GetFsmInt("facilityId").Value = 7;
        FsmVariables leaves = Fsm(Fsm(scene.storageObjectList[0], 1).GetFsmGameObject("leafCollection").Value, 0);
        // 120 is the sum of the three amounts: 60 + 40 + 20.
        leaves.GetFsmArray("leafAmountKgs").SetArrayContents(new[] { 60, 40, 20 });
        leaves.GetFsmInt("totalKgs").Value = 120;
        Fsm(Fsm(scene.fieldObjectList[0], 1).GetFsmGameObject("farmContainer").Value, 0).GetFsmFloat("pH").Value = 6.2f;
        Fsm(scene.factoryObjects[0], 1).GetFsmFloat("timer").Value = 75f;
        Enter(new SaveAllGameData { loadSaveManagerObject = Of(scene) });
        // The edited scene is dropped and GDE is read afresh from gde_data, while the save file
        // stays on disk for the next step.
        GDEDataManager.Init("gde_data");
    }

    [Fact]
    public void LoadAllRestoresWhatSaveAllSaved()
    {
        SaveChangedScene();
        LoadSaveAll scene = Build();
        // Output captures what the load writes to the console, where the line about plucking is
        // expected.
        string log = Output(() => Enter(new LoadAllGamedata { loadSaveManagerObject = Of(scene) }));

        Assert.Contains("Age counter plucking ordered True", log);
        Assert.Equal("750", scene.moneyText.text);
        Assert.Equal(new[] { 750, 6, 3, 1 }, new[] { "money", "maxWorkers", "workers", "deployed" }.Select(k => new GDEGameDataData(k).gameItem));
        Assert.Contains("updateOnDeployment", Component(scene.gameManager, 6).SentEvents);
        Assert.Contains("UpdateWorkerUI", Component(scene.gameManager, 5).SentEvents);

        GameObject house = scene.houseObjectList[0];
        Assert.Equal(2, Fsm(house, 1).GetFsmInt("status").Value);
        Assert.Equal(7, Fsm(house, 1).GetFsmInt("facilityId").Value);
        Assert.Equal("Houses/HousingArea2", house.transform.Find("isoIcon").GetComponent<SpriteRenderer>().sprite.texture.name);
        Assert.False(new GDEHousingAreaData("HousingArea3").lockStatus);
        // The second house was not edited, so its icon keeps no sprite.
        Assert.Null(scene.houseObjectList[1].transform.Find("isoIcon").GetComponent<SpriteRenderer>().sprite);

        FsmVariables storage = Fsm(scene.storageObjectList[0], 1);
        Assert.Equal("Storages/StorageArea1Busy", storage.GetFsmTexture("isoIconBusy").Value.name);
        Assert.Equal(500f, storage.GetFsmFloat("capacity").Value);
        GameObject leaves = storage.GetFsmGameObject("leafCollection").Value;
        // Loading adds one child to the storage, taking it from two children to three; the section
        // test checks the same counts.
        Assert.Equal(3, scene.storageObjectList[0].transform.childCount);
        Assert.Equal(new object[] { 60, 40, 20 }, Fsm(leaves, 0).GetFsmArray("leafAmountKgs").Values);
        Assert.Equal(120, Fsm(leaves, 0).GetFsmInt("totalKgs").Value);
        Assert.Contains("refresh", Component(leaves, 0).SentEvents);
        Assert.True(scene.storageObjectList[0].transform.Find("HProgress").gameObject.activeSelf);
        // HProgress ends up active on the edited storage and inactive on the unedited one.
        Assert.False(scene.storageObjectList[1].transform.Find("HProgress").gameObject.activeSelf);

        GameObject field = scene.fieldObjectList[0];
        GameObject container = Fsm(field, 1).GetFsmGameObject("farmContainer").Value;
        Assert.Equal(6.2f, Fsm(container, 0).GetFsmFloat("pH").Value);
        Assert.Equal(0.8f, Fsm(container, 0).GetFsmFloat("yield").Value);
        Assert.Equal("Clone1", Fsm(container, 0).GetFsmString("plantCloneGDEId").Value);
        Assert.Same(scene.storageObjectList[0], Fsm(container, 0).GetFsmGameObject("storage").Value);
        Assert.True(Fsm(container, 1).GetFsmBool("pluckingOrdered").Value);
        Assert.Equal(4, Fsm(container, 1).GetFsmInt("requiredWorkers").Value);
        Assert.Equal(0.25f, Fsm(container, 2).GetFsmFloat("babyInit").Value);
        Assert.Contains("fieldC", Component(field, 1).SentEvents);
        Assert.Contains("babyLoad", Component(container, 2).SentEvents);
        // Children 0, 3 and 6 of the edited field become active and Land1's GDE status becomes 2,
        // while the unedited field's first child stays inactive.
        Assert.True(Active(field, 0) && Active(field, 3) && Active(field, 6));
        Assert.Equal(2, new GDELandData("Land1").status);
        Assert.False(Active(scene.fieldObjectList[1], 0));

        GameObject factory = scene.factoryObjects[0];
        Assert.Equal("Machines/WitheringBusy", Fsm(factory, 1).GetFsmTexture("isoIconBusy").Value.name);
        Transform machine = factory.transform.Find("isoIcon").GetChild(0);
        Assert.Same(machine.gameObject, Fsm(factory, 1).GetFsmGameObject("machine").Value);
        // The machine is the first child of the factory's isoIcon, scaled to 50 by 50 with z left
        // at 1. The second factory gets no machine.
        Assert.Equal(new Vector3(50f, 50f, 1f), machine.localScale);
        Assert.Equal(75f, Fsm(factory, 1).GetFsmFloat("timer").Value);
        Assert.Equal(60f, Fsm(factory, 1).GetFsmFloat("settings2").Value);
        Assert.Equal(0, scene.factoryObjects[1].transform.Find("isoIcon").childCount);
    }

    [Fact]
    public void LoadAllWithNoSaveLeavesTheSceneAndDeleteRemovesTheSave()
    {
        LoadSaveAll scene = Build();
        Enter(new SaveAllGameData { loadSaveManagerObject = Of(scene) });
        // Saving an unchanged scene still writes the file that the delete action must then remove.
        Assert.True(File.Exists(BinarySerializer.GetFilePath(scene.saveFileName)));
        Enter(new DeleteAllGameDataAction { loadSaveManagerObject = Of(scene) });
        Assert.False(File.Exists(BinarySerializer.GetFilePath(scene.saveFileName)));

        // With no save file, load changes nothing: the money text stays 0 and no FSM gets an
        // event.
        Enter(new LoadAllGamedata { loadSaveManagerObject = Of(scene) });
        Assert.Equal("0", scene.moneyText.text);
        Assert.Empty(Component(scene.houseObjectList[0], 1).SentEvents);
        Assert.Empty(Component(scene.fieldObjectList[0], 1).SentEvents);
    }

    [Fact]
    public void EachSectionLoadRestoresItsOwnSectionOnly()
    {
        SaveChangedScene();
        LoadSaveAll scene = Build();
        PlayMakerFSM house = Component(scene.houseObjectList[0], 1);
        Transform storage = scene.storageObjectList[0].transform, field = scene.fieldObjectList[0].transform;

        // Each section load touches only its own objects. The storage keeps two children until
        // LoadStorage runs, and the field keeps eight until LoadField runs.
        scene.LoadHouses();
        Assert.Equal(7, house.FsmVariables.GetFsmInt("facilityId").Value);
        Assert.Equal(2, storage.childCount);
        scene.LoadStorage();
        Assert.Equal(3, storage.childCount);
        Assert.Equal(8, field.childCount);
        scene.LoadField();
        Assert.Equal(9, field.childCount);
        // After all three section loads, the house FSM has received exactly one event. The money
        // text stays 0 because none of these sections loads money.
        Assert.Single(house.SentEvents);
        Assert.Equal("0", scene.moneyText.text);
    }

    static SaveRecipeAction RecipeAction(LoadSaveAll scene)
    {
        // Targets the first storage's leaf collection, whose history supplies the recipe's steps.
        return new SaveRecipeAction
        {
            targetLeaves = Fsm(scene.storageObjectList[0], 1).GetFsmGameObject("leafCollection"),
            recipeName = new FsmString { Value = "Green" },
            recipeDescription = new FsmString { Value = "first try" },
            recipeManagerObject = new FsmGameObject { Value = scene.recipeManager.gameObject }
        };
    }

    [Fact]
    public void RuntimeRecipeIsMadeFromTheLeavesHistoryAndKeptBySaveAndLoad()
    {
        LoadSaveAll scene = Build();
        Enter(RecipeAction(scene));
        Enter(new SaveAllGameData { loadSaveManagerObject = Of(scene) });
        LoadSaveAll loaded = Build();
        Enter(new LoadAllGamedata { loadSaveManagerObject = Of(loaded) });

        // The recipe made in the first scene must come back as the second scene's only user
        // recipe, with two steps taken from the leaves.
        RecipeFull recipe = Assert.Single(loaded.recipeManager.userRecipeList);
        Assert.Equal("first try", recipe.recipeDescription);
        Assert.Equal(new[] { 1, 2 }, recipe.machine);
        Assert.Equal(new[] { 0.5f, 0.7f }, recipe.settings1);
        Assert.Equal(new[] { 1f, 2f }, recipe.settings3);
        Assert.Equal(new[] { 45, 90 }, recipe.timer);
    }

    [Fact]
    public void RecipeFromFsmDataGoesIntoTutorialRecipesAndToDisk()
    {
        // Called directly rather than through Enter. Re-reading gde_data afterwards shows that the
        // recipe reached disk as the only tutorial recipe.
        RecipeAction(Build()).CreateRecipeFromFsmData();
        GDEDataManager.Init("gde_data");

        GDERecipeFullData recipe = Assert.Single(new GDERecipeBankData(GDEItemKeys.RecipeBank_TutorialRecipes).recipeList);
        Assert.Equal("Green", recipe.recipeName);
        Assert.Equal(new[] { 1, 2 }, recipe.machine);
        Assert.Equal(new[] { 30f, 60f }, recipe.settings2);
        Assert.Equal(new[] { 45, 90 }, recipe.timer);
    }

    [Fact]
    public void PermanentLogKeepsEachMessageAsALine()
    {
        Enter(new SavePermanentLog { msgToSave = new FsmString { Value = "planted Land1" } });
        Enter(new SavePermanentLog { msgToSave = new FsmString { Value = "sold 20 kg" } });
        // Each message becomes one line, in the order it was saved.
        Assert.Equal(new[] { "planted Land1", "sold 20 kg" }, File.ReadAllLines(BinarySerializer.GetFilePath(BinarySerializer.PermanentLogName)));
    }

    [Fact]
    public void ExampleRunsActionsFromItsCommandLine()
    {
        // Main must return 0. Its arguments run as commands from left to right, with recipe
        // followed by a name and a description.
        Func<string[], string> run = args => Output(() => Assert.Equal(0, Program.Main(args)));
        run(new[] { "recipe", "Green", "first try", "save", "log", "started" });
        string loaded = run(new[] { "load" });
        // Money 500 comes from the unedited scene, and 2 steps matches the two entries per array
        // seen in the recipe tests.
        Assert.Contains("money: 500", loaded);
        Assert.Contains("recipe: Green (first try), 2 steps", loaded);
        string deleted = run(new[] { "delete", "load" });
        Assert.Contains("money: 0", deleted);
        Assert.DoesNotContain("recipe:", deleted);
        // Delete removes the save and its recipe, but the permanent log keeps the single line
        // written earlier.
        Assert.Equal(new[] { "started" }, File.ReadAllLines(BinarySerializer.GetFilePath(BinarySerializer.PermanentLogName)));
    }
}
