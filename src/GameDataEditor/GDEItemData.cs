namespace GameDataEditor
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Base of the generated item classes: an item's key and schema. Fields are read from
    /// GDEDataManager, and a set writes through to it at once.
    /// </summary>
    public abstract class GDEItemData
    {
        public string Key;
        public string SchemaName;

        protected GDEItemData(string key, string schemaName)
        {
            Key = key;
            SchemaName = schemaName;
        }

        /// <summary>
        /// Writes what a set does not write through, such as a list of other items.
        /// </summary>
        public virtual void UpdateItemFields()
        {
        }

        protected T Get<T>(string field, Func<object, T> convert)
        {
            Dictionary<string, object> data;
            object value;
            return GDEDataManager.Get(Key, out data) && data.TryGetValue(field, out value) ? convert(value) : default(T);
        }

        protected void Set(string field, object value)
        {
            GDEDataManager.SetValue(Key, field, value);
        }
    }
}
