/*
 * Loads the current level's wave data and resets the per-level battle counters. The JSON resource
 * path comes from the player's World, Difficulty, Map and Leve; for example, 1, 2, 3 and 4 give
 * SysData/World1/Diff2/Map3/Leve4. The data parses into Leves, a list of Rounds holding zombie
 * entries and count ranges.
 */
using UnityEngine;
using LitJson;

public class LeveZombie
{
    public string Name;
    public int IsSpecial;
    public double Rate;
    public double RewardProb;
    public double DespairProb;
    public double AngryProb;
}
public class LeveTotall
{
    public int From;
    public int To;
}

public class Rounds
{
    public int Round;
    public string TryGun;
    public string Export;
    public LeveTotall[] TotalNum;
    public LeveZombie[] Zombie;
    public int ZombieAllNum;
}
public class Leves
{
    public Rounds[] Leve;
}
public class DLeve : MonoBehaviour
{
    public static Leves DataLeve;
    public static int LiveZombieNmb;
    public static int LeveZombieTotall;
    public static int WillCreateNumb;
    public static int CreatedNumb;
    public static int OnAttackNumb;

    public static float PlayInitHp = 200.0f;
    public static float PlayHp;

    public static int Batter;

    public static string TryGunName = string.Empty;
    public static string ActiveTryGunType = string.Empty;
    public static int ActiveTryGunNumber;

    /// <summary>
    /// Static fields outlive the scene, so every counter is reset before loading; the player's
    /// starting HP then comes from the Life skill, replacing the 200 default.
    /// </summary>
    void Awake()
    {
        Resources.UnloadUnusedAssets();
        Batter = 0;
        DataLeve = null;
        LiveZombieNmb = 0;
        LeveZombieTotall = 0;
        OnAttackNumb = 0;
        WillCreateNumb = 0;
        CreatedNumb = 0;
        LoadLeve();
        DSkill.Init();

        PlayInitHp = (float)DSkill.GetSkillVal("Life");
        PlayHp = PlayInitHp;
    }

    public void LoadLeve()
    {
        string Name = "SysData/";
        Dplayer.LoadPlayerData();
        Name += ("World" + Dplayer.PlayerLocalLeve.World + "/");
        Name += ("Diff" + Dplayer.PlayerLocalLeve.Difficulty+ "/");
        Name += ("Map" + Dplayer.PlayerLocalLeve.Map + "/");
        Name += ("Leve" + Dplayer.PlayerLocalLeve.Leve);
        TextAsset ta = Resources.Load(Name) as TextAsset;
        DataLeve = JsonMapper.ToObject<Leves>(ta.text);
    }

    void Start()
    {
    }

    void Update()
    {

    }
}
