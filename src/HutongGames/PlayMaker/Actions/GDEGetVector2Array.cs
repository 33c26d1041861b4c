/*
 * Reads the Vector2 list named by FieldName from the item named by ItemName, copies it into
 * StoreResult, and then finishes the action.
 */
using UnityEngine;
using System.Collections.Generic;
using GameDataEditor;


namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("Game Data Editor")]
	[Tooltip("Gets a Vector2 Array from a GDE Item")]
	public class GDEGetVector2Array : GDEActionBase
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
                List<Vector2> value = null;
                // When no item matches, value stays null. In either case it is passed to
                // GetVector2List with the item and field names, and that call's return is what
                // StoreResult receives.
                if (GameDataEditor.GDEDataManager.Get(ItemName.Value, out itemDict))
                {
                    itemDict.TryGetVector2List(FieldName.Value, out value);
                }
                value = GameDataEditor.GDEDataManager.GetVector2List(ItemName.Value, FieldName.Value, value);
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
