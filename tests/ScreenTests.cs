/*
 * Tests that drive the Shop, Daily and Battle scenes through text commands ("load", "click",
 * "wait") and then check the scene tree, the player's saved data and the static game state. Each
 * test starts from a fresh save folder and the guide at step 0, set up by the GameTest
 * constructor. Where a test ends with Restart, it clears the loaded statics so the following reads
 * come from the save file, proving that the change was persisted rather than only held in memory.
 */
using UnityEngine;
using Xunit;

public class ScreenTests : GameTest
{
    [Fact]
    public void ShopListsEachGunWithItsButtonsPricesGuideAndFooter()
    {
        // Rows are named index_gunName. The ump is owned and loaded from the start, so it shows an
        // unload button instead of a buy button and appears in the footer. The shotgun is priced
        // in diamonds, so its gold price is hidden.
        Run("load Shop");
        Assert.Equal(6, Find(Grid).transform.childCount);
        Assert.Equal("gun_uzi_icon", Get<UISprite>(Grid + "/1_gun_uzi/Icon").spriteName);
        Assert.Equal("乌兹冲锋枪", Get<UILabel>(Grid + "/1_gun_uzi/NameLabel").text);
        Assert.True(Find(Grid + "/1_gun_uzi/BuyButton").activeSelf);
        Assert.Equal("500", Get<UILabel>(Grid + "/1_gun_uzi/GoldPrice/Value").text);
        Assert.False(Find(Grid + "/3_gun_shotgun/GoldPrice").activeSelf);
        Assert.Equal("20", Get<UILabel>(Grid + "/3_gun_shotgun/DiamondPrice/Value").text);
        Assert.False(Find(Grid + "/0_gun_ump/BuyButton").activeSelf);
        Assert.True(Find(Grid + "/0_gun_ump/UnloadButton").activeSelf);
        Assert.Equal("gun_ump_icon", Get<UISprite>(Footer + "/gun_ump").spriteName);
        // The guide is at step 0 here, so only the uzi's buy and load buttons carry Guide steps 3
        // and 4. Once the guide has ended, a fresh load adds no Guide component at all.
        Assert.Equal(3, Get<Guide>(Grid + "/1_gun_uzi/BuyButton").GuideStep);
        Assert.Equal(4, Get<Guide>(Grid + "/1_gun_uzi/LoadButton").GuideStep);
        Assert.Null(Get<Guide>(Grid + "/2_gun_m4/BuyButton"));

        DSetting.SetGuideEnd();
        Run("load Shop");
        Assert.Null(Get<Guide>(Grid + "/1_gun_uzi/BuyButton"));
    }

    [Fact]
    public void ClickingARowShowsTheGunsDetails()
    {
        Run("load Shop");
        // The detail bars are already filled before any row is clicked. Clicking the awp row then
        // replaces the image, the icon colours and every bar.
        Assert.Equal(0.8f, Get<UISprite>("Doc/GunOption/SpeedOption/Bar").fillAmount, 4);
        Run("click " + Grid + "/4_gun_awp/Toggle");
        Assert.Equal("gun_awp_img", Get<UISprite>("Doc/GunSprite").spriteName);
        Assert.Equal(Color.white, Get<UISprite>("Doc/GunOption/CritOption/Icon").color);
        Assert.Equal(Color.black, Get<UISprite>("Doc/GunOption/DizzinessOption/Icon").color);
        Assert.Equal(0.1f, Get<UISprite>("Doc/GunOption/SpeedOption/Bar").fillAmount, 4);
        Assert.Equal(1f, Get<UISprite>("Doc/GunOption/HurtOption/Bar").fillAmount, 4);
        Assert.Equal(0.25f, Get<UISprite>("Doc/GunOption/PriceOption/Bar").fillAmount, 4);
    }

    [Fact]
    public void BuyingWithEnoughGoldChargesShowsSuccessAndLoadsTheGun()
    {
        // With 600 gold and a price of 500, the purchase leaves 100 gold. That 100 is read back
        // after Restart to show it was saved.
        Pay(600, 0);
        Run("load Shop");
        Run("click " + Grid + "/1_gun_uzi/BuyButton");
        Assert.False(Find(Grid + "/1_gun_uzi/BuyButton").activeSelf);
        Assert.False(Find(Grid + "/1_gun_uzi/GoldPrice").activeSelf);
        Assert.True(Find(Grid + "/1_gun_uzi/UnloadButton").activeSelf);
        Assert.NotNull(Find(Footer + "/gun_uzi"));
        Assert.True(Find("windows/Content1/Panel/Success").activeSelf);
        // The success popup hides itself after one second of game time.
        Run("wait 1");
        Assert.False(Find("windows/Content1/Panel/Success").activeSelf);

        Restart();
        Dplayer.LoadPlayerData();
        Assert.Equal(100, Dplayer.PlayerLocalData.GoldCoin);
    }

