/*
 * Checks the guide flow: the tips shown at start, the guides that begin on the first capture, the
 * pop-ad pointer, and each trigger type's readiness. The helpers find the tips panel through
 * UIMgr, read its text, tap its button and run 0.1 s, and test whether spawning and every
 * soldier's AI are stopped. Guides move on only through events the tests raise, namely touches,
 * button clicks and EventSystem sends. Progress is kept in the save, so a second Start on the same
 * folder shows no tips.
 */
using System;
using System.Linq;
using HedgehogTeam.EasyTouch;
using Qarth;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace SydaTia.Game.Tests
{
    public class GuideTests
    {
        /// <summary>
        /// Null whenever the tips panel is closed; tests read that as the guide having ended.
        /// </summary>
        private static AbstractPanel TipsPanel => TMonoSingleton<UIMgr>.S.FindPanel(UIID.MyGuideTipsPanel);

        private static string TipsText => TipsPanel.GetComponentInChildren<Text>().text;

        private static void TapTips()
        {
            TipsPanel.GetComponentInChildren<Button>().onClick.Invoke();
            // The 0.1 s run lets the panel change or close before the next check.
            TestGame.Run(0.1f);
        }

        /// <summary>
        /// True only when spawning is off and no soldier on either side has a playing AI.
        /// </summary>
        private static bool SoldiersStopped => !TSingleton<BattleFieldMgr>.S.IsCanSpawnSoldier
            && TSingleton<SoldierMgr>.S.AllOurSoldiers.Concat(TSingleton<SoldierMgr>.S.AllEnemySoldiers).All(s => !s.GetSoldierAI().IsPlaying());

        [Fact]
        public void NewGameShowsTheFirstTipsWithSoldiersStoppedAndTappingThroughResumesThemOnce()
        {
            string save = TestGame.NewSaveFolder();
            TestGame.Start(save, 10f);

            Assert.StartsWith("Welcome", TipsText);
            Assert.True(SoldiersStopped);
            EasyTouch.RaiseTouchStart(new Gesture());
            TapTips();
            Assert.StartsWith("Tap Summon", TipsText);
            TapTips();
            Assert.Null(TipsPanel);
            TestGame.Run(5f);
            Assert.Null(TipsPanel);
            Assert.False(SoldiersStopped);
            Assert.NotEmpty(TSingleton<SoldierMgr>.S.AllOurSoldiers);
            // Sending trigger event 1 again after the guide is done must not reopen the tips.
            TSingleton<EventSystem>.S.Send(EventID.GuideEventTrigger, 1);
            TestGame.Run(0.1f);
            Assert.Null(TipsPanel);

            // Starting again on the same save must not show the first tips again.
            TestGame.Start(save, 10f);
            Assert.Null(TipsPanel);
            Assert.Equal(0, EngineHost.ExceptionCount);
        }

        [Fact]
        public void FirstCaptureStartsItsGuidesWhichFinishOnATouch()
        {
            // A null folder gives a fresh game; the two taps pass the two opening tips.
            TestGame.Start(null, 10f);
            TapTips();
            TapTips();

            // Alpha0 takes the camp. After 3 s the fighting tip must show with soldiers stopped.
            EngineHost.PressKey(KeyCode.Alpha0);
            TestGame.Run(3f);
            Assert.StartsWith("Your soldiers are fighting", TipsText);
            Assert.True(SoldiersStopped);
            // These two tips close on a touch start rather than on a button.
            EasyTouch.RaiseTouchStart(new Gesture());
            TestGame.Run(6f);
            Assert.StartsWith("Building taken", TipsText);
            EasyTouch.RaiseTouchStart(new Gesture());
            TestGame.Run(0.1f);
            Assert.Null(TipsPanel);
            Assert.False(SoldiersStopped);
            Assert.Equal(0, EngineHost.ExceptionCount);
        }

        [Fact]
        public void ThePopAdPointerShowsOnceAndHidesAfterThirtySeconds()
        {
            string save = TestGame.NewSaveFolder();
            TestGame.Start(save, 10f);
            TapTips();
            TapTips();
            // The pointer counts as shown only while an object with this name is itself active.
            Func<bool> shown = () => EngineHost.AllObjects.Any(go => go.name == "m_PopAdOptionGuide" && go.activeSelf);

            // The pointer must be up after 60 s and hidden after 30 s more.
            TestGame.Run(60f);
            Assert.True(shown());
            TestGame.Run(30f);
            Assert.False(shown());
            // Restarting the same save for 70 s must not bring it back, so having been shown is
            // saved.
            TestGame.Start(save, 70f);
            Assert.False(shown());
        }

        [Theory]
        [InlineData("GameStartTrigger", EventID.GuideEventTrigger, 1)]
        [InlineData("MyEventTrigger|8", EventID.GuideEventTrigger, 8)]
        [InlineData("FirstEnterBuildingTrigger", EventID.OnOccupyProgressRefresh, 0)]
        [InlineData("FirstOccupyBuildingTrigger", EventID.OnCloseOccupyPanelCall, 0)]
        [InlineData("BossMeetTrigger", EventID.OnBossSpawn, 0)]
        [InlineData("RoadBlockTrigger", EventID.OnRoadBlockSpwn, 0)]
        public void ATriggerIsReadyOnlyOnItsEvent(string spec, EventID key, int arg)
        {
            EngineHost.Reset();
            string[] parts = spec.Split('|');
            // The class is found by name in the game's assembly, and text after '|' becomes its
            // parameters. For example, "MyEventTrigger|8" passes ["8"] and is expected to fire on
            // argument 8.
            var trigger = (ITrigger)Activator.CreateInstance(typeof(GameStartTrigger).Assembly.GetType("SydaTia.Game." + parts[0]));
            trigger.SetParam(parts.Skip(1).ToArray());
            int calls = 0;
            // Counts only the callbacks that report ready.
            trigger.Start((ready, t) => calls += ready ? 1 : 0);

            // Trigger event 2 and a coin event come first, and no case may turn ready on them.
            TSingleton<EventSystem>.S.Send(EventID.GuideEventTrigger, 2);
            TSingleton<EventSystem>.S.Send(EventID.OnAddCoinNum);
            Assert.False(trigger.isReady);
            TSingleton<EventSystem>.S.Send(key, arg);
            Assert.True(trigger.isReady);
            // After Stop the same event must leave it not ready, and the ready callback must have
            // fired once in all.
            trigger.Stop();
            TSingleton<EventSystem>.S.Send(key, arg);
            Assert.False(trigger.isReady);
            Assert.Equal(1, calls);
        }
    }
}
