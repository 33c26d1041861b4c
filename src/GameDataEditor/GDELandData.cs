/*
 * Wraps the Land item of one key as typed properties that read and write GDEDataManager on every
 * access. The values live in the shared dictionary, not in this object, so two GDELandData with
 * the same key see the same values.
 */
namespace GameDataEditor
{
    using System;

    /// <summary>
    /// A Land item: a field's status and soil.
    /// </summary>
    public class GDELandData : GDEItemData
    {
        public GDELandData(string key) : base(key, "Land")
        {
        }

        public int status
        {
            // A missing item or field gives 0. A stored double is rounded by Convert.ToInt32: 2.6
            // reads back as 3.
            get { return Get("status", Convert.ToInt32); }
            // Creates the item if it is new, without a _gdeSchema.
            set { Set("status", value); }
        }

        public float pH
        {
            get { return Get("pH", GDEExtensionMethods.ToFloat); }
            set { Set("pH", value); }
        }

        public float npk
        {
            get { return Get("npk", GDEExtensionMethods.ToFloat); }
            set { Set("npk", value); }
        }

        public float org
        {
            get { return Get("org", GDEExtensionMethods.ToFloat); }
            set { Set("org", value); }
        }

        public float tex
        {
            get { return Get("tex", GDEExtensionMethods.ToFloat); }
            set { Set("tex", value); }
        }

        public float drain
        {
            get { return Get("drain", GDEExtensionMethods.ToFloat); }
            set { Set("drain", value); }
        }

        public float depth
        {
            get { return Get("depth", GDEExtensionMethods.ToFloat); }
            set { Set("depth", value); }
        }

        public int landAltitude
        {
            get { return Get("landAltitude", Convert.ToInt32); }
            set { Set("landAltitude", value); }
        }
    }
}
