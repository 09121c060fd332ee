/*
 * Stores the per-level scores for one difficulty and map as a JSON list of PassL, in a file named
 * Pl_0_<Difficulty>_<Map>.dat, for example Pl_0_1_2.dat. Init rebuilds the file name from the
 * player data and rereads the file only when the name changed or the list is null.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;

public class PassL
{
    public int Index;
    public int Score;
}
public class DPassLeve : MonoBehaviour
{
    public static List<PassL> ListPl;
    private static string BaseDir;
    private static string FileName;
    private static List<string> LinesStr;

    private static string FileNameTitle = "Pl_0_";
    private static string LastFileName;

    void Start()
    {
    }

    void Update()
    {

    }

    private static void Init()
    {
        BaseDir = Application.persistentDataPath;
        Dplayer.LoadPlayerData();
        FileName = FileNameTitle 
                    + Dplayer.PlayerLocalLeve.Difficulty
                    + "_"
                    + Dplayer.PlayerLocalLeve.Map
                    + ".dat";
        if (LastFileName == FileName && ListPl != null)
            return;
        LinesStr = FileHelper.ReadFile(BaseDir, FileName);
        LoadData();
        LastFileName = FileName;
    }

    private static void LoadData()
    {
        if (LinesStr.Count <= 0)
        {
            ListPl = new List<PassL>();
        }
        else
        {
            ListPl = JsonMapper.ToObject<List<PassL>>(LinesStr[0]);
        }
    }

    public static int GetScore(int Index)
    {
        Init();
        // Returns -1 for a level with no stored score.
        if (Index >= ListPl.Count)
        {
            return -1;
        }
        return ListPl[Index].Score;
    }

    public static bool SaveData(int Score)
    {
        bool IsLastPass = false;

        // Clearing the cache forces a fresh read of the file before the change.
        ListPl = null;
        Init();
        Dplayer.LoadPlayerData();
        int CurrentIndex = Dplayer.PlayerLocalLeve.Leve;
        Dplayer.UnlockNewLeve();
        // The level index is taken before UnlockNewLeve runs. A level at or past the end of the
        // list is appended and reported as a first pass; otherwise its stored score is
        // overwritten.
        if (CurrentIndex >= ListPl.Count)
        {
            PassL pl = new PassL();
            pl.Index = CurrentIndex;
            pl.Score = Score;
            ListPl.Add(pl);
            IsLastPass = true;
        }
        else
        {
            ListPl[CurrentIndex].Score = Score;
        }

        string json = JsonMapper.ToJson(ListPl);
        FileHelper.WriteFile(BaseDir, FileName, json);

        return IsLastPass;
    }
}
