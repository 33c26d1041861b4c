namespace GameDataEditor
{
    /// <summary>
    /// Keys of single items, by schema.
    /// </summary>
    public class GDEItemKeys
    {
        public static string RecipeBank_TutorialRecipes = "TutorialRecipes";
    }
}
