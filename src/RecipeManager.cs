using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds the recipes the player made at run time; LoadSaveAll saves and loads them.
/// </summary>
public class RecipeManager : MonoBehaviour
{
    public List<RecipeFull> userRecipeList = new List<RecipeFull>();
}

/// <summary>
/// A recipe: its name, description, and per step the machine, its three settings and the timer.
/// </summary>
[System.Serializable]
public class RecipeFull
{
    public string recipeName;
    public string recipeDescription;
    public List<int> machine;
    public List<float> settings1;
    public List<float> settings2;
    public List<float> settings3;
    public List<int> timer;
}
