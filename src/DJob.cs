/*
 * Tracks four daily kill jobs and their rewards. JobArchive holds the day's counters and claimed
 * flags as JSON in PlayerPrefs under JobKey, while JobComplete holds fixed targets and rewards for
 * the same four slots. UpdateJobData counts kills by zombie type, HasReward reports any job that
 * is reached but unclaimed, and GetReward pays Gold or Diamond through Dplayer and marks the slot
 * claimed. An archive from another day is replaced by a zeroed one when loaded.
 */
using UnityEngine;
using LitJson;

public class JobArchive
{
    public string JobDate;
    public int Job_0;
    public bool JobCompleted_0;
    public int Job_1;
    public bool JobCompleted_1;
    public int Job_2;
    public bool JobCompleted_2;
    public int Job_3;
    public bool JobCompleted_3;
}
/// <summary>
/// Slot n finishes at JobDest_n kills and pays RewardNum_n of RewardType_n; for example, slot 0
/// pays 300 Gold for 150 kills.
/// </summary>
public class JobComplete
{
    public int JobDest_0 = 150;
    public string RewardType_0 = "Gold";
    public int RewardNum_0 = 300;
    public int JobDest_1 = 30;
    public string RewardType_1 = "Gold";
    public int RewardNum_1 = 200;
    public int JobDest_2 = 30;
    public string RewardType_2 = "Diamond";
    public int RewardNum_2 = 2;
    public int JobDest_3 = 15;
    public string RewardType_3 = "Diamond";
    public int RewardNum_3 = 1;
}
public class DJob : MonoBehaviour
{
    public static JobArchive JobData;
    public static JobComplete JobComp;

    void Awake()
    {
        InitDJob();
    }

    void Start()
    {
    }

    void Update()
    {

    }

    private static string JobKey = "JobKey";
    /// <summary>
    /// This lazy setup is called by the other static methods, and once JobData is set the date is
    /// not rechecked while it stays set.
    /// </summary>
    public static void InitDJob()
    {
        if (JobComp == null)
        {
            JobComp = new JobComplete();
        }
        if (JobData == null)
        {
            LoadJobArchive();
        }
    }

    public static void SavaJobArchive()
    {
        if (JobData == null)
            return;
        string json = JsonMapper.ToJson(JobData);
        PlayerPrefs.SetString(JobKey, json);
    }

    /// <summary>
    /// Changes stay in memory and reach PlayerPrefs only when SavaJobArchive next runs, as in
    /// GetReward.
    /// </summary>
    public static void UpdateJobData(string ZombieName)
    {
        InitDJob();
        // Doctor, fat and dog zombies map to slots 3, 2 and 1, and any other name counts for slot
        // 0; each counter stops at its target.
        if (ZombieName == "doctor_zombie")
        {
            if(JobData.Job_3 >= JobComp.JobDest_3)
            {
                return;
            }
            JobData.Job_3 ++;
        }
        else if (ZombieName == "fat_zombie")
        {
            if(JobData.Job_2 >= JobComp.JobDest_2)
            {
                return;
            }
            JobData.Job_2 ++;
        }
        else if (ZombieName == "dog_zombie")
        {
            if(JobData.Job_1 >= JobComp.JobDest_1)
            {
                return;
            }
            JobData.Job_1 ++;
        }
        else
        {
            if(JobData.Job_0 >= JobComp.JobDest_0)
            {
                return;
            }
            JobData.Job_0 ++;
        }
    }

    public static bool HasReward()
    {
        InitDJob();
        if (JobData.Job_0 >= JobComp.JobDest_0 && JobData.JobCompleted_0 == false)
            return true;
        if (JobData.Job_1 >= JobComp.JobDest_1 && JobData.JobCompleted_1 == false)
            return true;
        if (JobData.Job_2 >= JobComp.JobDest_2 && JobData.JobCompleted_2 == false)
            return true;
        if (JobData.Job_3 >= JobComp.JobDest_3 && JobData.JobCompleted_3 == false)
            return true;
        return false;
    }

    /// <summary>
    /// Pays the reward for slot Index (0 to 3) and saves; any other index only saves.
    /// </summary>
    public static void GetReward(int Index)
    {
        if (Index == 0)
        {
            UpdateDplayer(JobComp.RewardType_0, JobComp.RewardNum_0);
            JobData.JobCompleted_0 = true;
        }
        if (Index == 1)
        {
            UpdateDplayer(JobComp.RewardType_1, JobComp.RewardNum_1);
            JobData.JobCompleted_1 = true;
        }
        if (Index == 2)
        {
            UpdateDplayer(JobComp.RewardType_2, JobComp.RewardNum_2);
            JobData.JobCompleted_2 = true;
        }
        if (Index == 3)
        {
            UpdateDplayer(JobComp.RewardType_3, JobComp.RewardNum_3);
            JobData.JobCompleted_3 = true;
        }
        SavaJobArchive();
    }

    private static void UpdateDplayer(string Type, int Number)
    {
        Dplayer.LoadPlayerData();
        if (Type == "Gold")
        {
            Dplayer.PlayerLocalData.GoldCoin += Number;
        }
        if (Type == "Diamond")
        {
            Dplayer.PlayerLocalData.Diamond += Number;
        }
        Dplayer.UpdataPlayerData();
    }

    private static void LoadJobArchive()
    {
        string json = PlayerPrefs.GetString(JobKey, string.Empty);
        if (json == string.Empty)
        {
            InitJobArchive();
        }
        else
        {
            JobData = JsonMapper.ToObject<JobArchive>(json);
            // Dates are compared as yyyyMMdd text, so the archive resets when the local calendar
            // day changes.
            string Date = System.DateTime.Now.ToString("yyyyMMdd");
            if (JobData.JobDate != Date)
            {
                InitJobArchive();
            }
        }
    }
    private static void InitJobArchive()
    {
        string Date = System.DateTime.Now.ToString("yyyyMMdd");
        JobData = new JobArchive();
        JobData.JobDate = Date;
        JobData.Job_0 = 0;
        JobData.JobCompleted_0 = false;
        JobData.Job_1 = 0;
        JobData.JobCompleted_1 = false;
        JobData.Job_2 = 0;
        JobData.JobCompleted_2 = false;
        JobData.Job_3 = 0;
        JobData.JobCompleted_3 = false;
        SavaJobArchive();
    }
}
