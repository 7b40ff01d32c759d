/*
 * Xunit tests that play the game through the TestGame helpers and check the ad boosts. Each test
 * starts a game, passes the guide, runs simulated seconds and clicks objects by name. It then
 * checks UI text, player coins, soldier counts and the static AdEffectParams flags. xUnit makes a
 * new AdTests for each test and calls Dispose after it, so the flags are cleared between tests.
 * Three of the five tests also require that EngineHost recorded no exceptions.
 */
using System;
using System.IO;
using System.Linq;
using Qarth;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static SydaTia.Game.Tests.TestGame;

namespace SydaTia.Game.Tests
{
    public class AdTests : IDisposable
    {
        private static AdEffectHandleMgr Ads => TSingleton<AdEffectHandleMgr>.S;
        private static PlayerInfoData Player => TSingleton<GameDataMgr>.S.GetPlayerInfoData();

        private static int Giants()
        {
            // Counts our soldiers whose model type is GiantMan, so a summon can be seen as the
            // count going up by one.
            return TSingleton<SoldierMgr>.S.AllOurSoldiers.Count(s => s.GetModel().Data.GetSoldierType() == SoldierType.GiantMan);
        }

        private static bool PopItemShown()
        {
            // An AdPopItem counts only while its object is active in the hierarchy, so a pop-up
            // that exists but is hidden gives false.
            return EngineHost.AllObjects.Any(go => go.activeInHierarchy && go.GetComponents<AdPopItem>().Length > 0);
        }

        // The ad flags are static: no test leaves a boost on for the next.
        public void Dispose()
        {
            AdEffectParams.isInHPAdEnhance = AdEffectParams.isInSummonCountAdEnhance = false;
            AdEffectParams.isInSpawnSpeedAdEnhance = AdEffectParams.isInDoubleIncomeAdEnhance = false;
        }

        [Fact]
        public void DoubleIncomeButtonAndAdDoubleTheIncomeShownAndPaid()
        {
            TestGame.Start();
            PassGuide();
            TSingleton<EnemyCampMgr>.S.OnAttacked(double.MaxValue);
            TestGame.Run(3);
            Click("m_CloseBtn", seconds: 3);
            // This income is the baseline: the later checks compare the shown rate and the coins
            // earned against income * 2.
            double income = TSingleton<BattleFieldMgr>.S.GetIncomePerSec();
            Assert.True(income > 0);

            Click("m_DoubleIncomeAdBtn", seconds: 0.1f);
            Assert.Equal("DOUBLE INCOME", TextOf("m_AdTitleNameText"));
            Assert.Equal("00:00", TextOf("m_AdLeftTimeText"));
            Click("m_ADBtn", seconds: 0.5f);
            // Once the ad is watched, its static show panel is gone.
            Assert.Null(Panel(UIID.AdStaticShowPanel));
            double coins = Player.GetCoinNum();
            TestGame.Run(5);
            Assert.Equal(StringHelper.MinifyFormat(income * 2) + "/s", TextOf("m_MoneyEarnText"));
            // Five seconds at double income must add exactly income * 2 * 5 coins, to six
            // decimals; for example, 10/s gives 100 more coins.
            Assert.Equal(coins + income * 2 * 5, Player.GetCoinNum(), 6);
            // The countdown shows minutes and seconds: 29:54 is 1794 s, the same count the slider
            // below checks as a share of AD_MAX_TIME.
            Assert.Equal("29:54", TextOf("m_DoubleIncomeAdCountText"));

            Click("m_DoubleIncomeAdBtn", seconds: 0.1f);
            Assert.Equal("29:54", TextOf("m_AdLeftTimeText"));
            Assert.Equal(1794f / Define.AD_MAX_TIME, Find("m_FillSlider").GetComponent<Slider>().value, 4);
            Assert.Equal(0, EngineHost.ExceptionCount);
        }

        [Fact]
        public void PopUpAdsComeInTurnAndTheirAdButtonsGrantTheReward()
        {
            TestGame.Start();
            PassGuide();
            TestGame.Run(55);
            // Fifty-five seconds in, no pop-up exists yet; ten seconds later the first one is
            // there, once another guide step is passed.
            Assert.Null(Find("m_PopItem0"));
            TestGame.Run(10);
            PassGuide();
            Click("m_PopItem0");
            Assert.Equal("POWER UP", TextOf("m_AdTitleNameText"));
            Click("m_ADBtn");
            Assert.True(AdEffectParams.isInHPAdEnhance);

            int giants = Giants();
            Click("m_PopItem1");
            Click("m_ADBtn", seconds: 0.5f);
            // The second pop-up's ad must add exactly one giant, and no mask panel may be left
            // over.
            Assert.Equal(giants + 1, Giants());
            Assert.Null(TMonoSingleton<UIMgr>.S.FindPanel(EngineUI.MaskPanel));
            Assert.Equal(0, EngineHost.ExceptionCount);
        }

