/*
 * Stores values with BinaryFormatter: in files (BinarySerialize, BinaryDeserialize, DeleteFile)
 * and in PlayerPrefs by key, as Base64 text (BinarySerialize_Key, BinaryDeserialize_Key,
 * IsExist_Key, DeleteKey). A missing file or key reads as the type's default. File_Decrypt reads
 * the value that the project's own data files hold, stored plainly with BinaryFormatter.
 */
using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;

public static class _BinaryFormatter
{
    public static void DeleteFile(string path)
    {
        if (File.Exists(path))
            File.Delete(path);
    }

    public static void BinarySerialize<T>(T obj, string path)
    {
        string dir = Path.GetDirectoryName(path);
        if (!string.IsNullOrEmpty(dir) && !Directory.Exists(dir))
            Directory.CreateDirectory(dir);

        using (FileStream stream = new FileStream(path, FileMode.Create))
        {
            new BinaryFormatter().Serialize(stream, obj);
        }
    }

    public static T BinaryDeserialize<T>(string path)
    {
        if (!File.Exists(path))
            return default(T);

        using (FileStream stream = new FileStream(path, FileMode.Open, FileAccess.Read))
        {
            return File_Decrypt<T>(new BinaryFormatter(), stream);
        }
    }

    public static T File_Decrypt<T>(BinaryFormatter formatter, Stream stream)
    {
        return (T)formatter.Deserialize(stream);
    }

    public static void BinarySerialize_Key<T>(T obj, string key)
    {
        using (MemoryStream stream = new MemoryStream())
        {
            new BinaryFormatter().Serialize(stream, obj);
            PlayerPrefs.SetString(key, Convert.ToBase64String(stream.ToArray()));
        }
    }

    public static T BinaryDeserialize_Key<T>(string key)
    {
        if (!PlayerPrefs.HasKey(key))
            return default(T);

        using (MemoryStream stream = new MemoryStream(Convert.FromBase64String(PlayerPrefs.GetString(key))))
        {
            return File_Decrypt<T>(new BinaryFormatter(), stream);
        }
    }

    public static bool IsExist_Key(string key)
    {
        return PlayerPrefs.HasKey(key);
    }

    public static void DeleteKey(string key)
    {
        PlayerPrefs.DeleteKey(key);
    }
}
