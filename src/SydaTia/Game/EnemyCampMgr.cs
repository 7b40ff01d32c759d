/*
 * Runs the enemy side of the current battlefield section: camp health, enemy spawning and what
 * happens when the camp falls. RefreshParams loads caps, spawn timing, camp HP and rewards from
 * the stage table at Init and again on each period or level passed. When BattleFieldMgr sends
 * OnUpdateEnemyGatherPos, the next Update spawns a full wave with bosses and road blocks. After
 * that, reinforcements come on a timer while the count is under the cap, and only while
 * BattleFieldMgr allows spawning. OnSoldierSpawned places each new enemy, and OnAttacked drains
 * camp HP until the camp counts as occupied and the occupy panel opens after a delay.
 */
using UnityEngine;
using Qarth;
using System;
using System.Collections.Generic;
using DG.Tweening;

namespace SydaTia.Game
{
    public class EnemyCampMgr : TSingleton<EnemyCampMgr>, IMgr
    {
        /// <summary>
        /// Starts at 1, so GetOccupiedProgress has a non-zero divisor before RefreshParams sets the
        /// table value.
        /// </summary>
        private double m_EnemyCampTotalHP = 1;
        private double m_EnemyCampCurHP;

        /// <summary>
        /// Enemy house position. BattleFieldMgr overwrites it with each new field's value.
        /// </summary>
        private Vector3 m_SoldierSpawnPos = new Vector3(4, 0, 15);

        private bool m_IsCampOccupied = false;

        /// <summary>
        /// Seconds between timed batches, taken from the stage table.
        /// </summary>
        private float m_SpawnSoldierInterval = 5f;
        private float m_SpawnSoldierTime;
        /// <summary>
        /// Soldiers per timed batch.
        /// </summary>
        private int m_SpawnSoliderCount = 1;

        /// <summary>
        /// Regular soldiers alive. A full wave sets it straight to the cap, and OnSoldierDead
        /// lowers it.
        /// </summary>
        private int m_CurSoldierCount = 0;
        private int m_SoldierMaxCount = 10;

        /// <summary>
        /// Coins paid when the next period or level passed event arrives.
        /// </summary>
        private double m_OccupyReward;
        private double m_OfflineRevenueEffect;
        
        private TDStage m_StageData;

        private SoldierType m_UnlockSoldierType;

        private List<SoldierType> m_EnemySoldierTypeList = new List<SoldierType>();

        private GameObject m_SpawnPosEffect;

        /// <summary>
        /// True until the first full wave spawns. OnUpdateEnemyGatherPos sets it again.
        /// </summary>
        private bool isSpawnMaxEnemySoldier = true;
        

        public Vector3 SoldierHousePos { get => m_SoldierSpawnPos; set => m_SoldierSpawnPos = value; }
        
        public bool IsCampOccupied => m_IsCampOccupied;

        public void Init()
        {
            RefreshParams();
            RegistEvents();
            SetSpawnPosEffect();
        }

        /// <summary>
        /// Road-block soldiers placed so far on this field. A count of 1 picks the first block
        /// position, and anything higher picks the second. It is reset when the camp is occupied.
        /// </summary>
        private int roadBlockSoldierCount;
        
        public void Update()
        {
            // T and Y each spawn one enemy, a Soldier1 or an EnemyBoss5, on every press, ahead of
            // the spawn gate.
            if (Input.GetKeyDown(KeyCode.T))
            {
                TSingleton<SoldierMgr>.S.StartSpawnSoldiers(SoldierType.Soldier1, SoldierCampType.Enemies,
                    SkinSoldierType.EnmeyNormal, 1, true);
            }
            if (Input.GetKeyDown(KeyCode.Y))
            {
                TSingleton<SoldierMgr>.S.StartSpawnSoldiers(SoldierType.EnemyBoss5, SoldierCampType.Enemies,
                    SkinSoldierType.EnmeyNormal, 1, true);
            }
          
            if (!TSingleton<BattleFieldMgr>.S.IsCanSpawnSoldier)
            {
                return;
            }
            // The full wave also resets the reinforcement timer, so the first reinforcement waits
            // a whole interval.
            if (isSpawnMaxEnemySoldier)
            {
                m_SpawnSoldierTime = 0;
                SpawnMaxSoldier();
            }
            else
            {
                // The cap is checked before a batch, not per soldier. With a cap of 10, a count of
                // 9 and a batch of 3, all three are requested.
                if (m_CurSoldierCount < m_SoldierMaxCount)
                {
                    m_SpawnSoldierTime += Time.deltaTime;
                    if (m_SpawnSoldierTime > m_SpawnSoldierInterval)
                    {
                        m_SpawnSoldierTime = 0;

                        for (int i = 0; i < m_SpawnSoliderCount; i++)
                        {
                            SoldierType generateSoldierType = GetGenerateSoldierType();
                            TSingleton<SoldierMgr>.S.StartSpawnSoldiers(generateSoldierType, SoldierCampType.Enemies, 
                                SkinSoldierType.EnmeyNormal, 1, false);
                        }
                    }
                }
            }
            
           
        }

