/*
 * Initialises GDE from the "gde_data" file, builds the example scene, then turns each command-line
 * word into a PlayMaker action wired to the scene's LoadSaveAll component and runs its OnEnter at
 * once, in argument order. After the last action it prints the money text, each building's status,
 * the user recipes and the save and log file paths. Init has to come before Build, because Build
 * writes a Land item into GDE's data and Init replaces that data. An unknown word or a missing
 * argument stops the run with the usage text and exit code 1, but the actions before it have
 * already run.
 */
using System;
using System.Collections.Generic;
using System.IO;
using HutongGames.PlayMaker;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The start. Unity would load the scene and PlayMaker enter the states that run the actions;
/// here the program does that part: it builds the scene, initialises GDE as the game's first
/// state would, runs the actions named on its command line, in order, and prints the scene.
/// </summary>
public static class Program
{
    /// <summary>
    /// Printed to standard error when a word is unknown or lacks the arguments it needs.
    /// </summary>
    const string Usage = "usage: save | load | delete | recipe <name> <description> | log <text>, any number, in order";

    public static int Main(string[] args)
    {
        // Must run before Build: Init assigns a new DataDictionary, so running it afterwards would
        // drop the Land1 status that Build stores.
        GameDataEditor.GDEDataManager.Init("gde_data");
        LoadSaveAll manager = ExampleScene.Build();
        // One FsmGameObject shared by the save, load and delete actions, all pointing at the same
        // manager.
        FsmGameObject managerObject = new FsmGameObject { Value = manager.gameObject };
        // Words that take arguments advance i themselves with ++i. For example, "recipe Tea Green
        // save" uses indexes 0 to 2 for the recipe, and the loop then reads "save" at index 3.
        for (int i = 0; i < args.Length; i++)
        {
            // Each pass builds one action and runs it before the next word is read, so a later
            // action sees what an earlier one changed.
            FsmStateAction action;
            if (args[i] == "save")
            {
                action = new SaveAllGameData { loadSaveManagerObject = managerObject };
            }
            else if (args[i] == "load")
            {
                action = new LoadAllGamedata { loadSaveManagerObject = managerObject };
            }
            else if (args[i] == "delete")
            {
                action = new DeleteAllGameDataAction { loadSaveManagerObject = managerObject };
            }
            else if (args[i] == "recipe" && i + 2 < args.Length)
            {
                action = new SaveRecipeAction
                {
                    // The leaves of the first storage, whose history the recipe is made from.
                    targetLeaves = ExampleScene.Fsm(manager.storageObjectList[0], 1).GetFsmGameObject("leafCollection"),
                    recipeName = new FsmString { Value = args[++i] },
                    recipeDescription = new FsmString { Value = args[++i] },
                    recipeManagerObject = new FsmGameObject { Value = manager.recipeManager.gameObject }
                };
            }
            else if (args[i] == "log" && i + 1 < args.Length)
            {
                // Needs one following word, which becomes the message.
                action = new SavePermanentLog { msgToSave = new FsmString { Value = args[++i] } };
            }
            else
            {
                Console.Error.WriteLine(Usage);
                // Effects of the actions that already ran, such as written files, stay in place.
                return 1;
            }
            // Only OnEnter is called: there are no states or transitions, and Finished is not
            // checked.
            action.OnEnter();
        }
        Print(manager);
        return 0;
    }

    static void Print(LoadSaveAll manager)
    {
        Console.WriteLine("money: " + manager.moneyText.text);
        // Order is houses, storages, fields, then factories. Every building's status is read from
        // its second FSM.
        foreach (List<GameObject> objects in new[] { manager.houseObjectList, manager.storageObjectList, manager.fieldObjectList, manager.factoryObjects })
        {
            foreach (GameObject go in objects)
            {
                // GetFsmInt creates a missing variable with 0, so a bare building prints "status
                // 0" unless an action set it.
                Console.WriteLine(go.name + ": status " + ExampleScene.Fsm(go, 1).GetFsmInt("status"));
            }
        }
        foreach (RecipeFull recipe in manager.recipeManager.userRecipeList)
        {
            // The step count is the number of entries in machine.
            Console.WriteLine("recipe: " + recipe.recipeName + " (" + recipe.recipeDescription + "), " + recipe.machine.Count + " steps");
        }
        string saveFile = BinarySerializer.GetFilePath(manager.saveFileName);
        // " (none)" is appended when no save file exists, for instance after a delete.
        Console.WriteLine("save file: " + saveFile + (File.Exists(saveFile) ? "" : " (none)"));
        Console.WriteLine("log file: " + BinarySerializer.GetFilePath(BinarySerializer.PermanentLogName));
    }
}

