/*
 * Keeps the chain of loaded battlefield sections for the current level and moves play forward when
 * an enemy camp falls. Controllers enter through AddBattleFieldController, which picks the current
 * and previous one by period. It also caches spawn, gather and road-block positions for
 * EnemyCampMgr and OurCampMgr. An OnBattfieldMove event pauses soldier spawning and, one second
 * later, runs OnEnemyCampOccupied, which either reloads the first two periods of the next level or
 * loads the next section, slides the entity root back one field size and promotes the next
 * controller. Income per second is reread from the stage table whenever the current controller
 * changes, and is paid out about once per second in Update.
 */
using Qarth;
using UnityEngine;
using System;
using DG.Tweening;
using System.Collections.Generic;

namespace SydaTia.Game
{
    public class BattleFieldMgr : TSingleton<BattleFieldMgr>, IMgr
    {
        /// <summary>
        /// Holds loaded fields in load order. The head is the oldest and is what
        /// ReleaseLastBattleField removes; the tail is the newest and decides what gets loaded
        /// next.
        /// </summary>
        private Queue<BattleFieldController> m_BattleFieldControllerQueue = new Queue<BattleFieldController>();
        private BattleFieldController m_CurBattleFieldController;
        private BattleFieldController m_PreBattleFieldController;

        /// <summary>
        /// Base income from the stage table, before the ad doubling. While it is zero the payout
        /// timer in Update does not advance.
        /// </summary>
        private double m_IncomePerSec;

        private float m_AddIncomeInterval = 1;

        /// <summary>
        /// Seconds since the last payout. It is reset to zero on each payout, so any time past the
        /// interval is dropped rather than carried over.
        /// </summary>
        private float m_AddIncomeTime;

        private Vector3 _enemyGatherPos = Vector3.zero;
        private Vector3 _enemySpawnPos;
        private Vector3 _roadBlock1Pos;
        private Vector3 _roadBlock2Pos;

        public Vector3 EnemyGatherPos => _enemyGatherPos;
        public Vector3 EnemySpawnPos => _enemySpawnPos;

        public Vector3 RoadBlock1Pos => _roadBlock1Pos;

        public Vector3 RoadBlock2Pos => _roadBlock2Pos;

        /// <summary>
        /// Cleared while a captured camp is being resolved. EnemyCampMgr.Update spawns nothing
        /// while it is false.
        /// </summary>
        private bool isCanSpawnSoldier = true;
        public bool IsCanSpawnSoldier
        {
            set
            {
                isCanSpawnSoldier = value;
            }
            get { return isCanSpawnSoldier; }
        }

        public BattleFieldController CurBattleFieldController
        {
            get
            {
                return m_CurBattleFieldController;
            }
            set
            {
                m_CurBattleFieldController = value;
            }
        }
        public void Init()
        {
            RegisterEvents();
        }

        /// <summary>
        /// Pays out once the timer passes the one-second interval. At 60 frames per second, with
        /// about 0.0167 s per frame, a payout lands on roughly the 61st frame.
        /// </summary>
        public void Update()
        {
            if (m_IncomePerSec > 0)
            {
                m_AddIncomeTime += Time.deltaTime;
                if (m_AddIncomeTime > m_AddIncomeInterval)
                {
                    m_AddIncomeTime = 0;
                    AddIncome();
                }
            }
        }

        /// <summary>
        /// Uses the saved level and period, not the current controller, to ask the stage table for
        /// the period count.
        /// </summary>
        public int GetTotalPeriodCount()
        {
            int curLevel = TSingleton<GameDataMgr>.S.GetStageData().GetCurLevel();
            int curPeriod = TSingleton<GameDataMgr>.S.GetStageData().GetCurPeriod();
            return TDStageTable.GetMaxPeriodInLevel(curLevel, curPeriod);
        }
        public int GetCurPeriodIndex()
        {
            return TSingleton<GameDataMgr>.S.GetStageData().GetCurPeriod();
        }

        public BattleFieldController GetPreBattleController()
        {
            return m_PreBattleFieldController;
        }

        /// <summary>
        /// A controller whose period equals the saved current period becomes current, and one a
        /// period behind becomes previous; any other is only queued. The Contains check keeps a
        /// controller that is added again from being queued twice.
        /// </summary>
        public void AddBattleFieldController(BattleFieldController controller)
        {
            int curPeriod = TSingleton<GameDataMgr>.S.GetStageData().GetCurPeriod();

            if (controller.Period == curPeriod)
            {
                SetCurBattleFieldController(controller);
            }
            else if (controller.Period == (curPeriod - 1))
            {
                SetPreBattleFieldController(controller);
            }

            if (!m_BattleFieldControllerQueue.Contains(controller))
            {
                m_BattleFieldControllerQueue.Enqueue(controller);
            }
        }