        /// <summary>
        /// Every spawn is put on the Enemy layer. Soldiers spawned at the gather point go to
        /// road-block or gather positions; the others go to the spawn point and are counted.
        /// </summary>
        public void OnSoldierSpawned(ISoldierController soldier,bool isSpawnInGatherPos)
        {
            soldier.GetView().gameObject.layer = LayerMask.NameToLayer("Enemy");
            
            if (isSpawnInGatherPos)
            {
                if(IsRoadBlockSoldier(soldier.GetModel().Data.GetSoldierType()))
                {

                    // The first road block takes RoadBlock1Pos and every later one takes
                    // RoadBlock2Pos. Road blocks return here, so this method neither turns them
                    // south nor starts their AI.
                    roadBlockSoldierCount++;
                    if(roadBlockSoldierCount==1)
                    {
                        soldier.GetView().transform.position = TSingleton<BattleFieldMgr>.S.RoadBlock1Pos;
                        return;
                    }
                    else
                    {
                        soldier.GetView().transform.position = TSingleton<BattleFieldMgr>.S.RoadBlock2Pos;
                        return;
                    }
                    
                }
                else
                {
                    if (IsBossSoldierType(soldier.GetModel().Data.GetSoldierType()))
                    {

                        // Bosses stand further back. Both kinds get x jitter of -0.5 to 0.5, but
                        // bosses get a z offset of 1 to 2.5 from the gather point, against -0.5 to
                        // 1 for regular soldiers.
                        soldier.GetView().transform.position = TSingleton<BattleFieldMgr>.S.EnemyGatherPos + new Vector3(UnityEngine.Random.Range(-0.5f, 0.5f), 0, UnityEngine.Random.Range(-0.5f, 1f) +1.5f);
                    }
                    else
                    {

                        soldier.GetView().transform.position = TSingleton<BattleFieldMgr>.S.EnemyGatherPos + new Vector3(UnityEngine.Random.Range(-0.5f, 0.5f), 0, UnityEngine.Random.Range(-0.5f, 1f) );
                    }

                }
                // Gather-point soldiers get their AI state set up before the AI starts below.
                EnemyAtkSoldierAI atkSoldierAI = (EnemyAtkSoldierAI)soldier.GetSoldierAI();
                if (atkSoldierAI != null)
                {
                    atkSoldierAI.SetSoldierStateValue();
                }
            }
            else
            {
                // Only soldiers placed at the spawn point raise the count.
                m_CurSoldierCount += 1;
                soldier.GetView().transform.position = TSingleton<BattleFieldMgr>.S.EnemySpawnPos + new Vector3(UnityEngine.Random.Range(-0.5f, 0.5f), 0, UnityEngine.Random.Range(-0.5f, 1f));
                TSingleton<EffectMgr>.S.SpawnSoldierEffectByCampType(SoldierCampType.Enemies, soldier.GetView().transform.position + new Vector3(0, 0.2f, 0f));
            }

            soldier.GetView().SetSoldierLookAtSouth();
            soldier.GetSoldierAI().Start();
        }

        /// <summary>
        /// Clamped at zero. Bosses and road blocks are never counted and do not report deaths.
        /// </summary>
        public void OnSoldierDead()
        {
            m_CurSoldierCount -= 1;
            if (m_CurSoldierCount < 0)
                m_CurSoldierCount = 0;
        }

