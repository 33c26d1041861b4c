namespace GameDataEditor
{
    using System;
    using UnityEngine;

    /// <summary>
    /// A HousingArea item: a house's icon and whether it is locked.
    /// </summary>
    public class GDEHousingAreaData : GDEItemData
    {
        public GDEHousingAreaData(string key) : base(key, GDESchemaKeys.HousingArea)
        {
        }

        public Texture2D isoIcon
        {
            get { return Get("isoIcon", GDEExtensionMethods.ToUnityObject<Texture2D>); }
        }

        public bool lockStatus
        {
            get { return Get("lockStatus", Convert.ToBoolean); }
            set { Set("lockStatus", value); }
        }
    }
}
