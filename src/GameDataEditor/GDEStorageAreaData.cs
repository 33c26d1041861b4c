/*
 * Reads the StorageArea item's icons and capacity, each looked up in GDEDataManager on every get.
 * There are no setters. A missing icon gives null and a missing capacity gives 0.
 */
namespace GameDataEditor
{
    using UnityEngine;

    /// <summary>
    /// A StorageArea item: a storage's icons and capacity.
    /// </summary>
    public class GDEStorageAreaData : GDEItemData
    {
        public GDEStorageAreaData(string key) : base(key, "StorageArea")
        {
        }

        public Texture2D isoIcon
        {
            get { return Get("isoIcon", GDEExtensionMethods.ToUnityObject<Texture2D>); }
        }

        public Texture2D isoIconBusy
        {
            get { return Get("isoIconBusy", GDEExtensionMethods.ToUnityObject<Texture2D>); }
        }

        public float capacityInKgs
        {
            // Integer or decimal JSON values both read as float: 500 becomes 500f.
            get { return Get("capacityInKgs", GDEExtensionMethods.ToFloat); }
        }
    }
}
