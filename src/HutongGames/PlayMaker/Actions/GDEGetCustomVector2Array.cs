/*
 * Reads a Vector2 list from an item reached through another item. The FieldName field of the item
 * named by ItemName holds the name of a second item, and CustomField names the list inside that
 * second item. The list is copied into StoreResult, and the action finishes whether the lookup
 * succeeds or throws.
 */
using UnityEngine;
using System.Collections.Generic;
using GameDataEditor;


namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("Game Data Editor")]
	[Tooltip("Gets a Vector2 Array from a GDE Custom Item")]
	public class GDEGetCustomVector2Array : GDEActionBase
	{
		[UIHint(UIHint.FsmString)]
		[Tooltip("The field name of the Vector2 Array inside the custom item.")]
		public FsmString CustomField;
		
		[UIHint(UIHint.Variable)]
		public FsmArray StoreResult;
		
		public override void Reset() 
		{
			base.Reset();
			
			// Resetting is skipped when StoreResult is null.
			if(StoreResult!=null)
			{
				StoreResult.Reset();
			}
		}
        
		public override void OnEnter() 
		{
            try
            {
                Dictionary<string, object> itemDict;
                string itemName;
                List<Vector2> value = null;
                // If ItemName is a key in DataDictionary, its dictionary is read. Otherwise the
                // custom item's name comes only from GetString, given an empty string as its last
                // argument.
                if (GameDataEditor.GDEDataManager.DataDictionary.ContainsKey(ItemName.Value))
                {
                    GameDataEditor.GDEDataManager.Get(ItemName.Value, out itemDict);
                    itemDict.TryGetString(FieldName.Value, out itemName);
                    // The string taken from the outer item is passed to GetString, and its return
                    // is the custom item's name.
                    itemName = GameDataEditor.GDEDataManager.GetString(ItemName.Value, FieldName.Value, itemName);
                    Dictionary<string, object> customDict;
                    GameDataEditor.GDEDataManager.Get(itemName, out customDict);
                    customDict.TryGetVector2List(CustomField.Value, out value);
                }
                else
                {
                    itemName = GameDataEditor.GDEDataManager.GetString(ItemName.Value, FieldName.Value, string.Empty);
                    // Get's result is checked only on this path. With no matching item, value
                    // stays null.
                    if (GameDataEditor.GDEDataManager.Get(itemName, out itemDict))
                    {
                        itemDict.TryGetVector2List(CustomField.Value, out value);
                    }
                }
                // The dictionary value, or null, goes to GetVector2List with the custom item and
                // field names. Its return is what StoreResult receives.
                value = GameDataEditor.GDEDataManager.GetVector2List(itemName, CustomField.Value, value);
                StoreResult.SetArrayContents(value);
                
            }
            catch (UnityException e)
            {
                LogError(e.ToString());
            }
            finally
			{
				// Finish is in finally, so the action completes after a logged UnityException and
				// also when any other exception leaves.
				Finish();
			}
		}
	}
}
