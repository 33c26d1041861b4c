/*
 * Reads the GameObject list named by FieldName from the item named by ItemName, copies it into
 * StoreResult, and then finishes the action.
 */
using UnityEngine;
using System.Collections.Generic;
using GameDataEditor;


namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("Game Data Editor")]
	[Tooltip("Gets a GameObject Array from a GDE Item")]
	public class GDEGetGameObjectArray : GDEActionBase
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
                List<GameObject> value = null;
                // If no item matches, value stays null. It is then passed to GetUnityObjectList
                // with the item and field names, and that call's return is what gets stored.
                if (GameDataEditor.GDEDataManager.Get(ItemName.Value, out itemDict))
                {
                    itemDict.TryGetGameObjectList(FieldName.Value, out value);
                }
                value = GameDataEditor.GDEDataManager.GetUnityObjectList(ItemName.Value, FieldName.Value, value);
                StoreResult.SetArrayContents(value);
                
            }
            catch (UnityException e)
            {
                LogError(e.ToString());
            }
            finally
			{
				// Finish is in finally, so it runs even after a logged UnityException.
				Finish();
			}
		}
	}
}
