/*
 * Holds the string keys for two two-dimensional list items.
 */
namespace GameDataEditor
{
    public class GDE2DListItemKeys
    {
        public static string TwoDList_DevItem = "DevItem";
        public static string TwoDListCustom_custom = "custom";
    }
}
