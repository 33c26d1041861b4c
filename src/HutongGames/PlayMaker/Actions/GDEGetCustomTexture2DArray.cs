/*
 * Reads a Texture2D list from an item reached through another item. The FieldName field of the
 * item named by ItemName holds the name of a second item, and CustomField names the texture list
 * inside that second item. The list ends up in StoreResult, and the action always finishes, even
 * when the lookup throws.
 */
using UnityEngine;
using System.Collections.Generic;
using GameDataEditor;


namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("Game Data Editor")]
	[Tooltip("Gets a Texture2D Array from a GDE Custom Item")]
	public class GDEGetCustomTexture2DArray : GDEActionBase
	{
		[UIHint(UIHint.FsmString)]
		[Tooltip("The field name of the Texture2D Array inside the custom item.")]
		public FsmString CustomField;
		
		[UIHint(UIHint.Variable)]
		public FsmArray StoreResult;
		
		public override void Reset() 
		{
			base.Reset();
			
			// The null check skips the reset when StoreResult is unassigned.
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
                List<Texture2D> value = null;
                // If ItemName is a key in DataDictionary, the outer dictionary is read first.
                // Otherwise the custom item's name comes only from GetString with an empty string
                // as its last argument.
                if (GameDataEditor.GDEDataManager.DataDictionary.ContainsKey(ItemName.Value))
                {
                    GameDataEditor.GDEDataManager.Get(ItemName.Value, out itemDict);
                    itemDict.TryGetString(FieldName.Value, out itemName);
                    // The string from the outer item is handed to GetString, and its return names
                    // the custom item whose dictionary is fetched next.
                    itemName = GameDataEditor.GDEDataManager.GetString(ItemName.Value, FieldName.Value, itemName);
                    Dictionary<string, object> customDict;
                    GameDataEditor.GDEDataManager.Get(itemName, out customDict);
                    customDict.TryGetTexture2DList(CustomField.Value, out value);
                }
                else
                {
                    itemName = GameDataEditor.GDEDataManager.GetString(ItemName.Value, FieldName.Value, string.Empty);
                    if (GameDataEditor.GDEDataManager.Get(itemName, out itemDict))
                    {
                        itemDict.TryGetTexture2DList(CustomField.Value, out value);
                    }
                }
                // The list found so far, or null, is passed to GetUnityObjectList with the custom
                // item and field names. Its return is stored.
                value = GameDataEditor.GDEDataManager.GetUnityObjectList(itemName, CustomField.Value, value);
                StoreResult.SetArrayContents(value);
                
            }
            catch (UnityException e)
            {
                LogError(e.ToString());
            }
            finally
			{
				// Finish sits in finally, so it runs after success, after a logged UnityException,
				// or as any other exception leaves.
				Finish();
			}
		}
	}
}