        /// <summary>
        /// Ignored once occupied. Each hit shows effects, lowers HP clamped at zero and sends a
        /// progress refresh. Occupation fires once, because m_IsCampOccupied blocks further hits
        /// until RefreshParams clears it. Example: total 100, current 30 and a hit of 50 give 0 HP,
        /// progress 1 and occupation.
        /// </summary>
        public void OnAttacked(double atkValue)
        {
            if (m_IsCampOccupied)
                return;

            TSingleton<BattleFieldMgr>.S.ShowEnemyCampAttackedEffect();
            
            // On a final-period field the effect sits 3 units further along z from the house.
            if (TSingleton<BattleFieldMgr>.S.CurrentBattleFieldIsFinalPeriod())
            {
                TSingleton<EffectMgr>.S.SpawnSoldierEnterEnmeyDomainEffect(
                    new Vector3(SoldierHousePos.x, 0.2f, SoldierHousePos.z + 3f));
            }
            else
            {
                TSingleton<EffectMgr>.S.SpawnSoldierEnterEnmeyDomainEffect(
                    new Vector3(SoldierHousePos.x, 0.2f, SoldierHousePos.z));
            }
            TMonoSingleton<AudioMgr>.S.PlaySound(Define.OUR_SOLDIER_ENTER_BUILDING_SOUND);
            
            m_EnemyCampCurHP -= atkValue;
            if (m_EnemyCampCurHP < 0)
                m_EnemyCampCurHP = 0;

            TSingleton<EventSystem>.S.Send((int) EventID.OnOccupyProgressRefresh, m_StageData);

            if (m_EnemyCampCurHP <= 0)
            {
                m_IsCampOccupied = true;
                
                // 据点被占领
                TSingleton<EventSystem>.S.Send((int) EventID.OnEnemyCampOccupied);
                // 打开建筑解锁界面
                TMonoSingleton<Timer>.S.Post2Scale(x =>
                {
                    // Runs after a delay of 2. It opens the occupy panel with this stage's data
                    // and unlocks the stage's soldier type unless that type is None.
                    TSingleton<EventSystem>.S.Send((int) EventID.OnOpenOccupyPanelCall, m_StageData);
                    if (m_UnlockSoldierType != SoldierType.None)
                    {
                        TSingleton<GameDataMgr>.S.GetSoldierData().OnSoldierUnlocked(m_UnlockSoldierType);
                    }
                }, 2);

                // This way the next field's first road block again takes the first position.
                roadBlockSoldierCount = 0;// 清零
                Log.i("Enemy camp is occupied..........");
            }
        }

        /// <summary>
        /// The first call creates the effect at the house position and keeps it once EffectMgr
        /// hands it back; later calls only move it. BattleFieldMgr calls it after switching fields.
        /// </summary>
        public void SetSpawnPosEffect()
        {
            if (m_SpawnPosEffect == null)
            {
                TSingleton<EffectMgr>.S.SpawnSpawnPosEffect(TSingleton<EnemyCampMgr>.S.SoldierHousePos, (GameObject go) =>
                {
                    m_SpawnPosEffect = go;
                });
            }
            else
            {
                m_SpawnPosEffect.transform.position = TSingleton<EnemyCampMgr>.S.SoldierHousePos;
            }
        }

        /// <summary>
        /// Share of camp HP removed. A total of 200 and a current value of 50 give 0.75.
        /// </summary>
        public float GetOccupiedProgress()
        {
            return (float) ((m_EnemyCampTotalHP - m_EnemyCampCurHP) / m_EnemyCampTotalHP);
        }

        public TDStage GetMyStageNow
        {
            get
            {
                return m_StageData;
            }
        }

        private void RegistEvents()
        {
            TSingleton<EventSystem>.S.Register((int) (EventID.OnPeriodPassed), HandleEvent);
            TSingleton<EventSystem>.S.Register((int) (EventID.OnLevelPassed), HandleEvent);

              TSingleton<EventSystem>.S.Register((int) (EventID.OnUpdateEnemyGatherPos), HandleEvent);
        }

        /// <summary>
        /// On period or level passed, the reward is paid before RefreshParams, so it is the reward
        /// of the stage just cleared. The saved boss and road-block info is reset before the next
        /// full wave, which reads those saved lists first.
        /// </summary>
        private void HandleEvent(int key, params object[] param)
        {
            if (key == (int)EventID.OnPeriodPassed || key == (int)EventID.OnLevelPassed)
            {
                TSingleton<GameDataMgr>.S.GetPlayerInfoData().AddCoinNum(m_OccupyReward);
                
                RefreshParams();
                TSingleton<GameDataMgr>.S.GetGameData().ResetBossAndRoadBlockInfo();
            
                TSingleton<EventSystem>.S.Send((int) EventID.OnOccupyProgressRefresh);
            }
            
            else if (key == (int)EventID.OnUpdateEnemyGatherPos)
            {
                // In the period-passed path BattleFieldMgr sends this after OnPeriodPassed, so the
                // wave uses refreshed stage data.
                isSpawnMaxEnemySoldier = true;
            }
           
        }

