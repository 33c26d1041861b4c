namespace GameDataEditor
{
    /// <summary>
    /// Names of the schemas that items belong to.
    /// </summary>
    public class GDESchemaKeys
    {
        public static string HousingArea = "HousingArea";
    }
}
