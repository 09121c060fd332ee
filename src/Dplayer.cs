using UnityEngine;
using LitJson;

public class PlayerData
{
    public int GoldCoin;
    public int Diamond;
}
/// <summary>
/// The stage the player is on: SysData/World{World}/Diff{Difficulty}/Map{Map}/Leve{Leve}.
/// </summary>
public class PlayerLeve
{
    public int World;
    public int Difficulty;
    public int Map;
    public int Leve;
}
/// <summary>
/// The player's gold, diamonds and stage, kept as JSON in PlayerPrefs.
/// </summary>
public class Dplayer
{
    public static PlayerData PlayerLocalData;
    public static PlayerLeve PlayerLocalLeve;

    private static string DataKey = "PlayerDataKey";
    private static string LeveKey = "PlayerLeveKey";

    /// <summary>
    /// Loads only once. A new player has no gold and no diamonds and starts at World 1, Diff 0,
    /// Map 0, Leve 0.
    /// </summary>
    public static void LoadPlayerData()
    {
        if (PlayerLocalData != null)
        {
            return;
        }
        PlayerLocalData = new PlayerData();
        PlayerLocalLeve = new PlayerLeve();
        PlayerLocalLeve.World = 1;
        string json = PlayerPrefs.GetString(DataKey, string.Empty);
        if (json != string.Empty)
        {
            PlayerLocalData = JsonMapper.ToObject<PlayerData>(json);
        }
        json = PlayerPrefs.GetString(LeveKey, string.Empty);
        if (json != string.Empty)
        {
            PlayerLocalLeve = JsonMapper.ToObject<PlayerLeve>(json);
        }
    }

    public static void UpdataPlayerData()
    {
        PlayerPrefs.SetString(DataKey, JsonMapper.ToJson(PlayerLocalData));
        PlayerPrefs.SetString(LeveKey, JsonMapper.ToJson(PlayerLocalLeve));
    }

    /// <summary>
    /// Moves the player on to the next stage of the map and saves.
    /// </summary>
    public static void UnlockNewLeve()
    {
        PlayerLocalLeve.Leve++;
        UpdataPlayerData();
    }
}