        [Fact]
        public void BoostTimeAddsUpToTheCapStopsWhilePausedAndEndsWithItsFlagOff()
        {
            TestGame.Start();
            PassGuide();
            TestGame.Run(3);
            Ads.Handle(AdType.PowerUp);
            Ads.Handle(AdType.PowerUp);
            Ads.Handle(AdType.SummonPowerUp);
            for (int i = 0; i < 7; i++)
            {
                Ads.Handle(AdType.DoubleIncome);
            }
            // Two PowerUp ads stack to 240 s, while seven DoubleIncome ads stop at the AD_MAX_TIME
            // cap; the summon boost lifts the food maximum to 45.
            Assert.Equal(240, Ads.GetAdHandler(AdType.PowerUp).GetLeftTime());
            Assert.Equal(Define.AD_MAX_TIME, Ads.GetAdHandler(AdType.DoubleIncome).GetLeftTime());
            Assert.Equal(45, TSingleton<OurCampMgr>.S.GetFoodMaxValue);

            EngineHost.SendPause(true);
            TestGame.Run(5);
            // Five paused seconds leave the left time unchanged.
            Assert.Equal(240, Ads.GetAdHandler(AdType.PowerUp).GetLeftTime());
            EngineHost.SendPause(false);
            // Running 240.5 s, just past the 240 s left, must end both the PowerUp and
            // SummonPowerUp boosts; food drops back to 30, while the capped DoubleIncome boost is
            // still on.
            TestGame.Run(240.5f);
            Assert.Equal(0, Ads.GetAdHandler(AdType.PowerUp).GetLeftTime());
            Assert.False(AdEffectParams.isInHPAdEnhance);
            Assert.False(AdEffectParams.isInSummonCountAdEnhance);
            Assert.Equal(30, TSingleton<OurCampMgr>.S.GetFoodMaxValue);
            Assert.True(AdEffectParams.isInDoubleIncomeAdEnhance);

            // The double summon countdown shows while its boost runs and goes when it ends.
            Ads.Handle(AdType.AutoDoubleSummon);
            TestGame.Run(1.5f);
            Assert.NotNull(Find("m_DoubleSummonAdCountImg"));
            ((PersistentlyAdEffectHandler)Ads.GetAdHandler(AdType.AutoDoubleSummon)).OnTick(30 * 60);
            TestGame.Run(1.5f);
            Assert.Null(Find("m_DoubleSummonAdCountImg"));
        }

        [Fact]
        public void InstantRewardsPayOnceAndReinforcementsComeInTheGivenCount()
        {
            TestGame.Start();
            PassGuide();
            double coins = Player.GetCoinNum();
            Ads.Handle(AdType.InstantCoin, 100.0);
            TSingleton<UIMgrExtend>.S.OpenAdDynamicShowPanel(AdType.Supply, 2, 500.0);
            TestGame.Run(0.1f);
            Assert.Equal("Get 500 coins now.", TextOf("m_AdDescriptionText"));
            Click("m_ADBtn", seconds: 3);
            // The 100-coin instant reward and the 500-coin supply each pay once: 100 + 500 = 600
            // more coins.
            Assert.Equal(coins + 600, Player.GetCoinNum());

            TSingleton<UIMgrExtend>.S.OpenAdDynamicShowPanel(AdType.SummonReinforcements, 2, 20);
            TestGame.Run(0.1f);
            Click("m_ADBtn", seconds: 1.5f);
            // Reinforcements are told apart by their skin's shared material, and exactly the 20
            // asked for must appear.
            Assert.Equal(20, TSingleton<SoldierMgr>.S.AllOurSoldiers.Count(s => s.GetView().Skin.sharedMaterial == BlackBox.ReinforcementsMat));
            Assert.Equal(0, EngineHost.ExceptionCount);
        }

        [Fact]
        public void WithNoAdReadyTheAdButtonGrantsNothingShowsNoAdAndPopUpsWaitForAnAd()
        {
            TestGame.Start();
            PassGuide();
            TSingleton<AdsMgr>.S.rewardVideoReady = false;
            var log = new StringWriter();
            TextWriter console = Console.Out;
            // Console output is captured to find the "No video ad" float message; the finally
            // block puts the old writer back even when an assert fails.
            Console.SetOut(log);
            try
            {
                Click("m_DoubleIncomeAdBtn", seconds: 0.1f);
                Click("m_ADBtn");
                // With no ad ready, the ad panel stays open and no boost starts.
                Assert.NotNull(Panel(UIID.AdStaticShowPanel));
                TestGame.Run(61);
            }
            finally
            {
                Console.SetOut(console);
            }
            Assert.False(AdEffectParams.isInDoubleIncomeAdEnhance);
            Assert.Contains("FloatMessage: No video ad is ready", log.ToString());
            // With no ad ready, 61 s pass without a pop-up; once an ad is ready, another 61 s
            // brings one.
            Assert.False(PopItemShown());

            TSingleton<AdsMgr>.S.rewardVideoReady = true;
            TestGame.Run(61);
            Assert.True(PopItemShown());
        }
    }
}
