using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;

// BinaryFormatter comes from the System.Runtime.Serialization.Formatters package; the programs that
// run it turn it on with EnableUnsafeBinaryFormatterSerialization.
#pragma warning disable SYSLIB0011

/// <summary>
/// Writes and reads save files in binary format in the persistent data path, and keeps the
/// permanent plain-text log there.
/// </summary>
public static class BinarySerializer
{
    public const string PermanentLogName = "permanentLog.txt";

    public static string GetFilePath(string name)
    {
        return Path.Combine(Application.persistentDataPath, name);
    }

    public static void Save<T>(T data, string name)
    {
        using (FileStream stream = File.Create(GetFilePath(name)))
        {
            new BinaryFormatter().Serialize(stream, data);
        }
    }

    /// <summary>
    /// The saved object, or a new T when there is no save file.
    /// </summary>
    public static T Load<T>(string name) where T : new()
    {
        if (!File.Exists(GetFilePath(name)))
        {
            return new T();
        }
        using (FileStream stream = File.OpenRead(GetFilePath(name)))
        {
            return (T)new BinaryFormatter().Deserialize(stream);
        }
    }

    public static void Delete(string name)
    {
        File.Delete(GetFilePath(name));
    }

    public static void WritePermanentLog(string msg)
    {
        File.AppendAllText(GetFilePath(PermanentLogName), msg + Environment.NewLine);
    }
}
