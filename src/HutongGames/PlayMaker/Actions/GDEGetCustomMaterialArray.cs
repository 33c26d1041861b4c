/*
 * Reads a Material list from a custom item that another item points to through a string field, and
 * writes it into a PlayMaker array variable. The target item's name is resolved first, then its
 * CustomField list is read, with the list found in its data dictionary as the fallback.
 */
using System.Collections.Generic;
using GameDataEditor;
using UnityEngine;
namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("Game Data Editor")]
	[Tooltip("Gets a Material Array from a GDE Custom Item")]
	public class GDEGetCustomMaterialArray : GDEActionBase
	{
		[UIHint(UIHint.FsmString)]
		[Tooltip("The field name of the Material Array inside the custom item.")]
		public FsmString CustomField;

		[UIHint(UIHint.Variable)]
		public FsmArray StoreResult;

		public override void Reset()
		{
			base.Reset();
			// StoreResult is cleared only when it is assigned, so Reset works when the field is
			// null.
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
				List<Material> defaultVal = null;
				if (GDEDataManager.DataDictionary.ContainsKey(ItemName.Value))
				{
					GDEDataManager.Get(ItemName.Value, out _customData);
					_customData.TryGetString(FieldName.Value, out itemName);
					itemName = GDEDataManager.GetString(ItemName.Value, FieldName.Value, itemName);
					Dictionary<string, object> data;
					GDEDataManager.Get(itemName, out data);
					data.TryGetMaterialList(CustomField.Value, out defaultVal);
				}
				else
				{
					itemName = GDEDataManager.GetString(ItemName.Value, FieldName.Value, string.Empty);
					if (GDEDataManager.Get(itemName, out _customData))
					{
						_customData.TryGetMaterialList(CustomField.Value, out defaultVal);
					}
				}
				// Materials go through the generic GetUnityObjectList, the same path the
				// GameObject variant uses.
				var value = GDEDataManager.GetUnityObjectList<Material>(itemName, CustomField.Value, defaultVal);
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