/// <summary>
/// Builds the objects and FSMs that a LoadSaveAll component is wired to, as a Unity scene holds
/// them: two of each kind, the first in use and the second bare.
/// </summary>
public static class ExampleScene
{
    /// <summary>
    /// Index picks among the PlayMakerFSM components in the order Create added them, so it must be
    /// below the fsmCount used for that object. The variables come back by reference, so writes go
    /// into the component.
    /// </summary>
    public static FsmVariables Fsm(GameObject go, int index)
    {
        return go.GetComponents<PlayMakerFSM>()[index].FsmVariables;
    }

    // A GameObject with its PlayMakerFSMs and named, inactive children.
    static GameObject Create(string name, int fsmCount, params string[] children)
    {
        GameObject go = new GameObject(name);
        for (int i = 0; i < fsmCount; i++)
        {
            // Every FSM starts with no variables; the first Get of a name creates it.
            go.AddComponent<PlayMakerFSM>();
        }
        foreach (string childName in children)
        {
            GameObject child = new GameObject(childName);
            // Children start inactive.
            child.SetActive(false);
            // Children are found later by name or by index under the parent's transform.
            child.transform.SetParent(go.transform);
        }
        return go;
    }

    /// <summary>
    /// Wires every field of a new LoadSaveAll and fills only the first of each building kind with
    /// values, leaving the second at defaults.
    /// </summary>
    public static LoadSaveAll Build()
    {
        LoadSaveAll manager = new GameObject("LoadSaveManager").AddComponent<LoadSaveAll>();
        manager.moneyText = new GameObject("MoneyText").AddComponent<Text>();
        manager.moneyText.text = "0";
        // The game manager gets seven empty FSMs.
        manager.gameManager = Create("GameManager", 7);
        manager.recipeManager = new GameObject("RecipeManager").AddComponent<RecipeManager>();
        // Prefabs that are copied below for storage1's leaves (one FSM) and field1's farm
        // container (three FSMs).
        manager.leavesPrefab = Create("Leaves", 1);
        manager.farmContainerPrefab = Create("FarmContainer", 3);
        manager.houseObjectList = new List<GameObject>();
        manager.storageObjectList = new List<GameObject>();
        manager.fieldObjectList = new List<GameObject>();
        manager.factoryObjects = new List<GameObject>();
        // i runs 1 and 2, giving House1, House2, Storage1, Storage2 and so on.
        for (int i = 1; i <= 2; i++)
        {
            GameObject house = Create("House" + i, 2, "isoIcon");
            // The house's isoIcon child gets a SpriteRenderer; the factories' isoIcon children do
            // not.
            house.transform.Find("isoIcon").gameObject.AddComponent<SpriteRenderer>();
            manager.houseObjectList.Add(house);
            GameObject storage = Create("Storage" + i, 2, "HProgress");
            // Storage instance ids are 10 + i: 11 and 12.
            Fsm(storage, 1).GetFsmInt("storageInstanceId").Value = 10 + i;
            manager.storageObjectList.Add(storage);
            // Children by index: 0 plant, 3 plucking, 6 growth.
            GameObject field = Create("Field" + i, 2, "Plant", "Soil", "Water", "Plucking", "Rest", "Harvest", "Growth");
            // Field ids 1 and 2 go into the field's first FSM, while its other values go into the
            // second.
            Fsm(field, 0).GetFsmInt("iD").Value = i;
            manager.fieldObjectList.Add(field);
            manager.factoryObjects.Add(Create("Factory" + i, 2, "isoIcon", "HProgress"));
        }

        FsmVariables house1 = Fsm(manager.houseObjectList[0], 1);
        house1.GetFsmInt("status").Value = 1;
        house1.GetFsmInt("facilityId").Value = 3;

        GameObject storage1 = manager.storageObjectList[0];
        Fsm(storage1, 1).GetFsmInt("status").Value = 1;
        Fsm(storage1, 1).GetFsmInt("iD").Value = 1;
        Fsm(storage1, 1).GetFsmFloat("capacity").Value = 500f;
        // The leaves are a copy of the prefab placed under storage1, and the storage's
        // leafCollection points at them.
        GameObject leaves = UnityEngine.Object.Instantiate(manager.leavesPrefab, storage1.transform);
        Fsm(storage1, 1).GetFsmGameObject("leafCollection").Value = leaves;
        FsmVariables leavesFsm = Fsm(leaves, 0);
        // The two amounts sum to the totalKgs set next: 120 + 80 = 200.
        leavesFsm.GetFsmArray("leafAmountKgs").SetArrayContents(new[] { 120, 80 });
        leavesFsm.GetFsmInt("totalKgs").Value = 200;
        // The five history arrays run in parallel, two entries each; index k of every array
        // belongs to the same step.
        leavesFsm.GetFsmArray("historyMachine").SetArrayContents(new[] { 1, 2 });
        leavesFsm.GetFsmArray("historySettings1").SetArrayContents(new[] { 0.5f, 0.7f });
        leavesFsm.GetFsmArray("historySettings2").SetArrayContents(new[] { 30f, 60f });
        leavesFsm.GetFsmArray("historySettings3").SetArrayContents(new[] { 1f, 2f });
        leavesFsm.GetFsmArray("historyTimer").SetArrayContents(new[] { 45, 90 });

        // A planted field: the game's planting state writes the status into GDE's Land item too.
        GameObject field1 = manager.fieldObjectList[0];
        // Writes straight into GDEDataManager, creating item Land1 if the data file lacks it.
        new GameDataEditor.GDELandData("Land1").status = 2;
        Fsm(field1, 1).GetFsmInt("status").Value = 2;
        Fsm(field1, 1).GetFsmInt("ageInDays").Value = 12;
        Fsm(field1, 1).GetFsmBool("ready").Value = true;
        // The container's three FSMs hold soil values (0), plant count (1) and growth (2).
        GameObject container = UnityEngine.Object.Instantiate(manager.farmContainerPrefab, field1.transform);
        Fsm(field1, 1).GetFsmGameObject("farmContainer").Value = container;
        FsmVariables soil = Fsm(container, 0);
        soil.GetFsmFloat("pH").Value = 5.5f;
        soil.GetFsmFloat("yield").Value = 0.8f;
        soil.GetFsmInt("landAltitude").Value = 1200;
        soil.GetFsmString("plantCloneGDEId").Value = "Clone1";
        // The soil refers to GDE items by key: Clone1 and the Land1 item written above.
        soil.GetFsmString("landGDEId").Value = "Land1";
        soil.GetFsmInt("ageInDays").Value = 12;
        // The soil's storage variable points back to storage1.
        soil.GetFsmGameObject("storage").Value = storage1;
        Fsm(container, 1).GetFsmBool("pluckingOrdered").Value = true;
        Fsm(container, 1).GetFsmInt("ageInDays").Value = 12;
        Fsm(container, 2).GetFsmFloat("babyCounter").Value = 0.25f;
        Fsm(container, 2).GetFsmBool("babyFlag").Value = true;

        // Factory1 is running (status 1) with a timer and three settings; factory2 keeps all
        // defaults.
        FsmVariables factory1 = Fsm(manager.factoryObjects[0], 1);
        factory1.GetFsmInt("status").Value = 1;
        factory1.GetFsmFloat("timer").Value = 30f;
        factory1.GetFsmFloat("settings1").Value = 0.5f;
        factory1.GetFsmFloat("settings2").Value = 60f;
        factory1.GetFsmFloat("settings3").Value = 2f;
        return manager;
    }
}
