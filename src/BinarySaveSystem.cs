/*
 * PlayMaker actions that let FSM states drive saving and loading. The save, load and delete
 * actions look up the LoadSaveAll component on a configured GameObject and forward one call to it.
 * The recipe action copies the step history arrays from a leaves FSM into a new recipe and appends
 * it to the RecipeManager list. The log action passes a message to BinarySerializer. Each action
 * does its work synchronously in OnEnter and then calls Finish, so the state moves on in the same
 * frame.
 */
using HutongGames.PlayMaker;
using UnityEngine;
using Tooltip = HutongGames.PlayMaker.TooltipAttribute;

/// <summary>
/// This folder action class handles saving game data in binary format to an encoded file
/// </summary>
[ActionCategory("BinaryLoadSave")]
[Tooltip("Save game data to binary file format")]
public class SaveAllGameData : FsmStateAction
{
	/// <summary>
	/// Must reference a GameObject carrying a LoadSaveAll component; the component is looked up
	/// again on every call rather than cached.
	/// </summary>
	public FsmGameObject loadSaveManagerObject;
	public override void Reset()
	{
		base.Reset();
		this.loadSaveManagerObject = null;
	}
	public override void OnEnter()
	{
		// Finish runs only after the call returns, so a throw from LoadSaveAll leaves the state
		// unfinished.
		SaveAllData();
		Finish();
	}
	public void SaveAllData()
	{
		this.loadSaveManagerObject.Value.GetComponent<LoadSaveAll>().SaveAll();
	}
}

/// <summary>
/// This folder action class handles loading game data in binary format from an encoded file
/// </summary>
[ActionCategory("BinaryLoadSave")]
[Tooltip("Load game data from binary file format")]
public class LoadAllGamedata : FsmStateAction
{
	/// <summary>
	/// Same contract as the save action: the object must carry LoadSaveAll, which here deserializes
	/// the save file and pushes it into the scene.
	/// </summary>
	public FsmGameObject loadSaveManagerObject;
	public override void Reset()
	{
		base.Reset();
		this.loadSaveManagerObject = null;
	}
	public override void OnEnter()
	{
		LoadAllData();
		Finish();
	}
	public void LoadAllData()
	{
		this.loadSaveManagerObject.Value.GetComponent<LoadSaveAll>().LoadAll();
	}
}

/// <summary>
/// This folder action class handles deleting saved game data in binary file format
/// </summary>
[ActionCategory("BinaryLoadSave")]
[Tooltip("Delete saved binary data")]
public class DeleteAllGameDataAction : FsmStateAction
{
	public FsmGameObject loadSaveManagerObject;
	public override void Reset()
	{
		base.Reset();
		this.loadSaveManagerObject = null;
	}
	public override void OnEnter()
	{
		DeleteAllData();
		Finish();
	}

	public void DeleteAllData()
	{
		// Removes the file named by LoadSaveAll.saveFileName; the in-memory GameDataAll and the
		// scene are left as they are.
		this.loadSaveManagerObject.Value.GetComponent<LoadSaveAll>().DeleteSaveGame();
	}
}

/// <summary>
/// This folder action class handles saving recipes to GDE 
/// </summary>
[ActionCategory("Recipe")]
[Tooltip("Saves recipe to GDE from FSM")]
public class SaveRecipeAction : FsmStateAction
{
	/// <summary>
	/// The first PlayMakerFSM on this object must hold the five history arrays read below:
	/// historyMachine, historySettings1 to 3, and historyTimer.
	/// </summary>
	public FsmGameObject targetLeaves;
	public FsmString recipeName;
	public FsmString recipeDescription;

	public FsmGameObject recipeManagerObject;
	public override void Reset()
	{
		base.Reset();
		this.targetLeaves = null;
	}

	public override void OnEnter()
	{
		// Uses the runtime variant, which adds to RecipeManager's in-memory list instead of
		// writing to GDE.
		CreateRuntimeRecipeFromFsmData();
		Finish();
	}

