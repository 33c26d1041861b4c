/*
 * Reads a float list from a custom item that another item points to through a string field, and
 * stores it in a PlayMaker array variable. OnEnter first resolves the target item's name from
 * ItemName and FieldName, then reads CustomField from that item. Finish runs at the end, so the
 * action completes on the frame it is entered.
 */
using System.Collections.Generic;
using GameDataEditor;
using UnityEngine;
namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("Game Data Editor")]
	[Tooltip("Gets a Float Array from a GDE Custom Item")]
	public class GDEGetCustomFloatArray : GDEActionBase
	{
		[UIHint(UIHint.FsmString)]
		[Tooltip("The field name of the float Array inside the custom item.")]
		public FsmString CustomField;

		[UIHint(UIHint.Variable)]
		public FsmArray StoreResult;

		public override void Reset()
		{
			base.Reset();
			if (StoreResult != null)
			{
				StoreResult.Reset();
			}
		}

		public override void OnEnter()
		{
			try
			{

				Dictionary<string, object> _customData;
				string itemName;
				List<float> defaultVal = null;
				// When the owning item is in DataDictionary, its own field value is the fallback
				// for GetString, and the list read from the target item's data is the fallback for
				// GetFloatList.
				if (GDEDataManager.DataDictionary.ContainsKey(ItemName.Value))
				{
					GDEDataManager.Get(ItemName.Value, out _customData);
					_customData.TryGetString(FieldName.Value, out itemName);
					itemName = GDEDataManager.GetString(ItemName.Value, FieldName.Value, itemName);
					Dictionary<string, object> data;
					GDEDataManager.Get(itemName, out data);
					data.TryGetFloatList(CustomField.Value, out defaultVal);
				}
				else
				{
					itemName = GDEDataManager.GetString(ItemName.Value, FieldName.Value, string.Empty);
					if (GDEDataManager.Get(itemName, out _customData))
					{
						_customData.TryGetFloatList(CustomField.Value, out defaultVal);
					}
				}
				var value = GDEDataManager.GetFloatList(itemName, CustomField.Value, defaultVal);
				StoreResult.SetArrayContents(value);
			}
			catch (UnityException e)
			{
				LogError(e.ToString());
			}
			finally
			{
				Finish();
			}
		}
	}
}
