/*
 * Reads the float list named by FieldName from the item named by ItemName, copies it into
 * StoreResult, and then finishes the action.
 */
using UnityEngine;
using System.Collections.Generic;
using GameDataEditor;


namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("Game Data Editor")]
	[Tooltip("Gets a Float Array from a GDE Item")]
	public class GDEGetFloatArray : GDEActionBase
	{
		[UIHint(UIHint.Variable)]
		public FsmArray StoreResult;
		
		public override void Reset() 
		{
			base.Reset();
			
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
                List<float> value = null;
                // If the item is not found, value stays null. Either way it goes to GetFloatList
                // with the item and field names, and that call's return is stored.
                if (GameDataEditor.GDEDataManager.Get(ItemName.Value, out itemDict))
                {
                    itemDict.TryGetFloatList(FieldName.Value, out value);
                }
                value = GameDataEditor.GDEDataManager.GetFloatList(ItemName.Value, FieldName.Value, value);
                StoreResult.SetArrayContents(value);
                
            }
            catch (UnityException e)
            {
                LogError(e.ToString());
            }
            finally
			{
				// Finish is in finally, so the action completes even after a logged
				// UnityException.
				Finish();
			}
		}
	}
}
