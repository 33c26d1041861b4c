/*
 * Converts the plain values in an item's field dictionary into typed values and lists. Every
 * TryGet returns false with a null or default result when the field is missing or has the wrong
 * kind. List readers share TryGetList, which passes back a stored list of the requested type
 * unchanged and otherwise converts each element. Numbers go through invariant-culture Convert
 * calls.
 */
namespace GameDataEditor
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using UnityEngine;
    using UnityEngine.Video;

    /// <summary>
    /// Reads typed values from an item's fields. Unity objects are stored as asset paths and loaded
    /// through Resources; a Vector2 or Vector3 is stored as an object with x, y (, z).
    /// </summary>
    public static class GDEExtensionMethods
    {
        public static bool TryGetString(this Dictionary<string, object> data, string field, out string value)
        {
            object raw;
            // A missing field or a non-string value both give null and false.
            value = data.TryGetValue(field, out raw) ? raw as string : null;
            return value != null;
        }

        public static bool TryGetFloatList(this Dictionary<string, object> data, string field, out List<float> value)
        {
            return data.TryGetList(field, out value, ToFloat);
        }

        public static bool TryGetIntList(this Dictionary<string, object> data, string field, out List<int> value)
        {
            // A stored double is rounded, not truncated: 2.5 becomes 2 and 3.5 becomes 4.
            return data.TryGetList(field, out value, item => Convert.ToInt32(item, CultureInfo.InvariantCulture));
        }

        public static bool TryGetStringList(this Dictionary<string, object> data, string field, out List<string> value)
        {
            // A non-string element makes the cast throw; a null element stays null.
            return data.TryGetList(field, out value, item => (string)item);
        }

        public static bool TryGetVector2List(this Dictionary<string, object> data, string field, out List<Vector2> value)
        {
            // Each element must be a dictionary with x and y, else the cast or the key lookup
            // throws. Any extra keys are ignored.
            return data.TryGetList(field, out value, item => ToVector2((Dictionary<string, object>)item));
        }

        public static bool TryGetVector3List(this Dictionary<string, object> data, string field, out List<Vector3> value)
        {
            return data.TryGetList(field, out value, item => ToVector3((Dictionary<string, object>)item));
        }

        public static bool TryGetGameObjectList(this Dictionary<string, object> data, string field, out List<GameObject> value)
        {
            return data.TryGetUnityObjectList(field, out value);
        }

        public static bool TryGetMaterialList(this Dictionary<string, object> data, string field, out List<Material> value)
        {
            return data.TryGetUnityObjectList(field, out value);
        }

        public static bool TryGetTexture2DList(this Dictionary<string, object> data, string field, out List<Texture2D> value)
        {
            return data.TryGetUnityObjectList(field, out value);
        }

        public static bool TryGetVideoClipList(this Dictionary<string, object> data, string field, out List<VideoClip> value)
        {
            return data.TryGetUnityObjectList(field, out value);
        }

        public static bool TryGetUnityObjectList<T>(this Dictionary<string, object> data, string field, out List<T> value) where T : UnityEngine.Object
        {
            return data.TryGetList(field, out value, ToUnityObject<T>);
        }

        public static float ToFloat(object value)
        {
            // Takes ints, doubles and numeric strings with '.' as the decimal separator, whatever
            // the machine's culture.
            return Convert.ToSingle(value, CultureInfo.InvariantCulture);
        }

        // A Unity object field holds the asset's path.
        public static T ToUnityObject<T>(object path) where T : UnityEngine.Object
        {
            return Resources.Load<T>((string)path);
        }

        // A list stored with its own element type is handed back as it is, so that adding to it
        // adds to the item.
        static bool TryGetList<T>(this Dictionary<string, object> data, string field, out List<T> value, Func<object, T> convert)
        {
            object raw;
            value = null;
            // A string is IEnumerable of chars, so it is excluded explicitly rather than read as a
            // list.
            if (!data.TryGetValue(field, out raw) || !(raw is IEnumerable) || raw is string)
            {
                return false;
            }
            // A list stored by a setter, such as List<int>, comes back as the same object. A list
            // parsed from JSON (List<object> of ints) comes back as a new converted copy, so
            // changes to that copy do not reach the item.
            value = raw as List<T> ?? ((IEnumerable)raw).Cast<object>().Select(convert).ToList();
            return true;
        }

        static Vector2 ToVector2(Dictionary<string, object> value)
        {
            return new Vector2(ToFloat(value["x"]), ToFloat(value["y"]));
        }

        static Vector3 ToVector3(Dictionary<string, object> value)
        {
            return new Vector3(ToFloat(value["x"]), ToFloat(value["y"]), ToFloat(value["z"]));
        }
    }
}
