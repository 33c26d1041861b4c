/*
 * Reads a GameObject list from a custom item that another item names in a string field, and copies
 * it into a PlayMaker array variable. The target item's name is resolved first from ItemName and
 * FieldName. CustomField is then read from that item, with any list already in its data used as
 * the fallback.
 */
using System.Collections.Generic;
using GameDataEditor;
using UnityEngine;
namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("Game Data Editor")]
	[Tooltip("Gets a GameObject Array from a GDE Custom Item")]
	public class GDEGetCustomGameObjectArray : GDEActionBase
	{
		[UIHint(UIHint.FsmString)]
		[Tooltip("The field name of the GameObject Array inside the custom item.")]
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
				List<GameObject> defaultVal = null;
				if (GDEDataManager.DataDictionary.ContainsKey(ItemName.Value))
				{
					GDEDataManager.Get(ItemName.Value, out _customData);
					_customData.TryGetString(FieldName.Value, out itemName);
					itemName = GDEDataManager.GetString(ItemName.Value, FieldName.Value, itemName);
					Dictionary<string, object> data;
					GDEDataManager.Get(itemName, out data);
					data.TryGetGameObjectList(CustomField.Value, out defaultVal);
				}
				else
				{
					itemName = GDEDataManager.GetString(ItemName.Value, FieldName.Value, string.Empty);
					if (GDEDataManager.Get(itemName, out _customData))
					{
						_customData.TryGetGameObjectList(CustomField.Value, out defaultVal);
					}
				}
				// GameObjects are read through the generic GetUnityObjectList. defaultVal is still
				// null here when the else branch found no data for the target item.
				var value = GDEDataManager.GetUnityObjectList<GameObject>(itemName, CustomField.Value, defaultVal);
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
