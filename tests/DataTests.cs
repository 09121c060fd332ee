/*
 * Checks the game's saved data through its static data classes, PlayerPrefs and the files under
 * persistentDataPath. Most tests write state, call Restart, then load again before asserting, so
 * the values checked are the ones read back. Seeding is done by writing PlayerPrefs keys such as
 * SkillKey directly with JSON. Host.Quitted is read as the sign that a load refused its data.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class DataTests : GameTest
{
    [Fact]
    public void GunArchiveIsSeededReadBackAndRefusedWhenEdited()
    {
        // With no archive yet, the first load is expected to seed gun_ump as the only loaded gun
        // and as the active one.
        DGun.InitLoadedGun();
        Assert.Equal(new[] { "gun_ump" }, DGun.GetLoadedGunNames());
        Assert.Equal("gun_ump", DGun.GetActiveGunName());
        DGun.AddLoadedGun("gun_uzi");

        Restart();
        DGun.InitLoadedGun();
        Assert.Equal(new[] { "gun_ump", "gun_uzi" }, DGun.GetLoadedGunNames());
        Assert.False(Host.Quitted);

        // Swapping one gun name in the saved text by hand must make the next load quit the game
        // instead of accepting the file.
        string file = Path.Combine(Application.persistentDataPath, "Pg000.dat");
        File.WriteAllText(file, File.ReadAllText(file).Replace("gun_uzi", "gun_rpg"));
        Restart();
        DGun.InitLoadedGun();
        Assert.True(Host.Quitted);
    }

    [Fact]
    public void GunStatsTakeTheSkillBonusesAndTheActiveGunIsSaved()
    {
        // SkillKey holds the skill list as JSON, and the Hurt and ShootSpeed entries are what the
        // stat asserts below depend on.
        PlayerPrefs.SetString("SkillKey", "[{\"Name\":\"Hurt\",\"Leve\":3,\"LocalVal\":0.2},{\"Name\":\"ShootSpeed\",\"Leve\":3,\"LocalVal\":0.4}]");
        DGun.InitLoadedGun();
        Assert.Equal(12f, DGun.GetGunOption("gun_ump", "Attack"), 4);
        Assert.Equal(0.16f, DGun.GetGunOption("gun_ump", "Interval"), 4);
        Assert.Equal(6.8f, DGun.GetGunOption("gun_ump", "ShootSpeed"), 4);
        Assert.Equal(1f, DGun.GetGunOption("gun_ump", "ExpendGold"));
        Assert.Equal(0f, DGun.GetGunOption("gun_uzi", "Attack"));

        // The "(Clone)" suffix of an instantiated object's name is expected to be dropped before
        // the active gun is saved.
        DGun.SetActiveGunName("gun_uzi(Clone)");
        Restart();
        DGun.InitLoadedGun();
        Assert.Equal("gun_uzi", DGun.GetActiveGunName());
    }

    [Fact]
    public void BuyGunChargesItsCurrencyOrAnswersWhatIsShort()
    {
        // Together the two buys that succeed take 500 gold and 20 diamonds: 600 down to 100 and 25
        // down to 5, checked after the restart.
        Pay(600, 25);
        DGun.InitLoadedGun();
        Assert.Null(DGun.BuyGun("gun_uzi"));
        Assert.Null(DGun.BuyGun("gun_shotgun"));
        // A buy that cannot be paid returns the currency and the amount joined by "&", and the gun
        // stays unbought.
        Assert.Equal("Gold&1500", DGun.BuyGun("gun_m4"));
        Assert.Equal("Diamond&50", DGun.BuyGun("gun_awp"));
        Assert.False(DGun.CheckHasBought("gun_m4"));

        Restart();
        Dplayer.LoadPlayerData();
        Assert.Equal((100, 5), (Dplayer.PlayerLocalData.GoldCoin, Dplayer.PlayerLocalData.Diamond));
        DGun.InitLoadedGun();
        Assert.True(DGun.CheckHasBought("gun_uzi") && DGun.CheckHasBought("gun_shotgun"));
    }

    [Fact]
    public void KillsCountPerTaskUpToTheTargetAndStartAgainOnANewDay()
    {
        // 151 kills against a task that stops at 150 leave Job_0 at 150, so the count is capped at
        // the target.
        for (int i = 0; i < 151; i++)
        {
            DJob.UpdateJobData("normal_zombie");
        }
        DJob.UpdateJobData("dog_zombie");
        DJob.UpdateJobData("fat_zombie");
        DJob.UpdateJobData("doctor_zombie");
        DJob.SavaJobArchive();

        Restart();
        Assert.True(DJob.HasReward());
        Assert.Equal((150, 1, 1, 1), (DJob.JobData.Job_0, DJob.JobData.Job_1, DJob.JobData.Job_2, DJob.JobData.Job_3));
        DJob.GetReward(0);
        Assert.False(DJob.HasReward());

        // A stored date in the past makes InitDJob clear the counts and completion flags and store
        // today's date as yyyyMMdd.
        DJob.JobData.JobDate = "20000101";
        DJob.SavaJobArchive();
        Restart();
        DJob.InitDJob();
        Assert.Equal((0, false), (DJob.JobData.Job_0, DJob.JobData.JobCompleted_0));
        Assert.Equal(DateTime.Now.ToString("yyyyMMdd"), DJob.JobData.JobDate);
    }

    [Fact]
    public void BattleLoadsThePlayersStageAndHpFromLife()
    {
        // Life at level 2 with LocalVal 250 is expected to set both the starting and the current
        // HP to 250.
        PlayerPrefs.SetString("SkillKey", "[{\"Name\":\"Life\",\"Leve\":2,\"LocalVal\":250.0}]");
        Dplayer.LoadPlayerData();
        Dplayer.UnlockNewLeve();
        Restart();
        Run("load Battle");
        Assert.Equal("gun_uzi", DLeve.DataLeve.Leve[0].TryGun);
        Assert.Equal((250f, 250f), (DLeve.PlayInitHp, DLeve.PlayHp));
    }

    [Fact]
    public void StageScoresAreKeptPerStageAndThePlayerMovesOn()
    {
        // The first save on stage 0 moves Leve from 0 to 1 and returns true; stage 1 has no score
        // yet, which reads as -1.
        Assert.True(DPassLeve.SaveData(100));
        Assert.Equal(1, Dplayer.PlayerLocalLeve.Leve);
        Assert.Equal(-1, DPassLeve.GetScore(1));

        Dplayer.PlayerLocalLeve.Leve = 0;
        // Replaying stage 0 returns false because no new stage opens, and the later 80 replaces
        // 100 in Pl_0_0_0.dat.
        Assert.False(DPassLeve.SaveData(80));
        Restart();
        Assert.Equal(80, DPassLeve.GetScore(0));
        Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "Pl_0_0_0.dat")));
    }

    [Fact]
    public void SettingsDefaultOnAndTheTutorialEnds()
    {
        new GameObject("Setting").AddComponent<DSetting>();
        Assert.True(DSetting.MusicOpen && DSetting.SoundOpen);
        Assert.Equal(1, DSetting.GuideIndex);
        Assert.False(DSetting.IsAttend());

        // MusicKey at 0 turns off only music for the next DSetting, SetGuideEnd stores 0 under
        // GameGuide, and today's yyyy-MM-dd under GameAttend makes IsAttend true.
        PlayerPrefs.SetInt(DSetting.MusicKey, 0);
        DSetting.SetGuideEnd();
        PlayerPrefs.SetString("GameAttend", DateTime.Now.ToString("yyyy-MM-dd"));
        new GameObject("Setting").AddComponent<DSetting>();
        Assert.False(DSetting.MusicOpen);
        Assert.True(DSetting.SoundOpen);
        Assert.Equal(0, PlayerPrefs.GetInt("GameGuide", 1));
        Assert.True(DSetting.IsAttend());
    }
}