	public void CreateRecipeFromFsmData()
	{
		// GDE variant: the recipe item is keyed by its name, appended to the
		// RecipeBank_TutorialRecipes bank, then UpdateItem and SaveToDisk persist the bank.
		GameDataEditor.GDERecipeFullData rdata = new GameDataEditor.GDERecipeFullData(recipeName.Value);
		rdata.recipeName = recipeName.Value;
		rdata.recipeDescription = recipeDescription.Value;
		rdata.machine = new System.Collections.Generic.List<int>();
		rdata.settings1 = new System.Collections.Generic.List<float>();
		rdata.settings2 = new System.Collections.Generic.List<float>();
		rdata.settings3 = new System.Collections.Generic.List<float>();
		rdata.timer = new System.Collections.Generic.List<int>();
		PlayMakerFSM leavesFsm = targetLeaves.Value.GetComponents<PlayMakerFSM>()[0];
		// The loop length comes from historyMachine alone, and the other four arrays are read at
		// the same index, so each must be at least as long. With three recorded steps, every list
		// gets three entries in matching order.
		for (int i = 0; i < leavesFsm.FsmVariables.GetFsmArray("historyMachine").Length; i++)
		{
			// Unboxing needs the exact stored type, so these array elements must hold ints and the
			// settings arrays must hold floats.
			int historyMachine = (int)leavesFsm.FsmVariables.GetFsmArray("historyMachine").Values[i];
			rdata.machine.Add(historyMachine);

			float historySettings1 = (float)leavesFsm.FsmVariables.GetFsmArray("historySettings1").Values[i];
			rdata.settings1.Add(historySettings1);

			float historySettings2 = (float)leavesFsm.FsmVariables.GetFsmArray("historySettings2").Values[i];
			rdata.settings2.Add(historySettings2);

			float historySettings3 = (float)leavesFsm.FsmVariables.GetFsmArray("historySettings3").Values[i];
			rdata.settings3.Add(historySettings3);

			int historyTimer = (int)leavesFsm.FsmVariables.GetFsmArray("historyTimer").Values[i];
			rdata.timer.Add(historyTimer);

		}
		GameDataEditor.GDERecipeBankData rBdata = new GameDataEditor.GDERecipeBankData(GameDataEditor.GDEItemKeys.RecipeBank_TutorialRecipes);
		rBdata.recipeList.Add(rdata);

		GameDataEditor.GDEDataManager.UpdateItem(rBdata);
		GameDataEditor.GDEDataManager.SaveToDisk();

		
		Debug.Log(rBdata.recipeList.Count);
		foreach (var item in rBdata.recipeList)
		{
			Debug.Log(item.recipeName);
			Debug.Log(item.recipeDescription);

		}
	}
	public void CreateRuntimeRecipeFromFsmData()
	{
		

		RecipeFull rdata = new RecipeFull();
		rdata.recipeName = recipeName.Value;
		rdata.recipeDescription = recipeDescription.Value;
		rdata.machine = new System.Collections.Generic.List<int>();
		rdata.settings1 = new System.Collections.Generic.List<float>();
		rdata.settings2 = new System.Collections.Generic.List<float>();
		rdata.settings3 = new System.Collections.Generic.List<float>();
		rdata.timer = new System.Collections.Generic.List<int>();
		PlayMakerFSM leavesFsm = targetLeaves.Value.GetComponents<PlayMakerFSM>()[0];
		for (int i = 0; i < leavesFsm.FsmVariables.GetFsmArray("historyMachine").Length; i++)
		{
			int historyMachine = (int)leavesFsm.FsmVariables.GetFsmArray("historyMachine").Values[i];
			rdata.machine.Add(historyMachine);

			float historySettings1 = (float)leavesFsm.FsmVariables.GetFsmArray("historySettings1").Values[i];
			rdata.settings1.Add(historySettings1);

			float historySettings2 = (float)leavesFsm.FsmVariables.GetFsmArray("historySettings2").Values[i];
			rdata.settings2.Add(historySettings2);

			float historySettings3 = (float)leavesFsm.FsmVariables.GetFsmArray("historySettings3").Values[i];
			rdata.settings3.Add(historySettings3);

			int historyTimer = (int)leavesFsm.FsmVariables.GetFsmArray("historyTimer").Values[i];
			rdata.timer.Add(historyTimer);

		}

		 // The list is taken by reference, so Add changes RecipeManager's own list, which
		 // LoadSaveAll.SaveRecipes later stores in the save data.
		 System.Collections.Generic.List<RecipeFull> list = recipeManagerObject.Value.GetComponent<RecipeManager>().userRecipeList;
		list.Add(rdata);
		foreach (var item in list)
		{
			Debug.Log(item.recipeName);
			Debug.Log(item.recipeDescription);

		}
	}
}

/// <summary>
/// This folder action class saves a permanent plaintext log
/// </summary>
[ActionCategory("BinaryLoadSave")]
[Tooltip("Save permananet log to a file in persistance path")]
public class SavePermanentLog : FsmStateAction
{
	public FsmString msgToSave;
	public override void Reset()
	{
		base.Reset();
	}
	public override void OnEnter()
	{
		SaveLog();
		Finish();
	}
	public void SaveLog()
	{
		// The message is passed unchanged; file location and format are left to BinarySerializer.
		BinarySerializer.WritePermanentLog(msgToSave.Value);
	}
}
