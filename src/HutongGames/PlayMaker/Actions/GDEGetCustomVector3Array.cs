/*
 * Reads a Vector3 list from an item reached through another item. The FieldName field of the item
 * named by ItemName holds the name of a second item, and CustomField names the list inside that
 * second item. The list is copied into StoreResult, and the action always finishes, whether the
 * lookup succeeds or fails.
 */
using UnityEngine;
using System.Collections.Generic;
using GameDataEditor;


namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("Game Data Editor")]
	[Tooltip("Gets a Vector3 Array from a GDE Custom Item")]
	public class GDEGetCustomVector3Array : GDEActionBase
	{
		[UIHint(UIHint.FsmString)]
		[Tooltip("The field name of the Vector3 Array inside the custom item.")]
		public FsmString CustomField;
		
		[UIHint(UIHint.Variable)]
		public FsmArray StoreResult;
		
		public override void Reset() 
		{
			base.Reset();
			
			// The null check avoids calling Reset on an unassigned StoreResult.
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
                List<Vector3> value = null;
                // There are two ways to find the custom item. When ItemName is a key in
                // DataDictionary, its dictionary is read first. Otherwise GetString is called with
                // an empty string as its last argument.
                if (GameDataEditor.GDEDataManager.DataDictionary.ContainsKey(ItemName.Value))
                {
                    GameDataEditor.GDEDataManager.Get(ItemName.Value, out itemDict);
                    itemDict.TryGetString(FieldName.Value, out itemName);
                    // The string from the outer item goes to GetString, and GetString's return
                    // names the custom item whose dictionary is fetched.
                    itemName = GameDataEditor.GDEDataManager.GetString(ItemName.Value, FieldName.Value, itemName);
                    Dictionary<string, object> customDict;
                    GameDataEditor.GDEDataManager.Get(itemName, out customDict);
                    customDict.TryGetVector3List(CustomField.Value, out value);
                }
                else
                {
                    itemName = GameDataEditor.GDEDataManager.GetString(ItemName.Value, FieldName.Value, string.Empty);
                    // Only this path checks Get's result. When it fails, value stays null.
                    if (GameDataEditor.GDEDataManager.Get(itemName, out itemDict))
                    {
                        itemDict.TryGetVector3List(CustomField.Value, out value);
                    }
                }
                // The list found so far, or null, goes to GetVector3List with the custom item and
                // field names. Its return is stored.
                value = GameDataEditor.GDEDataManager.GetVector3List(itemName, CustomField.Value, value);
                StoreResult.SetArrayContents(value);
                
            }
            catch (UnityException e)
            {
                LogError(e.ToString());
            }
            finally
			{
				// Finish is in finally, so it runs after success, after a logged UnityException,
				// or as any other exception leaves.
				Finish();
			}
		}
	}
}
