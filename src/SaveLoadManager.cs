using System.IO;
using UnityEngine;

/// <summary>
/// Reads and writes the save as JSON in a file in Application.persistentDataPath.
/// </summary>
public static class SaveLoadManager
{
    static string savePath => Path.Combine(Application.persistentDataPath, "save.json");

    public static GameData LoadData()
    {
        if (!File.Exists(savePath))
        {
            return new GameData();
        }
        return JsonUtility.FromJson<GameData>(File.ReadAllText(savePath));
    }

    public static void SaveDate(GameData data)
    {
        Directory.CreateDirectory(Application.persistentDataPath);
        File.WriteAllText(savePath, JsonUtility.ToJson(data));
    }
}
