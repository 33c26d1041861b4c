/*
 * Reads a list of strings from an item reached through another item. The FieldName field of the
 * item named by ItemName holds the name of a second item, and CustomField names the list inside
 * that second item. The list is copied into StoreResult, and the action always finishes, even when
 * the lookup throws.
 */
using UnityEngine;
using System.Collections.Generic;
using GameDataEditor;


namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("Game Data Editor")]
	[Tooltip("Gets a string Array from a GDE Custom Item")]
	public class GDEGetCustomStringArray : GDEActionBase
	{
		[UIHint(UIHint.FsmString)]
		[Tooltip("The field name of the string Array inside the custom item.")]
		public FsmString CustomField;
		
		[UIHint(UIHint.Variable)]
		public FsmArray StoreResult;
		
		public override void Reset() 
		{
			base.Reset();
			
			// The null check skips the reset when no StoreResult has been assigned.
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
                List<string> value = null;
                // There are two paths. When ItemName is a key in DataDictionary, its dictionary is
                // read directly. Otherwise the custom item's name comes from GetString with an
                // empty string as its last argument.
                if (GameDataEditor.GDEDataManager.DataDictionary.ContainsKey(ItemName.Value))
                {
                    GameDataEditor.GDEDataManager.Get(ItemName.Value, out itemDict);
                    itemDict.TryGetString(FieldName.Value, out itemName);
                    // The string read from the outer dictionary goes to GetString with the item
                    // and field names, and GetString's return becomes the custom item's name.
                    itemName = GameDataEditor.GDEDataManager.GetString(ItemName.Value, FieldName.Value, itemName);
                    Dictionary<string, object> customDict;
                    GameDataEditor.GDEDataManager.Get(itemName, out customDict);
                    customDict.TryGetStringList(CustomField.Value, out value);
                }
                else
                {
                    itemName = GameDataEditor.GDEDataManager.GetString(ItemName.Value, FieldName.Value, string.Empty);
                    // Get's result is checked only on this path. If no item matches, value stays
                    // null.
                    if (GameDataEditor.GDEDataManager.Get(itemName, out itemDict))
                    {
                        itemDict.TryGetStringList(CustomField.Value, out value);
                    }
                }
                // The dictionary result, or null, goes to GetStringList with the custom item and
                // field names. Its return is what gets stored.
                value = GameDataEditor.GDEDataManager.GetStringList(itemName, CustomField.Value, value);
                StoreResult.SetArrayContents(value);
                
            }
            catch (UnityException e)
            {
                LogError(e.ToString());
            }
            finally
			{
				// Finish is in finally, so the state machine moves on after a logged
				// UnityException or any other exception.
				Finish();
			}
		}
	}
}