    [Fact]
    public void BuyingWithTooLittleGoldKeepsTheOrderAndOpensTheDialogue()
    {
        // A new player has 0 gold. The order is kept on the GunPanel, the dialogue is told which
        // gun is being bought, and no gold is taken.
        Run("load Shop");
        Run("click " + Grid + "/1_gun_uzi/BuyButton");
        GunPanel panel = Get<GunPanel>(Grid);
        Assert.Equal(("1_gun_uzi", "500", "Gold", "gun_uzi"), (panel.GunObjectName, panel.OrderPrice, panel.OrderCurrency, panel.OrderGunName));
        Assert.Equal("gun_uzi", Get<BuyGunContent>("windows/Content1/BuyGunDialogue/Content").GunName);
        Assert.True(Find(Grid + "/1_gun_uzi/BuyButton").activeSelf);
        Assert.Equal(0, Dplayer.PlayerLocalData.GoldCoin);
    }

    [Fact]
    public void LoadingPastFourGunsUnloadsSlotOneFirst()
    {
        // Each purchase also loads the gun. Besides the ump, four guns can be loaded, so buying
        // the rpg as the fifth pushes out the uzi, which held slot one.
        Pay(100000, 1000);
        Run("load Shop");
        foreach (string row in new[] { "1_gun_uzi", "2_gun_m4", "3_gun_shotgun", "4_gun_awp", "5_gun_rpg" })
        {
            Run("click " + Grid + "/" + row + "/BuyButton");
        }
        Assert.Equal(new[] { "gun_ump", "gun_m4", "gun_shotgun", "gun_awp", "gun_rpg" }, DGun.GetLoadedGunNames());
        Assert.True(Find(Grid + "/1_gun_uzi/LoadButton").activeSelf);
        Assert.Null(Find(Footer + "/gun_uzi"));

        // Loading the uzi again now drops the m4, the new slot one, and adds the uzi to the end of
        // the list. Reading the list back from the save after Restart shows this order was
        // persisted.
        Run("click " + Grid + "/1_gun_uzi/LoadButton");
        Assert.False(Find(Grid + "/1_gun_uzi/LoadButton").activeSelf);
        Assert.True(Find(Grid + "/1_gun_uzi/UnloadButton").activeSelf);
        Assert.NotNull(Find(Footer + "/gun_uzi"));
        Assert.True(Find(Grid + "/2_gun_m4/LoadButton").activeSelf);
        Restart();
        DGun.InitLoadedGun();
        Assert.Equal(new[] { "gun_ump", "gun_shotgun", "gun_awp", "gun_rpg", "gun_uzi" }, DGun.GetLoadedGunNames());
    }

    [Fact]
    public void UnloadingShowsLoadAndTheUmpStays()
    {
        Pay(600, 0);
        Run("load Shop");
        Run("click " + Grid + "/1_gun_uzi/BuyButton");
        // The uzi is made the active gun before it is unloaded. The final check shows the active
        // gun falls back to the ump.
        DGun.SetActiveGunName("gun_uzi");
        Run("click " + Grid + "/1_gun_uzi/UnloadButton");
        Assert.True(Find(Grid + "/1_gun_uzi/LoadButton").activeSelf);
        Assert.Null(Find(Footer + "/gun_uzi"));
        // Clicking unload on the ump leaves it loaded, so the saved list keeps only the ump.
        Run("click " + Grid + "/0_gun_ump/UnloadButton");
        Assert.True(Find(Grid + "/0_gun_ump/UnloadButton").activeSelf);

        Restart();
        DGun.InitLoadedGun();
        Assert.Equal(new[] { "gun_ump" }, DGun.GetLoadedGunNames());
        Assert.Equal("gun_ump", DGun.GetActiveGunName());
    }

