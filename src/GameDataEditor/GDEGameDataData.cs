namespace GameDataEditor
{
    using System;

    /// <summary>
    /// A GameData item: one number of the game, such as money.
    /// </summary>
    public class GDEGameDataData : GDEItemData
    {
        public GDEGameDataData(string key) : base(key, "GameData")
        {
        }

        public int gameItem
        {
            get { return Get("gameItem", Convert.ToInt32); }
            set { Set("gameItem", value); }
        }
    }
}
