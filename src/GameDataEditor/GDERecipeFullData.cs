/*
 * Wraps one RecipeFull item; every get and set goes through GDEDataManager under the item's key.
 * Missing fields read as null. A RecipeBank builds these from its key list and writes them back
 * through UpdateItem.
 */
namespace GameDataEditor
{
    using System.Collections.Generic;

    /// <summary>
    /// A RecipeFull item: a recipe's name, description and steps.
    /// </summary>
    public class GDERecipeFullData : GDEItemData
    {
        public GDERecipeFullData(string key) : base(key, "RecipeFull")
        {
        }

        public string recipeName
        {
            get { return GDEDataManager.GetString(Key, "recipeName", null); }
            set { Set("recipeName", value); }
        }

        public string recipeDescription
        {
            get { return GDEDataManager.GetString(Key, "recipeDescription", null); }
            set { Set("recipeDescription", value); }
        }

        public List<int> machine
        {
            // After a set this returns the stored List<int> itself, so adding to it changes the
            // item. After loading JSON each get returns a new converted copy instead.
            get { return GDEDataManager.GetIntList(Key, "machine", null); }
            set { Set("machine", value); }
        }

        public List<int> timer
        {
            get { return GDEDataManager.GetIntList(Key, "timer", null); }
            set { Set("timer", value); }
        }

        public List<float> settings1
        {
            get { return GDEDataManager.GetFloatList(Key, "settings1", null); }
            // Stored as given, so the caller's list and the item share one list until it is
            // replaced.
            set { Set("settings1", value); }
        }

        public List<float> settings2
        {
            get { return GDEDataManager.GetFloatList(Key, "settings2", null); }
            set { Set("settings2", value); }
        }

        public List<float> settings3
        {
            get { return GDEDataManager.GetFloatList(Key, "settings3", null); }
            set { Set("settings3", value); }
        }
    }
}
