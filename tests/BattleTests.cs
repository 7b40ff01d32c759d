/*
 * Drives the battle through TestGame and checks what it produces: camp capture, the move to the
 * next period or level, debug key spawns, soldier states, target search, kill rewards and camp
 * damage. Most tests call StartBattle first. It writes a guide file so the guide tips don't hold
 * the battle, starts the game, and registers listeners that log each coin amount into m_Coins and
 * count captures in m_Occupied. xUnit builds a new class instance for each test, so those two
 * fields start empty every time. Assertions read global singletons after TestGame.Run advances
 * game time.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Qarth;
using UnityEngine;
using Xunit;

namespace SydaTia.Game.Tests
{
    public class BattleTests
    {
        /// <summary>
        /// Every amount sent with OnAddCoinNum, in arrival order. Tests either look for one reward
        /// value in it, or clear it before a step to see exactly what that step pays.
        /// </summary>
        private readonly List<double> m_Coins = new List<double>();
        /// <summary>
        /// Count of OnEnemyCampOccupied events; a single capture must raise it exactly once.
        /// </summary>
        private int m_Occupied;

        // The game with every guide finished (their tips stop the battle), run for the seconds given.
        private void StartBattle(float seconds, string folder = null, System.Action beforeScene = null)
        {
            // A fresh folder is made when none is passed; tests that seed save data first pass
            // their own folder.
            folder ??= TestGame.NewSaveFolder();
            // Ids 1 to 20 are written one per line, before TestGame.Start, so the start already
            // sees them.
            File.WriteAllLines(Path.Combine(folder, "guide.txt"), Enumerable.Range(1, 20).Select(i => i.ToString()));
            // beforeScene is handed on to TestGame.Start; one test uses it to move a point in the
            // BattleField prefab.
            TestGame.Start(folder, 2f, beforeScene);
            // The listeners are registered after Start's 2 s, so coins paid during those seconds
            // are not logged. p[0] is unboxed straight to double, so a first parameter boxed as
            // any other numeric type would throw.
            TSingleton<EventSystem>.S.Register(EventID.OnAddCoinNum, (k, p) => m_Coins.Add((double)p[0]));
            TSingleton<EventSystem>.S.Register(EventID.OnEnemyCampOccupied, (k, p) => m_Occupied++);
            TestGame.Run(seconds);
        }

        private static StageData Stage => TSingleton<GameDataMgr>.S.GetStageData();
        private static SoldierMgr Soldiers => TSingleton<SoldierMgr>.S;

        [Fact]
        public void BattleCapturesTheCampAndMovesToTheNextMap()
        {
            // The test expects 75 s of unattended play to end with exactly one capture and the map
            // moved on to period 2.
            StartBattle(75f);

            Assert.Equal(1, m_Occupied);
            Assert.Equal(2, Stage.GetCurPeriod());
            // After one scroll the entity root sits 12 units back along z, compared to 3 decimal
            // places.
            Assert.Equal(-12f, TMonoSingleton<GameplayMgr>.S.EntityRoot.position.z, 3);
            Assert.Equal(2, TSingleton<BattleFieldMgr>.S.CurBattleFieldController.Period);
            Assert.Equal(TDStageTable.GetAllIncomePerSec(1, 2), TSingleton<BattleFieldMgr>.S.GetIncomePerSec());
            // Finding both the row-101 kill reward and the period-2 income value among the coins
            // shows kills and income were both paid.
            Assert.Contains(TDStageTable.GetData(101).enemyKillReward, m_Coins);
            Assert.Contains(TDStageTable.GetAllIncomePerSec(1, 2), m_Coins);
            // Nearly every test ends by requiring a zero ExceptionCount, so state checks passing
            // alone is not enough.
            Assert.Equal(0, EngineHost.ExceptionCount);
        }

        [Fact]
        public void DebugKeysSpawnAndCapture()
        {
            // The counts are taken after one second of play, so the opening spawns are already
            // included.
            StartBattle(1f);
            int ours = Soldiers.GetOurSoldierCount(), enemies = Soldiers.GetEnemySoldierCount();

            // Pressing P and T together must add exactly one soldier on each side within 0.3 s.
            EngineHost.PressKey(KeyCode.P);
            EngineHost.PressKey(KeyCode.T);
            TestGame.Run(0.3f);
            Assert.Equal(ours + 1, Soldiers.GetOurSoldierCount());
            Assert.Equal(enemies + 1, Soldiers.GetEnemySoldierCount());

            // Alpha0 alone must mark the camp occupied within 0.1 s, with no damage dealt here.
            EngineHost.PressKey(KeyCode.Alpha0);
            TestGame.Run(0.1f);
            Assert.True(TSingleton<EnemyCampMgr>.S.IsCampOccupied);
            Assert.Equal(0, EngineHost.ExceptionCount);
        }

        [Fact]
        public void CaptureAdvancesThePeriodAndPaysTheStageReward()
        {
            StartBattle(1f);
            // double.MaxValue is larger than any camp HP, so this single hit captures the camp.
            TSingleton<EnemyCampMgr>.S.OnAttacked(double.MaxValue);
            // Spawning waits while the maps scroll to the next camp.
            bool canSpawnWhileScrolling = false;
            // 240 frames of FrameStep each, with z sampled every frame. Seeing the spawn flag true
            // even once while z lies strictly between 0 and -12 fails the test.
            for (int i = 0; i < 240; i++)
            {
                TestGame.Run(TestGame.FrameStep);
                float z = TMonoSingleton<GameplayMgr>.S.EntityRoot.position.z;
                canSpawnWhileScrolling |= z < 0 && z > -12 && TSingleton<BattleFieldMgr>.S.IsCanSpawnSoldier;
            }

            Assert.False(canSpawnWhileScrolling);
            Assert.Equal(2, Stage.GetCurPeriod());
            // The row-101 pass reward must appear among the logged coins.
            Assert.Contains(TDStageTable.GetData(101).passStageReward, m_Coins);
        }

        [Fact]
        public void LastPeriodOfALevelMovesToTheNextLevelAtPeriod1()
        {
            // A first start writes period 6 into the save. StartBattle then starts again on the
            // same folder, so the battle begins at that period.
            string folder = TestGame.NewSaveFolder();
            TestGame.Start(folder, 0.5f);
            Stage.periodId = 6;
            TSingleton<GameDataMgr>.S.Save();
            StartBattle(1f, folder);

            // Capturing in period 6 must roll over to level 2, period 1, rather than advance to
            // period 7.
            TSingleton<EnemyCampMgr>.S.OnAttacked(double.MaxValue);
            TestGame.Run(15f);

            Assert.Equal(2, Stage.GetCurLevel());
            Assert.Equal(1, Stage.GetCurPeriod());
            // A new level puts the entity root back at the origin, not a further 12 units along.
            Assert.Equal(Vector3.zero, TMonoSingleton<GameplayMgr>.S.EntityRoot.position);
            Assert.Equal(2, TSingleton<BattleFieldMgr>.S.CurBattleFieldController.Level);
            // The reward paid is row 106's, for the period just passed.
            Assert.Contains(TDStageTable.GetData(106).passStageReward, m_Coins);
            Assert.Equal(0, EngineHost.ExceptionCount);
        }

        [Fact]
        public void ResumedCampPutsTheRoadBlockLeftAtItsOwnPlace()
        {
            string folder = TestGame.NewSaveFolder();
            TestGame.Start(folder, 0.5f);
            // Level 2, period 6 is resumed with two saved road-block entries. The test checks that
            // the RoadBlock3 entry lands on the second block place.
            Stage.levelId = 2;
            Stage.periodId = 6;
            TSingleton<GameDataMgr>.S.GetGameData().AddRoadBlockInfo(new List<SoldierInfoForCatchStruct>
            {
                new SoldierInfoForCatchStruct(SoldierType.RoadBlock2EnemySoldier, SoldierCampType.Enemies, 0, 1),
                new SoldierInfoForCatchStruct(SoldierType.RoadBlock3EnemySoldier, SoldierCampType.Enemies, 500, 2),
            });
            TSingleton<GameDataMgr>.S.Save();
            // The map's second boss road block place is set apart from the first, as on a real map.
            StartBattle(1f, folder, () => ((GameObject)Resources.Load("GameObj/BattleField")).GetComponent<BattleFieldView>()
                .transform.Find("bossRoadBlock2PosFrame/bossRoadBlock2Pos").localPosition = new Vector3(2, 0, 0));

            // Single throws unless exactly one RoadBlock3 enemy exists, so restoring must neither
            // drop nor duplicate it.
            var block = Soldiers.AllEnemySoldiers.Single(s => s.GetModel().Data.GetSoldierType() == SoldierType.RoadBlock3EnemySoldier);
            // Without the distinct place set in beforeScene, both points could coincide and the
            // last check would pass whichever place was used.
            Assert.NotEqual(TSingleton<BattleFieldMgr>.S.RoadBlock1Pos, TSingleton<BattleFieldMgr>.S.RoadBlock2Pos);
            Assert.Equal(TSingleton<BattleFieldMgr>.S.RoadBlock2Pos, block.GetView().transform.position);
        }

        [Fact]
        public void SoldierAttacksWithinItsRangeAndRushesFromFurther()
        {
            StartBattle(1f);
            EngineHost.PressKey(KeyCode.P);
            TestGame.Run(0.3f);
            var enemy = (SoldierControllerBase)Soldiers.AllEnemySoldiers[0];
            var ours = (SoldierControllerBase)Soldiers.AllOurSoldiers[0];
            // The enemy's AI is stopped so it stays put; only our soldier's state decides the
            // result.
            enemy.GetSoldierAI().Stop();
            // Attack range 0.5 plus the target's body size 0.26, far from everyone else.
            var place = new Vector3(40, 0, 40);
            // The threshold works out to 0.5 + 0.26 = 0.76. At distance 1 our soldier must be
            // rushing, and at 0.7 it must be attacking.
            foreach ((float distance, System.Type state) in new[] { (1f, typeof(SoldierRushMoveState)), (0.7f, typeof(SoldierAttackState)) })
            {
                // Both positions are reset on each of 12 frames, so movement can't change the gap
                // before the state is read.
                for (int i = 0; i < 12; i++)
                {
                    enemy.GetView().transform.position = place;
                    ours.GetView().transform.position = place + new Vector3(distance, 0, 0);
                    TestGame.Run(TestGame.FrameStep);
                }
                Assert.IsType(state, ours.GetSoldierStateCtr().GetStateMachine().currentState);
            }
        }

        [Fact]
        public void TargetSearchFindsAnEnemyInRangeAndNoneOutOfRange()
        {
            StartBattle(1f);
            var enemy = (SoldierControllerBase)Soldiers.AllEnemySoldiers[0];
            var search = new DistancePriorStrategy();

            // Searching the enemy camp one unit off an enemy, with 3 as the range argument, must
            // find one of the enemy targets. The returned dis is bounded by 9, which is 3 squared.
            IAttackableObj found = search.FindTarget(enemy.GetPosition() + new Vector3(1, 0, 0), SoldierCampType.Enemies, 3f, 0.5f, out float dis);
            Assert.Contains(found, Soldiers.GetTargetList(SoldierCampType.Enemies));
            Assert.True(dis <= 9f);
            // Ten units away along z lies outside range 3, so nothing is found.
            Assert.Null(search.FindTarget(enemy.GetPosition() + new Vector3(0, 0, -10), SoldierCampType.Enemies, 3f, 0.5f, out dis));
            // Searching our own camp at the enemy's spot must find nothing.
            Assert.Null(search.FindTarget(enemy.GetPosition(), SoldierCampType.Ours, 3f, 0.5f, out dis));
        }

        [Fact]
        public void KilledEnemyPaysItsKillRewardAndOurLossPaysNothing()
        {
            StartBattle(1f);
            EngineHost.PressKey(KeyCode.P);
            TestGame.Run(0.3f);
            var enemy = (SoldierControllerBase)Soldiers.AllEnemySoldiers[0];
            var ours = (SoldierControllerBase)Soldiers.AllOurSoldiers[0];
            // Clearing the log here lets the check below demand exactly one payment.
            m_Coins.Clear();

            // Damage equal to current HP kills the soldier. Our own soldier's death must log no
            // coins.
            ours.OnAttacked(SoldierType.Soldier1, ours.GetModel().GetCurrentHP());
            Assert.Empty(m_Coins);
            enemy.OnAttacked(SoldierType.Soldier1, enemy.GetModel().GetCurrentHP());

            // Exactly one entry, the row-101 kill reward; a second payment or any other amount
            // fails.
            Assert.Equal(new[] { TDStageTable.GetData(101).enemyKillReward }, m_Coins);
            Assert.DoesNotContain(enemy, Soldiers.AllEnemySoldiers);
            Assert.DoesNotContain(ours, Soldiers.AllOurSoldiers);
        }

        [Fact]
        public void CampAttackedPastZeroIsCapturedOnce()
        {
            StartBattle(1f);
            // Half of row 101's camp HP must give progress 0.5. The two full hits that follow push
            // well past zero.
            double hp = TDStageTable.GetData(101).enemyCampHP;
            var camp = TSingleton<EnemyCampMgr>.S;

            camp.OnAttacked(hp / 2);
            Assert.False(camp.IsCampOccupied);
            Assert.Equal(0.5f, camp.GetOccupiedProgress());
            camp.OnAttacked(hp);
            // This hit falls on a camp that is already taken. It must not raise a second capture,
            // so m_Occupied stays 1 and progress stays capped at 1.
            camp.OnAttacked(hp);

            Assert.True(camp.IsCampOccupied);
            Assert.Equal(1f, camp.GetOccupiedProgress());
            Assert.Equal(1, m_Occupied);
        }
    }
}
