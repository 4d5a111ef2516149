using System.IO;
using LitJson;
using UnityEngine;

/// <summary>
/// Keeps the account id in player.json under Application.persistentDataPath.
/// </summary>
public static class PlayerData
{
    public static void SavePlayerJson(Player player)
    {
        File.WriteAllText(Path.Combine(Application.persistentDataPath, "player.json"), JsonMapper.ToJson(player));
    }
}
