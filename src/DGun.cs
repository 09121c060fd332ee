/*
 * Keeps the gun catalogue, read once from the SysData/Guns/GunConf JSON resource into GunList, and
 * the player's gun archive, read from Pg000.dat in the persistent data folder into PlayGuns.
 * Static methods buy, load, unload and pick the active gun, and each successful change is written
 * through SaveData. SaveData rewrites the file and then refreshes an MD5 check value in
 * PlayerPrefs, which InitLoadedGun compares on load, quitting the app when it differs.
 * GetGunOption turns a loaded gun's base stats into skill-adjusted values through DSkill. Placed
 * in a scene, Awake builds one shop item per catalogue gun, with the buttons that gun's archive
 * state calls for.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;

public class DGun : MonoBehaviour
{
    /// <summary>
    /// Stays null until InitGun runs, and GetGunConf, GetGunConfIndex and Awake all iterate it, so
    /// InitGun must run before any of them.
    /// </summary>
    private static List<GunConf> GunList;
    /// <summary>
    /// Null until InitLoadedGun runs; SetActiveGunName is the only static method that initialises
    /// it before use.
    /// </summary>
    private static GunArchive PlayGuns;
    private static string BaseDir;
    private static string FileName;
    private static List<string> LinesStr;
    private static Dictionary<string, int> ar;

    private static string GunFileName = "SysData/Guns/GunConf";
    /// <summary>
    /// Used both as the PlayerPrefs key for the check value and as the text wrapped around the JSON
    /// before hashing.
    /// </summary>
    private static string CheckGunKey = "cqazxswg";
    public static void InitGun()
    {
        // Loads at most once per run; later calls keep the cached list.
        if (GunList != null)
        {
            return;
        }
        TextAsset ta = Resources.Load(GunFileName) as TextAsset;
        GunList = JsonMapper.ToObject<Guns>(ta.text).Gun;
    }
    public static void InitLoadedGun()
    {
        if (PlayGuns != null)
        {
            return;
        }
        BaseDir = Application.persistentDataPath;
        FileName = "Pg000.dat";
        LinesStr = FileHelper.ReadFile(BaseDir, FileName);
        // An empty read means there is no archive yet, so a new one starts with gun_ump bought,
        // unlocked, loaded and active.
        if (LinesStr.Count <= 0)
        {
            PlayGuns = new GunArchive();
            PlayGuns.LoadedGunList = new List<GunConf>();
            PlayGuns.LocalGunName = "gun_ump";
            PlayGuns.LoadGunName = new List<string>(new string[] { "gun_ump" });
            PlayGuns.UnlockGunName = new List<string>(new string[] { "gun_ump" });
            PlayGuns.HasBoughtGun = new List<string>(new string[] { "gun_ump" });
            // GetGunConf iterates GunList, so the catalogue has to be loaded at this point.
            InitGun();
            GunConf gc = GetGunConf(PlayGuns.LocalGunName);
            // If the catalogue lacks gun_ump, nothing is saved and PlayGuns keeps an empty
            // LoadedGunList.
            if (gc == null)
                return;
            PlayGuns.LoadedGunList.Add(gc);
            SaveData();
        }
        else
        {
            // The archive JSON is read from the first line of the file only, and it includes full
            // GunConf copies in LoadedGunList.
            PlayGuns = JsonMapper.ToObject<GunArchive>(LinesStr[0]);
            if (CheckGunData() == false)
                Application.Quit();
        }
    }

    public static string[] GetLoadedGunNames()
    {
        return PlayGuns.LoadGunName.ToArray();
    }
    public static string GetActiveGunName()
    {
        return PlayGuns.LocalGunName;
    }
    public static void SetActiveGunName(string Name)
    {
        InitLoadedGun();
        // Unity appends (Clone) to the names of instantiated objects, so stripping it lets a scene
        // object's name be passed in; for example, gun_uzi(Clone) becomes gun_uzi.
        Name = Name.Replace("(Clone)", string.Empty);
        PlayGuns.LocalGunName = Name;
        SaveData();
    }

    public static void DeletLoadedGun(string Name)
    {
        // gun_ump can never be unloaded, so the player always keeps a gun, and removing the active
        // gun makes gun_ump active again.
        if (Name == "gun_ump")
        {
            return;
        }
        if (Name == PlayGuns.LocalGunName)
        {
            PlayGuns.LocalGunName = "gun_ump";
        }
        // This placeholder is never in the list, so when no loaded gun matches, the Remove below
        // leaves LoadedGunList unchanged.
        GunConf gc = new GunConf();
        foreach (GunConf g in PlayGuns.LoadedGunList)
        {
            if (g.Name == Name)
            {
                gc = g;
                break;
            }
        }
        PlayGuns.LoadGunName.Remove(Name);
        PlayGuns.LoadedGunList.Remove(gc);
        SaveData();
    }

    /// <summary>
    /// Returns null when the gun is unknown or was paid for, and otherwise Currency&amp;Price with
    /// nothing changed; for example, a 500 Gold gun with 300 coins gives Gold&amp;500.
    /// </summary>
    public static string BuyGun(string Name)
    {
        GunConf gc = GetGunConf(Name);
        if (gc == null)
            return null;
        // Refreshes the player data before the balance is checked and reduced.
        Dplayer.LoadPlayerData();
        if (gc.Currency == "Gold")
        {
            if (Dplayer.PlayerLocalData.GoldCoin < gc.Price)
            {
                return "Gold&" + gc.Price.ToString();
            }
            Dplayer.PlayerLocalData.GoldCoin -= gc.Price;
        }
        if (gc.Currency == "Diamond")
        {
            if (Dplayer.PlayerLocalData.Diamond < gc.Price)
            {
                return "Diamond&" + gc.Price.ToString();
            }
            Dplayer.PlayerLocalData.Diamond -= gc.Price;
        }
        PlayGuns.HasBoughtGun.Add(Name);
        // The new balance is written through Dplayer, and the bought name through SaveData.
        Dplayer.UpdataPlayerData();
        SaveData();
        return null;
    }

    public static void AddLoadedGun(string Name)
    {
        GunConf gc = GetGunConf(Name);
        if (gc == null)
        {
            return;
        }
        DSkill.Init();
        // The name and the catalogue entry go into two parallel lists, and both are persisted.
        PlayGuns.LoadGunName.Add(Name);
        PlayGuns.LoadedGunList.Add(gc);
        SaveData();
    } 
    
    /// <summary>
    /// Reads only from the loaded list and scales each stat by DSkill values. For example, Attack
    /// 10 with Hurt 0.2 gives 12, Interval 0.5 with ShootSpeed 0.2 gives 0.45, and ShootSpeed adds
    /// twice the skill value. An unknown Param returns 0.
    /// </summary>
    public static float GetGunOption(string GunName, string Param)
    {
        GunConf gc = new GunConf();
        foreach (GunConf g in PlayGuns.LoadedGunList)
        {
            if (g.Name == GunName)
            {
                gc = g;
                break;
            }
        }
        if (gc == null)
        {
            return 0.0f;
        }
        float result = 0;
        switch (Param)
        {
            case "ExpendGold":
                result = gc.ExpendGold;
                break;
            case "ShootSpeed":
                result = (float)(gc.ShootSpeed + 2 * DSkill.GetSkillVal("ShootSpeed"));
                break;
            case "Attack":
                result = (float)(gc.Attack * (1 + DSkill.GetSkillVal("Hurt")));
                break;
            case "Interval":
                result = (float)(gc.Interval * (1 - DSkill.GetSkillVal("ShootSpeed") / 2));
                break;
            case "Bursts":
                result = gc.Bursts;
                break;
            case "Crit":
                result = (float)gc.Crit;
                break;
            case "Penetrate":
                result = (float)gc.Penetrate;
                break;
            case "Dizziness":
                result = (float)gc.Dizziness;
                break;
            case "BlowRadius":
                result = (float)gc.BlowRadius;
                break;
            default:
                break;
        }
        return result;
    }
    /// <summary>
    /// Returns the name's position in the catalogue; an unknown name returns GunList.Count, for
    /// example 5 for a five-gun list.
    /// </summary>
    public static int GetGunConfIndex(string Name)
    {
        int index = 0;
        foreach (GunConf gc in GunList)
        {
            if (gc.Name == Name)
            {
                return index;
            }
            index += 1;
        }
        return index;
    }

    public static GunConf GetGunConf(string Name)
    {
        foreach (GunConf g in GunList)
        {
            if (g.Name == Name)
            {
                return g;
            }
        }
        return null;
    }

    /// <summary>
    /// The check value is recomputed after every write, so the next CheckGunData hashes the same
    /// archive.
    /// </summary>
    private static void SaveData()
    {
        string json = JsonMapper.ToJson(PlayGuns);
        FileHelper.WriteFile(BaseDir, FileName, json);
        SetCheckGunData();
    }

    private static bool CheckGunData()
    {
        string json = JsonMapper.ToJson(PlayGuns);
        // The hash covers the key, then the archive JSON, then the key again, so any edit to the
        // saved file changes it.
        string md5 = DesHelper.GetMd5_16(CheckGunKey + json + CheckGunKey);
        string chkey = PlayerPrefs.GetString(CheckGunKey, "no");
        // A missing value, as on a first run or after PlayerPrefs is cleared, is accepted and a
        // fresh value is stored.
        if (chkey == "no")
        {
            SetCheckGunData();
            return true;
        }
        if (chkey == md5)
            return true;
        return false;
    }

    private static void SetCheckGunData()
    {
        string json = JsonMapper.ToJson(PlayGuns);
        string md5 = DesHelper.GetMd5_16(CheckGunKey + json + CheckGunKey);
        PlayerPrefs.SetString(CheckGunKey, md5);
    }

    /// <summary>
    /// InitLoadedGun may itself call InitGun; the second InitGun call returns early when the
    /// catalogue is already loaded.
    /// </summary>
    void Awake()
    {
        GameObject BkObject = Resources.Load("UIRes/GunItem") as GameObject;
        InitLoadedGun();
        InitGun();
        int i = 0;
        foreach (GunConf g in GunList)
        {
            GameObject sr = GameObject.Instantiate(BkObject) as GameObject;
            // Item names take the form index_name in catalogue order, for example 0_gun_ump.
            sr.name = i.ToString() + "_" + g.Name;
            i++;
            sr.transform.parent = transform;
            sr.transform.localScale = new Vector3(1, 1, 1);
            sr.transform.Find("Icon").GetComponent<UISprite>().spriteName = g.Name + "_icon";
            sr.transform.Find("NameLabel").GetComponent<UILabel>().text = g.ChName;
            sr.transform.Find("Toggle").GetComponent<GunItemSelect>().Conf = g;
            sr.transform.Find("BuyButton").GetComponent<GunItemButton>().Name = g.Name;
            sr.transform.Find("LoadButton").GetComponent<GunItemButton>().Name = g.Name;
            sr.transform.Find("UnloadButton").GetComponent<GunItemButton>().Name = g.Name;
            // A bought gun shows Unload or Load depending on whether it is loaded, and an unbought
            // gun shows Buy plus its price in its currency.
            if (CheckHasBought(g.Name))
            {
                if (CheckLoaded(g.Name))
                {
                    sr.transform.Find("UnloadButton").gameObject.SetActive(true);
                }
                else
                {
                    sr.transform.Find("LoadButton").gameObject.SetActive(true);
                }
            }
            else
            {
                sr.transform.Find("BuyButton").gameObject.SetActive(true);
                if (g.Currency == "Gold")
                {
                    sr.transform.Find("GoldPrice").gameObject.SetActive(true);
                    sr.transform.Find("GoldPrice/Value").GetComponent<UILabel>().text = g.Price.ToString();
                }
                if (g.Currency == "Diamond")
                {
                    sr.transform.Find("DiamondPrice").gameObject.SetActive(true);
                    sr.transform.Find("DiamondPrice/Value").GetComponent<UILabel>().text = g.Price.ToString();
                }
            }
            // While the guide runs (GuideIndex above 0), the gun_uzi buy and load buttons get
            // guide steps 3 and 4.
            if(g.Name == "gun_uzi" && DSetting.GuideIndex > 0)
            {
                sr.transform.Find("BuyButton").gameObject.AddComponent("Guide");
                sr.transform.Find("BuyButton").GetComponent<Guide>().GuideStep = 3;
                sr.transform.Find("LoadButton").gameObject.AddComponent("Guide");
                sr.transform.Find("LoadButton").GetComponent<Guide>().GuideStep = 4;
            }
        }
    }
    private bool CheckUnlock(string Name)
    {
        foreach(string gn in PlayGuns.UnlockGunName)
        {
            if(gn == Name)
            {
                return true;
            }
        }
        return false;
    }
    public static bool CheckHasBought(string Name)
    {
        foreach(string gn in PlayGuns.HasBoughtGun)
        {
            if(gn == Name)
            {
                return true;
            }
        }
        return false;
    }
    private bool CheckLoaded(string Name)
    {
        foreach(string gn in PlayGuns.LoadGunName)
        {
            if(gn == Name)
            {
                return true;
            }
        }
        return false;
    }

    void Start()
    {
    }

    void Update()
    {

    }

}
