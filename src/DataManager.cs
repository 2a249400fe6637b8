using System;
using System.IO;
using SimpleJSON;
using UnityEngine;

/// <summary>
/// Save files and logs under the player's data folder.
/// </summary>
public class DataManager
{
    public const int SaveFileCount = 150;

    /// <summary>Slot 0 is the auto save; slot n is Save_(n-1).</summary>
    public static string SaveFilePath(int index)
    {
        return "SaveFile/Save_" + (index == 0 ? "auto" : (index - 1).ToString());
    }

    /// <summary>Writes the player data with its date to the auto slot, or to slot BtnSaveIndex.</summary>
    public void Save(bool isAuto)
    {
        int index = isAuto ? 0 : GlobalValues.GameValues.BtnSaveIndex;
        GlobalValues.GameValues.PlayerData.Date = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss");
        string json = JsonUtility.ToJson(new PlayerData[] { GlobalValues.GameValues.PlayerData });
        writeFile(SaveFilePath(index), json);
        GlobalValues.GameValues.SaveFileJSONNodeArr[index] = JSONNode.Parse(json)[0];
    }

    /// <summary>The file's text, or null when there is no such file.</summary>
    public static string MyLoadFile(string path)
    {
        string fullPath = Path.Combine(Application.persistentDataPath, path);
        return File.Exists(fullPath) ? File.ReadAllText(fullPath) : null;
    }

    /// <summary>Reads a JSON array of the type into arr.</summary>
    public static void MySetValueFromSimpleJSON<T>(Type type, ref T[] arr, string json)
    {
        arr = (T[])JsonUtility.FromJson(json, type.MakeArrayType());
    }

    public static void WriteLog(string fileName, string text)
    {
        writeFile(fileName, text);
    }

    private static void writeFile(string path, string text)
    {
        string fullPath = Path.Combine(Application.persistentDataPath, path);
        Directory.CreateDirectory(Path.GetDirectoryName(fullPath));
        File.WriteAllText(fullPath, text);
    }
}
