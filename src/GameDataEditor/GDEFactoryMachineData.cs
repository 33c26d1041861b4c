/*
 * Reads the FactoryMachine item's three asset-path fields as loaded Unity objects. They are
 * read-only here and looked up in GDEDataManager on every get, so a missing item or field gives
 * null.
 */
namespace GameDataEditor
{
    using UnityEngine;

    /// <summary>
    /// A FactoryMachine item: a machine's icons and prefab.
    /// </summary>
    public class GDEFactoryMachineData : GDEItemData
    {
        /// <summary>
        /// The schema name is kept on the object and written as _gdeSchema only by UpdateItem.
        /// </summary>
        public GDEFactoryMachineData(string key) : base(key, "FactoryMachine")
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

        public GameObject machinePrefab
        {
            get { return Get("machinePrefab", GDEExtensionMethods.ToUnityObject<GameObject>); }
        }
    }
}
