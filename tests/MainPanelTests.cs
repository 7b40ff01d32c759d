/*
 * Checks the main panel, upgrading and using soldiers, the capture reward panel and the offline
 * panel through the UI. It uses TestGame's static helpers (PassGuide, Click, TextOf, Find, Panel,
 * NewSaveFolder), brought in with using static. Tests set state through singletons, click buttons
 * by object name, and compare the shown text as strings, so expected strings must match the
 * panel's format exactly. Several tests save, then start again on the same folder to check what is
 * read back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Qarth;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static SydaTia.Game.Tests.TestGame;

namespace SydaTia.Game.Tests
{
    public class MainPanelTests
    {
        private static PlayerInfoData Player => TSingleton<GameDataMgr>.S.GetPlayerInfoData();
        private static OurSoldierDataMgr Soldiers => TSingleton<OurSoldierDataMgr>.S;

        [Fact]
        public void MainPanelShowsCoinsAndFoodAndSummonSpendsOneFood()
        {
            TestGame.Start();
            PassGuide();
            Assert.Equal("0", TextOf("m_MoneyText"));
            Assert.Equal("0/s", TextOf("m_MoneyEarnText"));
            // A new game shows 30 food, and each summon takes one.
            Assert.Equal("30", TextOf("m_SummonText"));

            int soldiers = TSingleton<SoldierMgr>.S.GetOurSoldierCount();
            Click("m_SummonBtn");
            TestGame.Run(0.2f);
            Assert.Equal("29", TextOf("m_SummonText"));
            Assert.Equal(soldiers + 1, TSingleton<SoldierMgr>.S.GetOurSoldierCount());

            // With no food the click only plays the no-food sound.
            TSingleton<OurCampMgr>.S.AddFoodValue(-100);
            soldiers = TSingleton<SoldierMgr>.S.GetOurSoldierCount();
            Click("m_SummonBtn");
            TestGame.Run(0.2f);
            // 29 food minus 100 is shown as 0, and the failed summon adds no soldier.
            Assert.Equal("0", TextOf("m_SummonText"));
            Assert.Equal(soldiers, TSingleton<SoldierMgr>.S.GetOurSoldierCount());
            // AudioMgr.played holds the names of sounds played, checked here by name.
            Assert.Contains("Sound_NoFood", TMonoSingleton<AudioMgr>.S.played);

            Click("m_SettingBtn");
            TestGame.Run(0.1f);
            Assert.NotNull(Panel(UIID.SettingPanel));
            Assert.Equal(0, EngineHost.ExceptionCount);
        }

        [Fact]
        public void UpgradePaysTheShownPriceAndTheStarRisesPastTheBandEnd()
        {
            TestGame.Start();
            OurSoldierDataWrapper slugger = TSingleton<OurSoldierDataMgr>.S.GetAllSoldierList()[0];
            // Four upgrade buttons are active at start.
            Assert.Equal(4, EngineHost.AllObjects.Count(go => go.name == "m_UpgradeBtn" && go.activeInHierarchy));

            // 10 coins buy level 2 exactly, leaving 0.
            Player.AddCoinNum(10);
            Click("m_UpgradeBtn");
            Assert.Equal(2, slugger.GetLevel());
            Assert.Equal(0, Player.GetCoinNum());
            Assert.Equal("11", TextOf("m_UpgradeBtnText")); // 10 * 1.15

            // 11 coins are below 11.5: nothing changes.
            Player.AddCoinNum(11);
            Click("m_UpgradeBtn");
            Assert.Equal(2, slugger.GetLevel());
            Assert.Equal(11, Player.GetCoinNum());

            Player.AddCoinNum(1000);
            // Nine more clicks take the soldier from level 2 to 11. Past the band end the star
            // becomes 2, and the shown price is 40.
            for (int i = 0; i < 9; i++)
            {
                Click("m_UpgradeBtn");
            }
            Assert.Equal(11, slugger.GetLevel());
            Assert.Equal(2, slugger.GetStarLevel());
            Assert.Equal("40", TextOf("m_UpgradeBtnText"));

            // A locked soldier's button buys nothing.
            double coins = Player.GetCoinNum();
            // The second argument picks the button by index; index 2 belongs to the still locked
            // third soldier.
            Click("m_UpgradeBtn", 2);
            Assert.Equal(coins, Player.GetCoinNum());
            Assert.Equal(SoldierLockType.Lock, TSingleton<OurSoldierDataMgr>.S.GetAllSoldierList()[2].GetSoldierLockType());

            // A fourth unlocked soldier takes the oldest one's place; its button puts it back in use.
            for (SoldierType type = SoldierType.Soldier2; type <= SoldierType.Soldier4; type++)
            {
                // Soldier2 to Soldier4 are unlocked in turn, three soldiers in all.
                TSingleton<GameDataMgr>.S.GetSoldierData().OnSoldierUnlocked(type);
            }
            // The oldest soldier falls back to Unlock, and its button then reads Use.
            Assert.Equal(SoldierLockType.Unlock, slugger.GetSoldierLockType());
            Assert.Equal("Use", TextOf("m_UpgradeBtnText"));
            Click("m_UpgradeBtn");
            Assert.Equal(SoldierLockType.Using, slugger.GetSoldierLockType());
            // One more active upgrade button than the four at start.
            Assert.Equal(5, EngineHost.AllObjects.Count(go => go.name == "m_UpgradeBtn" && go.activeInHierarchy));
            Assert.Equal(0, EngineHost.ExceptionCount);
        }

        [Fact]
        public void AClosedMainPanelAndItsCardsHearNoMoreUnlocks()
        {
            TestGame.Start();
            // After the panel is closed, the unlocks below must leave no MainPanelUpgradeItem
            // alive and open no unlock panel.
            TMonoSingleton<UIMgr>.S.ClosePanelAsUIID(UIID.MainGamePanel);
            TestGame.Run(0.1f);
            for (SoldierType type = SoldierType.Soldier2; type <= SoldierType.Soldier4; type++)
            {
                TSingleton<GameDataMgr>.S.GetSoldierData().OnSoldierUnlocked(type);
            }
            TestGame.Run(0.1f);

            Assert.DoesNotContain(EngineHost.AllObjects, go => go.GetComponents<MainPanelUpgradeItem>().Length > 0);
            Assert.Null(Panel(UIID.UnlockSoldierPanel));
        }

        [Fact]
        public void NoSoldierIsInUseTwiceOrPastThreeEvenFromASaveWithFour()
        {
            string save = NewSaveFolder();
            TestGame.Start(save);
            List<OurSoldierDataWrapper> all = Soldiers.GetAllSoldierList();
            // Equipping the first soldier leaves it the only one in use.
            Soldiers.EquipSoldier(all[0]);
            Assert.Equal(new[] { all[0] }, Soldiers.GetUsingSoldierList());

            // Soldiers 1 to 3 are marked Using directly, so the save holds four in use.
            for (int i = 1; i < 4; i++)
            {
                all[i].SetSoldierLockType(SoldierLockType.Using);
            }
            TSingleton<GameDataMgr>.S.Save();
            TestGame.Start(save);
            List<OurSoldierDataWrapper> inUse = Soldiers.GetUsingSoldierList();
            // Loading that save must cap use at three, each still marked Using.
            Assert.Equal(3, inUse.Count);
            Assert.All(inUse, s => Assert.Equal(SoldierLockType.Using, s.GetSoldierLockType()));
        }

        [Theory]
        [InlineData("m_CloseBtn", 50)]
        [InlineData("m_AdButton", 100)]
        public void CaptureShowsTheOccupyPanelAndPaysItsRewardOnce(string button, double paid)
        {
            TestGame.Start();
            // One hit captures the camp, and 4.5 s gives the occupy panel time to open.
            TSingleton<EnemyCampMgr>.S.OnAttacked(double.MaxValue);
            TestGame.Run(4.5f);
            Assert.Equal("+50", TextOf("m_RewardValueText"));
            Assert.Equal("Farm", TextOf("m_OccupyBuildingText"));
            Assert.True(Find("m_CloseBtn").GetComponent<Button>().enabled);

            double before = Player.GetCoinNum();
            Click(button);
            // The coin change is checked straight after the click, before any time runs. The close
            // button pays 50 and the ad button 100, twice the shown +50.
            Assert.Equal(before + paid, Player.GetCoinNum());
            TestGame.Run(0.1f);
            Assert.Null(Panel(UIID.OccupyOverPanel));
            // Once the occupy panel closes, the unlock panel shows Cop; m_LikeButton must close
            // it.
            Assert.Equal("Cop", TextOf("m_SoldierNameText"));
            Click("m_LikeButton");
            Assert.Null(Panel(UIID.UnlockSoldierPanel));

            // 8 s more lets the map move on to period 2.
            TestGame.Run(8f);
            Assert.Equal(2, TSingleton<GameDataMgr>.S.GetStageData().GetCurPeriod());
            Assert.Equal(0, EngineHost.ExceptionCount);
        }

        [Fact]
        public void OfflinePanelPaysItsRewardOnceEvenWhenOpenedAgain()
        {
            string save = TestGame.NewSaveFolder();
            TestGame.Start(save);
            // Two passed periods move the stage off period 1, where StartTests expects no offline
            // panel.
            TSingleton<GameDataMgr>.S.GetStageData().OnPeriodPassed();
            TSingleton<GameDataMgr>.S.GetStageData().OnPeriodPassed();
            GameData data = TSingleton<GameDataMgr>.S.GetGameData();
            // Offline time is stored as DateTime text; three minutes back is past the two-minute
            // threshold.
            data.m_OfflineTime = DateTime.Now.AddMinutes(-3).ToString();
            TSingleton<OurSoldierDataMgr>.S.GetAllSoldierList()[0].AddLevel(1);
            TSingleton<GameDataMgr>.S.Save();

            TestGame.Start(save);
            // AddLevel(1) must read back as LV2 after the restart.
            Assert.Equal("LV2", TextOf("m_levelText"));
            Assert.NotNull(Panel(UIID.OfflinePanel));
            Assert.StartsWith("While you were away for 3m", TextOf("m_DetailsText"));

            // Back after another three minutes away: the panel opens again with the new reward.
            data = TSingleton<GameDataMgr>.S.GetGameData();
            data.m_OfflineTime = DateTime.Now.AddMinutes(-3).ToString();
            // Un-pausing after a fresh offline time must open the panel again.
            EngineHost.SendPause(false);
            TestGame.Run(0.1f);
            // The reward for 180 s, the three minutes set above.
            double reward = TSingleton<OfflineRewardMgr>.S.OfflineReawrdStargegy.GetReward(180);
            double coins = Player.GetCoinNum();
            Click("m_CLoseBtn");
            Assert.Null(Panel(UIID.OfflinePanel));
            // The coin gain must lie between the 180 s reward and 6 coins more.
            Assert.InRange(Player.GetCoinNum() - coins, reward, reward + 6);
            Assert.Equal(0, EngineHost.ExceptionCount);
        }
    }
}
