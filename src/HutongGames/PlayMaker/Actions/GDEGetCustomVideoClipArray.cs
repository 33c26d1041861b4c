/*
 * Reads a VideoClip list from an item reached through another item. The FieldName field of the
 * item named by ItemName holds the name of a second item, and CustomField names the clip list
 * inside that second item. The list is copied into StoreResult, and the action finishes even when
 * the lookup throws.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.Video;
using GameDataEditor;


namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("Game Data Editor")]
	[Tooltip("Gets a VideoClip Array from a GDE Custom Item")]
	public class GDEGetCustomVideoClipArray : GDEActionBase
	{
		[UIHint(UIHint.FsmString)]
		[Tooltip("The field name of the VideoClip Array inside the custom item.")]
		public FsmString CustomField;
		
		[UIHint(UIHint.Variable)]
		public FsmArray StoreResult;
		
		public override void Reset() 
		{
			base.Reset();
			
			// The reset is skipped when StoreResult is null.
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
                List<VideoClip> value = null;
                // If ItemName is a key in DataDictionary, the outer dictionary is read first.
                // Otherwise the custom item's name comes only from GetString with an empty string
                // as its last argument.
                if (GameDataEditor.GDEDataManager.DataDictionary.ContainsKey(ItemName.Value))
                {
                    GameDataEditor.GDEDataManager.Get(ItemName.Value, out itemDict);
                    itemDict.TryGetString(FieldName.Value, out itemName);
                    // The string from the outer item is passed to GetString, and its return names
                    // the custom item to fetch.
                    itemName = GameDataEditor.GDEDataManager.GetString(ItemName.Value, FieldName.Value, itemName);
                    Dictionary<string, object> customDict;
                    GameDataEditor.GDEDataManager.Get(itemName, out customDict);
                    customDict.TryGetVideoClipList(CustomField.Value, out value);
                }
                else
                {
                    itemName = GameDataEditor.GDEDataManager.GetString(ItemName.Value, FieldName.Value, string.Empty);
                    // Get's result is checked only here. If no item is found, value remains null.
                    if (GameDataEditor.GDEDataManager.Get(itemName, out itemDict))
                    {
                        itemDict.TryGetVideoClipList(CustomField.Value, out value);
                    }
                }
                // The clip list found so far, or null, is passed to GetUnityObjectList with the
                // custom item and field names, and its return is what gets stored.
                value = GameDataEditor.GDEDataManager.GetUnityObjectList(itemName, CustomField.Value, value);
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
