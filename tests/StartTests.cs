/*
 * Checks game start and saving: the order of the start nodes in the log, saving on focus loss and
 * pause and reading it back, and when the offline panel opens. TestGame.Start runs the game on a
 * save folder, a fresh one when none is given, for the time passed, and the assertions read
 * singletons afterwards.
 */
using System;
using System.IO;
using Qarth;
using UnityEngine;
using Xunit;

namespace SydaTia.Game.Tests
{
    public class StartTests
    {
        [Fact]
        public void StartRunsItsNodesInOrderToTheWorldAndOpensTheMainPanel()
        {
            var log = new StringWriter();
            TextWriter console = Console.Out;
            // Console output is captured only during Start, and finally restores it even if Start
            // throws.
            Console.SetOut(log);
            try
            {
                TestGame.Start();
            }
            finally
            {
                Console.SetOut(console);
            }

            int at = 0;
            foreach (string step in new[] { "ExecuteNode:InitEnvironmentNode", "ExecuteNode:LoadTableNode",
                "ExecuteNode:InitModuleNode", "ExecuteNode:LoginNode", "ExecuteNode:ABTestNode",
                "Start process finished", "--------------World init--------------" })
            {
                // Each step is searched from where the previous one was found, so the steps must
                // appear in this order. A missing step fails with its text as the message.
                at = log.ToString().IndexOf(step, at);
                Assert.True(at >= 0, step);
            }
            Assert.True(TSingleton<AssetPreloaderMgr>.S.IsPreloaderDone());
            Assert.NotNull(TMonoSingleton<UIMgr>.S.FindPanel(UIID.MainGamePanel));
            Assert.Equal(0, EngineHost.ExceptionCount);
        }

        [Fact]
        public void FocusLossAndPauseSaveGameDataWhichTheNextStartReadsBack()
        {
            string save = TestGame.NewSaveFolder();
            TestGame.Start(save);
            // A value as large as 1e100 must survive the save and load exactly.
            TSingleton<GameDataMgr>.S.GetPlayerInfoData().AddCoinNum(1e100);
            EngineHost.SendFocus(false);

            // 3.5 s: the once-a-second save doesn't fall on the frame after the pause.
            TestGame.Start(save, 3.5f);
            Assert.Equal(1e100, TSingleton<GameDataMgr>.S.GetPlayerInfoData().GetCoinNum());
            // Focus loss alone leaves the offline time at "0".
            Assert.Equal("0", TSingleton<GameDataMgr>.S.GetGameData().m_OfflineTime);
            EngineHost.SendPause(true);
            // One frame after the pause must write a time other than "0", which the next start
            // reads back unchanged.
            EngineHost.Step(TestGame.FrameStep);
            string offlineTime = TSingleton<GameDataMgr>.S.GetGameData().m_OfflineTime;

            TestGame.Start(save);
            Assert.NotEqual("0", offlineTime);
            Assert.Equal(offlineTime, TSingleton<GameDataMgr>.S.GetGameData().m_OfflineTime);
            // The total offline time read back must fall between 0 and 60.
            Assert.InRange(TSingleton<GameDataMgr>.S.GetGameData().GetTotalOfflineTime(), 0, 60);
            Assert.Equal(0, EngineHost.ExceptionCount);
        }

        [Theory]
        [InlineData(2, 180, true)]
        [InlineData(2, 100, false)]
        [InlineData(1, 180, false)]
        public void OfflinePanelOpensAtStartAfterTwoMinutesAwayWithAReward(int period, int secondsAway, bool opens)
        {
            string save = TestGame.NewSaveFolder();
            TestGame.Start(save);
            GameData data = TSingleton<GameDataMgr>.S.GetGameData();
            data.stageData.periodId = period;
            data.m_OfflineTime = DateTime.Now.AddSeconds(-secondsAway).ToString();
            data.SetDataDirty();
            TSingleton<GameDataMgr>.S.Save();

            TestGame.Start(save);
            Assert.Equal(opens, TMonoSingleton<UIMgr>.S.FindPanel(UIID.OfflinePanel) != null);
            Assert.Equal(0, EngineHost.ExceptionCount);
        }
    }
}