        /// <summary>
        /// Clears its flag first so the wave spawns once. The count is set to the cap directly, and
        /// bosses and road blocks come before the regular soldiers.
        /// </summary>
        private void SpawnMaxSoldier()
        {
            isSpawnMaxEnemySoldier = false;
           
            m_CurSoldierCount = m_SoldierMaxCount;
           
            SpawnBoss();
            SpawnRoadBlockSoldier();
            for (int i = 0; i < m_SoldierMaxCount; i++)
            {
                SoldierType generateSoldierType = GetGenerateSoldierType();
                TSingleton<SoldierMgr>.S.StartSpawnSoldiers(generateSoldierType, SoldierCampType.Enemies,
                    SkinSoldierType.EnmeyNormal, 1, true);
            }
        }

        private void SpawnBoss()
        {
            List<BossInfo> bossInfoList = null;
            
            // Saved bosses take priority over the table. Each saved entry becomes one boss, with
            // its saved HP and type name.
            List<SoldierInfoForCatchStruct> savedBossInfoList = TSingleton<GameDataMgr>.S.GetGameData().BossInfoList;
            if(savedBossInfoList!=null&&savedBossInfoList.Count>0)
            {
                bossInfoList = new List<BossInfo>();
                for (int i = 0; i < savedBossInfoList.Count; i++)
                {

                    bossInfoList.Add(new BossInfo(savedBossInfoList[i].st.ToString(), 1, savedBossInfoList[i].hp));
                   
                }
                Debug.Log("使用保存的boss数据");
            }
            else
            {
                bossInfoList = m_StageData.bossInfoList;

                Debug.Log("使用读表的boss数据");
            }
            
            // Each boss with HP above zero is spawned, set to that HP and recorded with its
            // current HP and view instance ID. A boss at zero HP is recorded as an EnemyBoss1
            // entry with zero HP and the loop index, so a later wave that reads the saved list
            // spawns nothing for it. Enum.Parse throws on a name that is not a SoldierType.
            if (bossInfoList != null && bossInfoList.Count > 0)
            {
                List<SoldierInfoForCatchStruct> bossInfoToSave = new List<SoldierInfoForCatchStruct>();
                for (int i = 0; i < bossInfoList.Count; i++)
                {
                    if (bossInfoList[i] != null)
                    {
                        SoldierType type = (SoldierType)Enum.Parse(typeof(SoldierType), bossInfoList[i].BossName);

                        int bossCount = bossInfoList[i].BossCount;
                        for (int j = 0; j < bossCount; j++)
                        {
                            if (bossInfoList[i].BossHP > 0)
                            {
                                ISoldierController bossSoldierController = TSingleton<SoldierMgr>.S.StartSpawnSoldiers(type, SoldierCampType.Enemies, SkinSoldierType.None, true);
                                if (bossSoldierController != null)
                                {
                                    ((SoldierControllerBase)bossSoldierController).ModifyHp(bossInfoList[i].BossHP);
                                    bossInfoToSave.Add(new SoldierInfoForCatchStruct(type, SoldierCampType.Enemies, bossSoldierController.GetModel().GetCurrentHP(), bossSoldierController.GetView().GetInstanceID()));
                                }
                            }
                            else
                            {
                                bossInfoToSave.Add(new SoldierInfoForCatchStruct(SoldierType.EnemyBoss1, SoldierCampType.Enemies, 0, i));
                            }
                        }
                    }

                }
                TSingleton<GameDataMgr>.S.GetGameData().AddBossInfo(bossInfoToSave);

                // OnBossSpawn goes out after a 0.5 delay, and only when there was boss info.
                TMonoSingleton<Timer>.S.Post2Scale(x =>
                {
                    TSingleton<EventSystem>.S.Send((int)EventID.OnBossSpawn);
                }, 0.5f);
            }
        }

