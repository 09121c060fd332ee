using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test plays a new player with a save folder of its own, on an empty scene.
/// </summary>
public class GameTest
{
    protected const string Grid = "windows/Content1/Panel/Scroll/Grid";
    protected const string Footer = "windows/Content1/Panel/Foot/PanelIcon";

    public GameTest()
    {
        Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
        Restart();
        DSetting.GuideIndex = 0;
        Host.Roots.Clear();
        Host.Quitted = false;
        Time.timeScale = 1;
    }

    /// <summary>Drops what the game has loaded, as a new start of the game does.</summary>
    protected static void Restart()
    {
        foreach (var (type, field) in new[] { (typeof(DGun), "PlayGuns"), (typeof(DJob), "JobData"),
            (typeof(DPassLeve), "ListPl"), (typeof(DSkill), "PlaySkills"), (typeof(Dplayer), "PlayerLocalData") })
        {
            type.GetField(field, BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).SetValue(null, null);
        }
    }

    protected static void Pay(int gold, int diamonds)
    {
        Dplayer.LoadPlayerData();
        Dplayer.PlayerLocalData.GoldCoin = gold;
        Dplayer.PlayerLocalData.Diamond = diamonds;
        Dplayer.UpdataPlayerData();
    }

    protected static void Run(string line) { Program.Run(line, TextWriter.Null); }

    protected static GameObject Find(string path) { return Host.Find(path, false); }

    protected static T Get<T>(string path) where T : class { return Find(path).GetComponent<T>(); }
}