    [Fact]
    public void DailyRowsShowProgressAndPayTheirReward()
    {
        // 150 zombie kills fill job 0. Job 3 is marked as already completed, so it shows as ended.
        for (int i = 0; i < 150; i++)
        {
            DJob.UpdateJobData("normal_zombie");
        }
        DJob.JobData.JobCompleted_3 = true;
        DJob.SavaJobArchive();
        Run("load Daily");
        Assert.Equal("击杀僵尸150个", Get<UILabel>("Jobs/Job0/Label1").text);
        Assert.Equal("150/150", Get<UILabel>("Jobs/Job0/Label3").text);
        Assert.Equal(("2", "diamond"), (Get<UILabel>("Jobs/Job2/Reward/RewardLabel").text, Get<UISprite>("Jobs/Job2/Reward/IconSprite").spriteName));
        Assert.Equal("GetDaily_gray", Get<UISprite>("Jobs/Job1/CompleteButton/Background").spriteName);
        Assert.True(Find("Jobs/Job3/IsEnd").activeSelf);

        // Job 1 is not finished, so its gray button claims nothing. Claiming job 0 ends it, and
        // the saved gold after the two clicks is 300.
        Run("click Jobs/Job1/CompleteButton");
        Assert.False(Find("Jobs/Job1/IsEnd").activeSelf);
        Run("click Jobs/Job0/CompleteButton");
        Assert.True(Find("Jobs/Job0/IsEnd").activeSelf);
        Restart();
        Dplayer.LoadPlayerData();
        Assert.Equal(300, Dplayer.PlayerLocalData.GoldCoin);
    }

    [Fact]
    public void AddBloodHealsForTwoDiamondsOrOpensTheAlert()
    {
        Pay(0, 5);
        Run("load Battle");
        // At full health the click spends nothing. From 50 HP it heals 100 for 2 diamonds,
        // reaching 150 with 3 diamonds left. The next click stops at 200 rather than 250, leaving
        // 1 diamond.
        Run("click Anchor/Panel/AddBlood");
        Assert.Equal(5, Dplayer.PlayerLocalData.Diamond);
        DLeve.PlayHp = 50;
        Run("click Anchor/Panel/AddBlood");
        Assert.Equal((150f, 3), (DLeve.PlayHp, Dplayer.PlayerLocalData.Diamond));
        Assert.NotNull(Find("diamond-2(Clone)"));
        Run("wait 1");
        Assert.Null(Find("diamond-2(Clone)"));
        Run("click Anchor/Panel/AddBlood");
        Assert.Equal((200f, 1), (DLeve.PlayHp, Dplayer.PlayerLocalData.Diamond));

        // One diamond is too few for a heal, so HP stays the same, time is paused and the diamond
        // alert opens.
        DLeve.PlayHp = 120;
        Run("click Anchor/Panel/AddBlood");
        Assert.Equal((120f, 0f), (DLeve.PlayHp, Time.timeScale));
        AlertDialogue alert = Get<AlertDialogue>("Anchor/Panel/Dialogue/AlertDiamondDialogue");
        Assert.Equal((45, "Diamond"), (alert.Price, alert.GoodType));
    }

    [Fact]
    public void JumpButtonsLoadTheirSceneDirectlyOrThroughLoading()
    {
        Run("load Shop");
        Time.timeScale = 0;
        // The Daily button loads its scene straight away and sets the time scale back to 1.
        Run("click DailyButton");
        Assert.Equal(1f, Time.timeScale);
        Assert.NotNull(Find("Jobs"));

        // The back button first shows a loading screen; the Shop's "windows" root appears only
        // after one more frame.
        Find("Top/BackButton").SendMessage("OnClick");
        Assert.NotNull(Find("Top/Loading"));
        Host.Frame(0);
        Assert.NotNull(Find("windows"));

        // A JumpButton added without any setup loads no scene when clicked, so the object stays.
        new GameObject("Stay").AddComponent<JumpButton>();
        Run("click Stay");
        Assert.NotNull(Find("Stay"));
    }

    [Fact]
    public void OneMusicObjectLastsAcrossSceneLoads()
    {
        Run("load Shop");
        GameObject music = Find("BackGroundMusic");
        Run("load Daily");
        Run("load Shop");
        // Loading other scenes and reloading the Shop keeps the first music object and adds no
        // second one.
        Assert.Same(music, Assert.Single(Host.Roots, r => r.tag == "BackGroundMusic"));
    }

    [Fact]
    public void WarningGoesAfterOneAndAHalfSeconds()
    {
        Run("load Battle");
        // The warning is still shown at 1.4 seconds and is gone by 1.5 seconds.
        Run("wait 1.4");
        Assert.NotNull(Find("Warning"));
        Run("wait 0.1");
        Assert.Null(Find("Warning"));
    }
}
