/*
 * Writes the bool values held in the PlayMaker array Variable to the field FieldName of the item
 * named by ItemName, then finishes the action.
 */
using System.Linq;
using UnityEngine;


namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("Game Data Editor")]
	[Tooltip("Sets a Bool Array on a GDE Item")]
	public class GDESetBoolArray : GDESetActionBase
	{
		[UIHint(UIHint.Variable)]
		public FsmArray Variable;
		
		public override void Reset()
		{
			base.Reset();

			if(Variable!=null)
			{
				Variable.Reset();
			}
		}
		
		public override void OnEnter() 
		{
			base.OnEnter();
            try
            {
                // ToList copies the array into a List<bool>. A null array is passed on as null
                // rather than as an empty list.
                var value = Variable.boolValues != null ? Variable.boolValues.ToList() : null;
                GameDataEditor.GDEDataManager.SetBoolList(ItemName.Value, FieldName.Value, value);

            }
            catch (UnityException e)
			{
				// On a UnityException, the first log names the item and field that failed, and the
				// second gives the exception text.
				LogError(string.Format("Could not save {0} value to item name:{1}, field name:{2}!", "bool", ItemName.Value, FieldName.Value));
				LogError(e.ToString());
            }
			finally
			{
				Finish();
			}
		}
	}
}
