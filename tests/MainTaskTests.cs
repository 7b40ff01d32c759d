/*
 * Checks main tasks: the three held at start, coin task progress and saving, the task panel's rows
 * and collect button, building every table row, checker progress, and paying a reward once.
 * CurTaskIds reads the ids of MainTaskMgr's current list in order. SetCoins sets the coin total by
 * adding the difference from the current amount. Save checks run 1.5 s before starting again on
 * the same folder.
 */
using System.Linq;
using Qarth;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace SydaTia.Game.Tests
{
    public class MainTaskTests
    {
        private static PlayerInfoData Player { get { return TSingleton<GameDataMgr>.S.GetPlayerInfoData(); } }

        private static int[] CurTaskIds()
        {
            return TSingleton<MainTaskMgr>.S.CurTaskList.Select(t => t.GetId()).ToArray();
        }

        private static void SetCoins(double coins)
        {
            // Adds the target minus the current amount; for example, 37 held and a target of 100
            // adds 63. A lower target adds a negative amount.
            Player.AddCoinNum(coins - Player.GetCoinNum());
        }

        [Fact]
        public void StartHoldsTheFirstThreeTasks()
        {
            TestGame.Start();

            Assert.Equal(new[] { 1, 2, 3 }, CurTaskIds());
        }

        [Fact]
        public void CoinTaskFinishesAtItsTargetAndIsSavedFinished()
        {
            string save = TestGame.NewSaveFolder();
            TestGame.Start(save);
            TaskItem task = TSingleton<MainTaskMgr>.S.CurTaskList[0];

            SetCoins(99);
            Assert.False(task.IsFinished());
            // 99 of a 100-coin target gives 0.99, compared to three decimals.
            Assert.Equal(0.99f, task.GetProgressPercent(), 3);
            SetCoins(100);
            Assert.True(task.IsFinished());
            // After 1.5 s and a restart, the reloaded data must list task 1 as finished but
            // unclaimed.
            TestGame.Run(1.5f);

            TestGame.Start(save);
            Assert.Contains(TSingleton<GameDataMgr>.S.GetMainTaskData().finishedTaskList, d => d.taskId == 1 && !d.isRewardClaimed);
        }

        [Fact]
        public void TaskPanelShowsTasksAndCollectPaysAndBringsTheNext()
        {
            string save = TestGame.NewSaveFolder();
            TestGame.Start(save);
            SetCoins(100);

            TMonoSingleton<UIMgr>.S.OpenPanel(UIID.TaskPanel);
            TestGame.Run(TestGame.FrameStep);
            // Only active slots are kept, in child order.
            TaskItemUI[] slots = TMonoSingleton<UIMgr>.S.FindPanel(UIID.TaskPanel)
                .GetComponentsInChildren<TaskItemUI>(true).Where(s => s.gameObject.activeSelf).ToArray();
            Assert.Equal(new[] { "1", "2", "3" }, slots.Select(s => Part<Text>(s, "m_TaskNameText").text));
            // Coins are floored. The expected fills are 1 for the finished first task, then
            // floor(coins)/140 and /200; with exactly 100 coins those are about 0.714 and 0.5.
            double coins = System.Math.Floor(Player.GetCoinNum());
            Assert.Equal(new[] { 1f, (float)(coins / 140), (float)(coins / 200) }, slots.Select(s => Part<Image>(s, "m_ProgressImg").fillAmount));

            coins = Player.GetCoinNum();
            // Collect pays 20, and the same slot then shows task 4, leaving tasks 2, 3 and 4.
            Part<Button>(slots[0], "m_CollectBtn").onClick.Invoke();
            Assert.Equal(coins + 20, Player.GetCoinNum());
            Assert.Equal("4", Part<Text>(slots[0], "m_TaskNameText").text);
            Assert.True(slots[0].gameObject.activeSelf);
            Assert.Equal(new[] { 2, 3, 4 }, CurTaskIds());
            Assert.Equal(0, EngineHost.ExceptionCount);
            TestGame.Run(1.5f);

            TestGame.Start(save);
            Assert.Equal(new[] { 2, 3, 4 }, CurTaskIds());
        }

        private static T Part<T>(TaskItemUI slot, string name) where T : Component
        {
            // Inactive children are searched too; First throws if no child of that type has the
            // name.
            return slot.GetComponentsInChildren<T>(true).First(c => c.gameObject.name == name);
        }

        [Fact]
        public void EveryTaskRowBuildsItsCheckerAndHandler()
        {
            TestGame.Start();

            foreach (TDMainTask row in TDMainTaskTable.dataList)
            {
                // The empty callback is enough because only construction and progress are read.
                // Every row's progress must stay between 0 and 1.
                var task = new TaskItem(row.taskID, "TDMainTaskTable", t => { });
                Assert.InRange(task.GetProgressPercent(), 0f, 1f);
            }
            // The table is expected to hold 50 rows.
            Assert.Equal(50, TDMainTaskTable.count);
        }

        [Fact]
        public void CheckersReportProgressBelowAndAtTheirTarget()
        {
            TestGame.Start();
            var checker = new CollectCoinChecker();
            // The target is passed as text; 1500 of 2000 coins gives 0.75.
            checker.Init("2000");

            SetCoins(1500);
            Assert.False(checker.IsFinished());
            Assert.Equal(0.75f, checker.GetProgressPercent(), 3);
            SetCoins(2000);
            Assert.True(checker.IsFinished());
            Assert.Equal(1f, checker.GetProgressPercent());

            var facility = new FacilityLevelChecker();
            facility.Init("3_10");
            // In a fresh game this checker reports zero progress.
            Assert.Equal(0f, facility.GetProgressPercent());
        }

        [Fact]
        public void RewardIsPaidOnceAndTheNextUnclaimedTaskFollows()
        {
            TestGame.Start();
            // Task 4 is marked claimed first, so after task 1 is claimed the list skips 4 and
            // takes 5.
            TSingleton<GameDataMgr>.S.GetMainTaskData().OnTaskRewardClaimed(4);
            TaskItem first = TSingleton<MainTaskMgr>.S.CurTaskList[0];
            double coins = Player.GetCoinNum();

            // Claiming through the manager and then again on the item must pay 20 coins only once.
            TSingleton<MainTaskMgr>.S.ClaimReward(first);
            first.ClaimReward();

            Assert.Equal(coins + 20, Player.GetCoinNum());
            Assert.Equal(new[] { 2, 3, 5 }, CurTaskIds());
        }
    }
}