        /// <summary>
        /// Linear search over the queue. Returns null when no loaded field has that level and
        /// period.
        /// </summary>
        public BattleFieldController GetBattleFieldController(int level, int period)
        {
            foreach (BattleFieldController controller in m_BattleFieldControllerQueue)
            {
                if (controller.Level == level && controller.Period == period)
                {
                    return controller;
                }
            }
            return null;
        }

        /// <summary>
        /// Reports the effective rate, doubled while the income ad boost is active. This matches
        /// what AddIncome pays each second.
        /// </summary>
        public double GetIncomePerSec()
        {
            return ((AdEffectParams.isInDoubleIncomeAdEnhance)?2:1) * m_IncomePerSec;
        }

        public void ShowEnemyCampAttackedEffect()
        {
            m_CurBattleFieldController.ShowAttackedEffect();
        }
        
        private void RegisterEvents()
        {
            TSingleton<EventSystem>.S.Register((int) (EventID.OnBattfieldMove), HandleEvent);
        }

        /// <summary>
        /// Stops soldier spawning at once and resolves the captured camp one second later through
        /// GameplayMgr's delayed call.
        /// </summary>
        private void HandleEvent(int key, params object[] param)
        {
            if(key==(int)EventID.OnBattfieldMove)
            {
                isCanSpawnSoldier = false;
                TMonoSingleton<GameplayMgr>.S.Mono.CallWithDelay(() =>
                {
                    OnEnemyCampOccupied();
                }, 1f);
            }
        }
        
        /// <summary>
        /// Copies the field's positions into the cached fields, hands the enemy house position to
        /// EnemyCampMgr and rereads income. The OnUpdateEnemyGatherPos event it sends makes
        /// EnemyCampMgr spawn a full wave on its next Update. SetIncome reads the saved stage, so
        /// the saved period must already point at this field.
        /// </summary>
        private void SetCurBattleFieldController(BattleFieldController controller)
        {
            m_CurBattleFieldController = controller;
            TSingleton<EnemyCampMgr>.S.SoldierHousePos = controller.GetEnemyHousePos();
            _enemyGatherPos = controller.GetEnemyGatherPos();
            _enemySpawnPos = controller.GetEnemySpawnPos();
            _roadBlock1Pos = controller.GetRoadBlock1Pos();
            _roadBlock2Pos = controller.GetRoadBlock2Pos();
            SetIncome();
            TSingleton<EventSystem>.S.Send((int) EventID.OnUpdateEnemyGatherPos, controller.IsFinalPeriod());
        }
        
        public bool CurrentBattleFieldIsFinalPeriod()
        {
            return m_CurBattleFieldController != null && m_CurBattleFieldController.IsFinalPeriod();
        }
        /// <summary>
        /// Null is accepted and only clears the reference. Otherwise OurCampMgr spawns our soldiers
        /// from this field's spawn point.
        /// </summary>
        private void SetPreBattleFieldController(BattleFieldController controller)
        {
            m_PreBattleFieldController = controller;
            if (m_PreBattleFieldController != null)
            {
                TSingleton<OurCampMgr>.S.SoldierSpawnPos = m_PreBattleFieldController.GetOurSoldierSpawnPos();
            }
        }

