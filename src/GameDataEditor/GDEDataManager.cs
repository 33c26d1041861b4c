/*
 * Keeps every GDE item in one static dictionary that maps item key to field name to plain value.
 * Init fills it from a JSON object whose top-level members are items, preferring the copy in
 * persistentDataPath over the Resources text asset. The typed getters go through Read, which
 * returns the caller's default when the item or field is missing or the reader rejects it.
 * SetValue and UpdateItem write into the same dictionary, and SaveToDisk writes it back as JSON
 * under the file name Init stored, ready for the next Init.
 */
namespace GameDataEditor
{
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Text.Json;
    using UnityEngine;

    /// <summary>
    /// Holds the game's data, item key -> field -> value, read from the JSON data file in
    /// Resources, or from the copy that SaveToDisk wrote.
    /// </summary>
    public static class GDEDataManager
    {
        /// <summary>
        /// Same shape as the TryGet extension methods, so Read can take them directly.
        /// </summary>
        delegate bool Reader<T>(Dictionary<string, object> data, string field, out T value);

        /// <summary>
        /// Init replaces this whole dictionary, so a reference taken earlier keeps pointing at the
        /// old data.
        /// </summary>
        public static Dictionary<string, Dictionary<string, object>> DataDictionary = new Dictionary<string, Dictionary<string, object>>();
        static string dataFileName;

        static string SavedPath
        {
            get { return Path.Combine(Application.persistentDataPath, dataFileName + ".json"); }
        }

        public static void Init(string dataFile)
        {
            dataFileName = dataFile;
            // The saved copy wins over the shipped data. Resources.Load takes the name without an
            // extension, while the saved copy adds ".json".
            string json = File.Exists(SavedPath) ? File.ReadAllText(SavedPath) : Resources.Load<TextAsset>(dataFile).text;
            using (JsonDocument document = JsonDocument.Parse(json))
            {
                // Each top-level value is cast to a dictionary, so an item given as a string or
                // number makes Init throw.
                DataDictionary = document.RootElement.EnumerateObject()
                    .ToDictionary(item => item.Name, item => (Dictionary<string, object>)ToPlain(item.Value));
            }
        }

        // JSON values become plain ones: objects dictionaries, arrays lists, whole numbers ints.
        static object ToPlain(JsonElement element)
        {
            int number;
            switch (element.ValueKind)
            {
                case JsonValueKind.Object:
                    return element.EnumerateObject().ToDictionary(field => field.Name, field => ToPlain(field.Value));
                case JsonValueKind.Array:
                    return element.EnumerateArray().Select(ToPlain).ToList();
                case JsonValueKind.String:
                    return element.GetString();
                case JsonValueKind.Number:
                    // 3 becomes int 3, while 3.5 or 3000000000, which does not fit an int, becomes
                    // a double.
                    return element.TryGetInt32(out number) ? number : (object)element.GetDouble();
                case JsonValueKind.True:
                    return true;
                case JsonValueKind.False:
                    return false;
                default:
                    return null;
            }
        }

        public static bool Get(string key, out Dictionary<string, object> data)
        {
            data = null;
            // A null key returns false instead of reaching TryGetValue, which would throw on null.
            return key != null && DataDictionary.TryGetValue(key, out data);
        }

        static T Read<T>(string key, string field, T defaultVal, Reader<T> reader)
        {
            Dictionary<string, object> data;
            T value;
            // Example: GetString("Land1", "nosuchfield", "x") returns "x", and so does a field
            // holding a number, because TryGetString rejects non-strings.
            return Get(key, out data) && reader(data, field, out value) ? value : defaultVal;
        }

        public static string GetString(string key, string field, string defaultVal)
        {
            return Read(key, field, defaultVal, GDEExtensionMethods.TryGetString);
        }

        public static List<float> GetFloatList(string key, string field, List<float> defaultVal)
        {
            return Read(key, field, defaultVal, GDEExtensionMethods.TryGetFloatList);
        }

        public static List<int> GetIntList(string key, string field, List<int> defaultVal)
        {
            return Read(key, field, defaultVal, GDEExtensionMethods.TryGetIntList);
        }

        public static List<string> GetStringList(string key, string field, List<string> defaultVal)
        {
            return Read(key, field, defaultVal, GDEExtensionMethods.TryGetStringList);
        }

        public static List<Vector2> GetVector2List(string key, string field, List<Vector2> defaultVal)
        {
            return Read(key, field, defaultVal, GDEExtensionMethods.TryGetVector2List);
        }

        public static List<Vector3> GetVector3List(string key, string field, List<Vector3> defaultVal)
        {
            return Read(key, field, defaultVal, GDEExtensionMethods.TryGetVector3List);
        }

        public static List<T> GetUnityObjectList<T>(string key, string field, List<T> defaultVal) where T : Object
        {
            return Read(key, field, defaultVal, GDEExtensionMethods.TryGetUnityObjectList);
        }

        /// <summary>
        /// Stores value in the item's field, creating the item when it is new.
        /// </summary>
        public static void SetValue(string key, string field, object value)
        {
            Dictionary<string, object> data;
            if (!Get(key, out data))
            {
                // An item created here has no _gdeSchema until UpdateItem writes one.
                DataDictionary[key] = data = new Dictionary<string, object>();
            }
            data[field] = value;
        }

        public static void SetBoolList(string key, string field, List<bool> value)
        {
            SetValue(key, field, value);
        }

        public static bool GetAllDataKeysBySchema(string schema, out List<string> keys)
        {
            // Items without a string _gdeSchema read as null, so they match only a null schema.
            // The result is false when no key matches.
            keys = DataDictionary.Where(item => GetString(item.Key, "_gdeSchema", null) == schema).Select(item => item.Key).ToList();
            return keys.Count > 0;
        }

        /// <summary>
        /// Writes a generated item into its entry, creating the entry when it is new.
        /// </summary>
        public static void UpdateItem(GDEItemData item)
        {
            // Writing the schema first also creates the entry, so the fields written by
            // UpdateItemFields land in an existing item.
            SetValue(item.Key, "_gdeSchema", item.SchemaName);
            item.UpdateItemFields();
        }

        /// <summary>
        /// Writes the data as JSON into persistentDataPath, where the next Init reads it.
        /// </summary>
        public static void SaveToDisk()
        {
            File.WriteAllText(SavedPath, JsonSerializer.Serialize(DataDictionary));
        }
    }
}
