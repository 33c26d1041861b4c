namespace GameDataEditor
{
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// A RecipeBank item: a list of recipes, stored in the data as the recipes' keys.
    /// </summary>
    public class GDERecipeBankData : GDEItemData
    {
        public List<GDERecipeFullData> recipeList;

        public GDERecipeBankData(string key) : base(key, "RecipeBank")
        {
            recipeList = (GDEDataManager.GetStringList(key, "recipeList", null) ?? new List<string>())
                .Select(recipeKey => new GDERecipeFullData(recipeKey)).ToList();
        }

        public override void UpdateItemFields()
        {
            Set("recipeList", recipeList.Select(recipe => recipe.Key).ToList());
            foreach (GDERecipeFullData recipe in recipeList)
            {
                GDEDataManager.UpdateItem(recipe);
            }
        }
    }
}