        /// <summary>
        /// Two cases. On a level's last period everything is torn down and the new level starts
        /// fresh; otherwise the next section is loaded ahead and the view slides one field back.
        /// </summary>
        private void OnEnemyCampOccupied()
        {
            int level = m_CurBattleFieldController.Level;
            int period = m_CurBattleFieldController.Period;
            
            // 本关最后一张图时
            if (TDStageTable.IsLastPeriodInThisLevel(level, period))
            {
                // 小关卡++
                TSingleton<GameDataMgr>.S.GetStageData().OnLevelPassed();
                TSingleton<EnemySoldierDataMgr>.S.OnLevelChanged();
                // Moves the root back to the origin, so the fields loaded below sit at their local
                // offsets from it.
                TMonoSingleton<GameplayMgr>.S.EntityRoot.position = Vector3.zero;
                // 释放所有的战场图
                while (m_BattleFieldControllerQueue.Count > 0)
                {
                    ReleaseLastBattleField();
                }
                m_CurBattleFieldController = null;
                m_PreBattleFieldController = null;
                // Loads periods 1 and 2 of the level now stored, the second one field size further
                // along z.
                int loadCount = 2;
                for(int i = 0; i < loadCount; i++)
                {
                    int newPeriod = i + 1;
                    Vector3 localPos = new Vector3(0, 0, Define.BATTLE_FIELD_SIZE * i);
                    TSingleton<BattleFieldLoader>.S.LoadBattleField(TSingleton<GameDataMgr>.S.GetStageData().GetCurLevel(), newPeriod, localPos, null);
                    m_CurBattleFieldController.ShowFirstRoad();
                }
                // In this branch spawning resumes right away, with no slide animation.
                IsCanSpawnSoldier = true;
                // 发送切换关卡事件
                TSingleton<EventSystem>.S.Send((int)EventID.OnLevelPassed);

                TSingleton<EventSystem>.S.Send((int) EventID.OnCloseOccupyPanelCall);
                return;
            }

            // Swaps the captured camp's mesh to our camp's material.
            if (m_CurBattleFieldController != null)
            {
                var enemyCamp = m_CurBattleFieldController.EnemyCamp;
                if (enemyCamp != null)
                {
                    enemyCamp.GetComponentInChildren<MeshRenderer>().sharedMaterial =
                        Resources.Load<Material>(Define.OUR_CAMP_MAT);
                }
            }
            

            // Snapshot taken before the next load, so it holds only fields already queued. The
            // slide callback below reads its first entry.
            var controllerList = m_BattleFieldControllerQueue.ToArray();
            
            // The tail of the queue is the newest field. A further section is loaded only while
            // that field is not the level's last period, and it is placed one field size past it.
            var lastBattleField = controllerList[m_BattleFieldControllerQueue.Count - 1];

            int levelIndex = lastBattleField.Level;
            int periodIndex = lastBattleField.Period;

            if (!TDStageTable.IsLastPeriodInThisLevel(levelIndex, periodIndex))
            {
                Vector3 localPos = lastBattleField.View.transform.localPosition + new Vector3(0,0,Define.BATTLE_FIELD_SIZE);
                TSingleton<BattleFieldLoader>.S.LoadBattleField(levelIndex, periodIndex + 1, localPos, null);
            }

            // 战场图向后移动
            TMonoSingleton<GameplayMgr>.S.EntityRoot.DOMoveZ(-Define.BATTLE_FIELD_SIZE,1).SetRelative(true).OnComplete(()=> 
            {
                // Runs after the one-second relative slide. The saved period advances and
                // OnPeriodPassed goes out before the controller swap, so EnemyCampMgr has
                // refreshed its stage data and SetIncome reads the new period.
                TSingleton<GameDataMgr>.S.GetStageData().OnPeriodPassed();
                TSingleton<EnemySoldierDataMgr>.S.OnLevelChanged();

                TSingleton<EventSystem>.S.Send((int) EventID.OnPeriodPassed);

                // The old current becomes previous, and the field for the next period becomes
                // current.
                SetPreBattleFieldController(m_CurBattleFieldController);
                var controller = GetBattleFieldController(m_CurBattleFieldController.Level, m_CurBattleFieldController.Period + 1);
                SetCurBattleFieldController(controller);
                IsCanSpawnSoldier = true;

                TSingleton<EnemyCampMgr>.S.SetSpawnPosEffect();
                // Example: when period 1 falls the snapshot is 1,2 and the new current is 2, so
                // nothing is released. When period 2 falls the snapshot is 1,2,3, period 4 loads
                // and the new current is 3; 3 minus 1 is 2, so the head, period 1, is released.
                var minPeriod = controllerList[0].Period;
                if (m_CurBattleFieldController.Period  - minPeriod >= 2)
                {
                    ReleaseLastBattleField();
                }
            });
            // Sent right away, not after the slide.
            TSingleton<EventSystem>.S.Send((int) EventID.OnCloseOccupyPanelCall);
        }

        /// <summary>
        /// Removes the queue head, which is the oldest loaded field, then destroys its view.
        /// </summary>
        private void ReleaseLastBattleField()
        {
            var controller = m_BattleFieldControllerQueue.Dequeue();
            controller.Release();
            controller.View.transform.parent = TMonoSingleton<GameplayMgr>.S.EntityRoot;
            UnityEngine.GameObject.Destroy(controller.View.gameObject);
        }
        
        /// <summary>
        /// Reads the table rate for the saved level and period, so it follows whatever the stage
        /// data holds at call time.
        /// </summary>
        private void SetIncome()
        {
            StageData stageData = TSingleton<GameDataMgr>.S.GetStageData();
            m_IncomePerSec = 0;
            m_IncomePerSec = TDStageTable.GetAllIncomePerSec(stageData.GetCurLevel(), stageData.GetCurPeriod());
        }

        /// <summary>
        /// Pays one second of income, doubled under the ad boost.
        /// </summary>
        private void AddIncome()
        {
            var coef = ((AdEffectParams.isInDoubleIncomeAdEnhance)?2:1);
            TSingleton<GameDataMgr>.S.GetPlayerInfoData().AddCoinNum(m_IncomePerSec * coef);
        }
    }
}
