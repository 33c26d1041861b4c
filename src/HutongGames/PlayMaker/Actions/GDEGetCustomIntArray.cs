/*
 * Reads an int list from a custom item that another item names in a string field, and stores it in
 * a PlayMaker array variable. OnEnter resolves the target item's name, picks a fallback list from
 * that item's data, and then reads CustomField.
 */
using System.Collections.Generic;
using GameDataEditor;
using UnityEngine;
namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("Game Data Editor")]
	[Tooltip("Gets a Int Array from a GDE Custom Item")]
	public class GDEGetCustomIntArray : GDEActionBase
	{
		[UIHint(UIHint.FsmString)]
		[Tooltip("The field name of the int Array inside the custom item.")]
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
				List<int> defaultVal = null;
				if (GDEDataManager.DataDictionary.ContainsKey(ItemName.Value))
				{
					GDEDataManager.Get(ItemName.Value, out _customData);
					_customData.TryGetString(FieldName.Value, out itemName);
					itemName = GDEDataManager.GetString(ItemName.Value, FieldName.Value, itemName);
					Dictionary<string, object> data;
					GDEDataManager.Get(itemName, out data);
					data.TryGetIntList(CustomField.Value, out defaultVal);
				}
				else
				{
					// If the owning item is not in DataDictionary, the target name comes from
					// GetString with an empty fallback. The fallback list is read only when Get
					// finds data under that name.
					itemName = GDEDataManager.GetString(ItemName.Value, FieldName.Value, string.Empty);
					if (GDEDataManager.Get(itemName, out _customData))
					{
						_customData.TryGetIntList(CustomField.Value, out defaultVal);
					}
				}
				var value = GDEDataManager.GetIntList(itemName, CustomField.Value, defaultVal);
				StoreResult.SetArrayContents(value);
			}
			catch (UnityException e)
			{
				LogError(e.ToString());
			}
			finally
			{
				// Because Finish is in finally, the action ends both on success and after a
				// UnityException has been logged.
				Finish();
			}
		}
	}
}