        private void SpawnRoadBlockSoldier()
        {
            List<BarrierInfo> barrierInfoList = null;
            // Follows the same saved-first rule as SpawnBoss. Each road block entry stands for one
            // soldier.
            List<SoldierInfoForCatchStruct> savedBarrierInfoList = TSingleton<GameDataMgr>.S.GetGameData().RoadBlockInfoList;
            if (savedBarrierInfoList!=null&& savedBarrierInfoList.Count>0)
            {
                barrierInfoList = new List<BarrierInfo>();
                for (int i = 0; i < savedBarrierInfoList.Count; i++)
                {
                    barrierInfoList.Add(new BarrierInfo(savedBarrierInfoList[i].st.ToString(), savedBarrierInfoList[i].hp));
                    
                }
                    Debug.Log("使用保存的路障数据");
            }
            else
            {
                barrierInfoList = m_StageData.barrierInfoList;
                Debug.Log("使用读表的路障数据");
            }
            if (barrierInfoList != null && barrierInfoList.Count > 0)
            {
                List<SoldierInfoForCatchStruct> barrierInfoToSave = new List<SoldierInfoForCatchStruct>();

                for (int i =0; i < barrierInfoList.Count;i++)
                {
                    if (barrierInfoList[i] != null)
                    {
                        // Live blocks are spawned with their HP and recorded the same way as
                        // bosses.
                        if (barrierInfoList[i].BarrierHP > 0)
                        {

                            SoldierType type = StringHelper.ParseStringToEnum<SoldierType>(barrierInfoList[i].BarrierName);

                            ISoldierController roadBlockSoldierController = TSingleton<SoldierMgr>.S.StartSpawnSoldiers(type, SoldierCampType.Enemies, SkinSoldierType.None, true);
                            if (roadBlockSoldierController != null)
                            {
                                ((SoldierControllerBase)roadBlockSoldierController).ModifyHp(barrierInfoList[i].BarrierHP);
                                barrierInfoToSave.Add(new SoldierInfoForCatchStruct(type, SoldierCampType.Enemies, roadBlockSoldierController.GetModel().GetCurrentHP(), roadBlockSoldierController.GetView().GetInstanceID()));
                            }
                            
                        }
                        else
                        {
                            // A fallen block keeps its place, so the next one stands at its own.
                            roadBlockSoldierCount++;
                            barrierInfoToSave.Add(new SoldierInfoForCatchStruct(SoldierType.RoadBlock1EnemySoldier, SoldierCampType.Enemies, 0, i));
                        }
                    }
                }
                // The event is posted with a 0.5 delay before the save list is stored. Both happen
                // only when there was road block info.
                TMonoSingleton<Timer>.S.Post2Scale(x =>
                {
                    TSingleton<EventSystem>.S.Send((int)EventID.OnRoadBlockSpwn);
                }, 0.5f);

                TSingleton<GameDataMgr>.S.GetGameData().AddRoadBlockInfo(barrierInfoToSave);
            }
        }

        /// <summary>
        /// Matches the six boss types. OnSoldierSpawned uses it to place bosses further back.
        /// </summary>
        public bool IsBossSoldierType(SoldierType st)
        {
            if (st == SoldierType.EnemyBoss1
                || st == SoldierType.EnemyBoss2
                || st == SoldierType.EnemyBoss3
                || st == SoldierType.EnemyBoss4
                || st == SoldierType.EnemyBoss5
                || st == SoldierType.EnemyBoss6)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Matches the three road block types. These take the fixed road-block positions in
        /// OnSoldierSpawned.
        /// </summary>
        public bool IsRoadBlockSoldier(SoldierType st)
        {
            if (st == SoldierType.RoadBlock1EnemySoldier || st == SoldierType.RoadBlock2EnemySoldier || st == SoldierType.RoadBlock3EnemySoldier)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Reloads everything for the saved stage. The id is level times 100 plus period, so level
        /// 3 period 2 reads row 302. Afterward the camp is unoccupied and at full HP.
        /// </summary>
        private void RefreshParams()
        {
            int level = TSingleton<GameDataMgr>.S.GetStageData().GetCurLevel();
            int period = TSingleton<GameDataMgr>.S.GetStageData().GetCurPeriod();
            int stageId = level * 100 + period;
            m_StageData = TDStageTable.GetData(stageId);
            m_EnemySoldierTypeList = TDStageTable.GetEnemyTypeList(level, period);

            m_IsCampOccupied = false;
            m_EnemyCampTotalHP = m_StageData.enemyCampHP;
            m_EnemyCampCurHP = m_EnemyCampTotalHP;

            m_SoldierMaxCount = m_StageData.enemyMax;
           
            m_SpawnSoldierInterval = m_StageData.enemyGenerateInterval;
            m_SpawnSoliderCount = m_StageData.enemyGenerateAmount;

            m_OccupyReward = m_StageData.passStageReward;
            m_OfflineRevenueEffect = m_StageData.offlineRevenueEffect;

           
            m_UnlockSoldierType = (SoldierType)m_StageData.unlockSoldier;
        }

        /// <summary>
        /// Picks uniformly from the stage's enemy types. The int overload of Random.Range excludes
        /// its upper bound, so the index stays within the list.
        /// </summary>
        SoldierType GetGenerateSoldierType()
        {
            int index = UnityEngine.Random.Range(0,m_EnemySoldierTypeList.Count);
            return m_EnemySoldierTypeList[index];
        }
    }
}
