/*
 * Keeps the live controllers of both camps, spawns soldiers from loaded prefabs and pooled
 * objects, updates them every frame and recycles them back to the pool. A shared isCanSpawnSoldier
 * flag gates every spawn path. It is turned off when the enemy camp is occupied or behaviour is
 * stopped, and turned back on by level or period events or by ResumeAllSoldierBehave. Each Update
 * also checks whether our soldiers have reached the enemy soldier house once no enemy is left, and
 * deals their HP to EnemyCampMgr as damage. When the camp falls, surviving giants are recorded,
 * our soldiers cheer, everyone is recycled one by one and the battlefield is told to move.
 */
using System;
using Qarth;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

namespace SydaTia.Game
{
    public class SoldierMgr : TSingleton<SoldierMgr>, IMgr, IResetHandler
    {
        /// <summary>
        /// Live controllers per camp. InstantiateSoldier adds to these lists and RecycleSoldier
        /// removes from them, so loops that recycle while iterating run backwards.
        /// </summary>
        List<ISoldierController> m_AllOurSoldiers = new List<ISoldierController>();
        List<ISoldierController> m_AllEnemySoldiers = new List<ISoldierController>();
        public List<ISoldierController> AllOurSoldiers { get => m_AllOurSoldiers; }
        public List<ISoldierController> AllEnemySoldiers { get => m_AllEnemySoldiers; }

        #region 工厂代码
        /// <summary>
        /// Regular soldiers and road blocks are built by different factories; InstantiateSoldier
        /// chooses one with EnemyCampMgr.IsRoadBlockSoldier.
        /// </summary>
        ISoldierFactory m_SoldierFactory = new SoldierDefaultFactory();
        ISoldierFactory m_RoadBlockSoldierFactory = new RoadBlockSoldierFactory();
        #endregion
        #region 生命周期
        /// <summary>
        /// Registers one handler for three events; the key tells them apart.
        /// </summary>
        public void Init()
        {
            TSingleton<SoldierLoader>.S.Init();
            TSingleton<EventSystem>.S.Register((int)EventID.OnEnemyCampOccupied, OnHnadleEvent);
            TSingleton<EventSystem>.S.Register((int)EventID.OnLevelPassed, OnHnadleEvent);
            TSingleton<EventSystem>.S.Register((int)EventID.OnPeriodPassed, OnHnadleEvent);
        }

        void OnHnadleEvent(int key, params object[] param)
        {
            switch (key)
            {
                case (int)EventID.OnEnemyCampOccupied:
                    OnEnemyCampOccupiedMethod();
                    break;
                case (int)EventID.OnLevelPassed:
                case (int)EventID.OnPeriodPassed:
                    // Passing a level or period reopens spawning after OnEnemyCampOccupiedMethod
                    // or StopAllSoldierBehave has closed it.
                    isCanSpawnSoldier = true;
                    break;
            }
        }

        /// <summary>
        /// Called each frame from WorldMgr.Update. It updates our soldiers, then the enemies, then
        /// runs the camp-entry check, which therefore sees this frame's controller updates.
        /// </summary>
        public void Update()
        {
            for (int i = 0; i < m_AllOurSoldiers.Count; i++)
            {
                m_AllOurSoldiers[i].Update();
            }

            for (int i = 0; i < m_AllEnemySoldiers.Count; i++)
            {
                m_AllEnemySoldiers[i].Update();
            }

            JudgeIsEnterCamp();
        }

        public void OnReset()
        {
            TSingleton<SoldierLoader>.S.OnReset();
        }

        public void StopAllSoldierBehave()
        {
            // Both flags are cleared together; the local one makes every spawn method in this
            // class return early.
            TSingleton<BattleFieldMgr>.S.IsCanSpawnSoldier = false;
            isCanSpawnSoldier = false;
            // The AI is stopped later through a coroutine on GameMgr, while spawning stops right
            // away.
            GameMgr.S.StartCoroutine(StopAllSoldierNavAndAni());
        }

        public void ResumeAllSoldierBehave()
        {
            TSingleton<BattleFieldMgr>.S.IsCanSpawnSoldier = true;
            isCanSpawnSoldier = true;
            // The flags are reopened first, then the AI of every soldier in both lists is
            // restarted.
            for (int i = 0; i < AllOurSoldiers.Count; i++)
            {
                AllOurSoldiers[i].GetSoldierAI().Start();
            }

            for (int i = 0; i < AllEnemySoldiers.Count; i++)
            {
                AllEnemySoldiers[i].GetSoldierAI().Start();
            }
        }
        /// <summary>
        /// 满足CatchMe胜利，那么烟火特效施放时停掉所有的
        /// </summary>
        /// <returns></returns>
        IEnumerator StopAllSoldierNavAndAni()
        {
            // Waiting for the end of the frame lets the current frame's updates finish before
            // every AI is stopped.
            yield return new WaitForEndOfFrame();

            for (int i = 0; i < AllOurSoldiers.Count; i++)
            {
                AllOurSoldiers[i].GetSoldierAI().Stop();
            }
            for (int i = 0; i < AllEnemySoldiers.Count; i++)
            {
                AllEnemySoldiers[i].GetSoldierAI().Stop();
            }
        }

        /// <summary>
        /// 我方士兵显示头盔
        /// </summary>
        public void ShowHelmet()
        {
            for (int i = 0; i < AllOurSoldiers.Count; i++)
            {
                AllOurSoldiers[i].GetView().ShowHelmet();
            }
        }

        public void HiddenHelmet()
        {
            for (int i = 0; i < AllOurSoldiers.Count; i++)
            {
                AllOurSoldiers[i].GetView().HiddenHelmet();
            }
        }
        #endregion

        #region 对外接口
        /// <summary>
        /// Spawns one soldier at once and returns its controller. It returns null when spawning is
        /// off or the prefab is not loaded yet, and unlike the count overload it never starts a
        /// load.
        /// </summary>
        public ISoldierController StartSpawnSoldiers(SoldierType type, SoldierCampType campType, SkinSoldierType skinType = SkinSoldierType.None, bool isSpawnInGatherPos = false)
        {
            if (!isCanSpawnSoldier)
            {
                return null;
            }
            // The summon sound plays only for our giant.
            if (campType == SoldierCampType.Ours && type == SoldierType.GiantMan)
            {
                TMonoSingleton<AudioMgr>.S.PlaySound("Sound_SummonGiant");
            }
            return SpawnLoadedSoldier(type, campType, skinType, isSpawnInGatherPos);
        }

        /// <summary>
        /// Queues count delayed spawns through GameplayMgr.Mono. Each one gets the same 0.1 delay,
        /// so the spawns are not staggered by index. The spawn flag is checked now and again inside
        /// SpawnSoldier when each delayed call runs.
        /// </summary>
        public void StartSpawnSoldiers(SoldierType type, SoldierCampType campType, SkinSoldierType skinType, int count,bool isSpawnInGatherPos = false)
        {
            if (!isCanSpawnSoldier)
            {
                return;
            }

            if (campType == SoldierCampType.Ours && type == SoldierType.GiantMan)
            {
                TMonoSingleton<AudioMgr>.S.PlaySound("Sound_SummonGiant");
            }
            for (int i = 0; i < count; i++)
            {
                TMonoSingleton<GameplayMgr>.S.Mono.CallWithDelay(() =>
                {
                    SpawnSoldier(type, campType, skinType,isSpawnInGatherPos);
                }, 0.1f);
            }
        }

        public int GetOurSoldierCount()
        {
            return m_AllOurSoldiers.Count;
        }

        public int GetEnemySoldierCount()
        {
            return m_AllEnemySoldiers.Count;
        }

        /// <summary>
        /// Returns the live list itself, not a copy. Any camp other than Enemies gets our list.
        /// </summary>
        public List<ISoldierController> GetCampSoldierControllers(SoldierCampType camp)
        {
            if (camp == SoldierCampType.Enemies)
            {
                return m_AllEnemySoldiers;
            }
            else
            {
                return m_AllOurSoldiers;
            }
        }

        /// <summary>
        /// Releases the controller, drops it from its camp list if it is there, and returns its
        /// view object to the pool.
        /// </summary>
        public void RecycleSoldier(SoldierControllerBase ctrl)
        {
            ctrl.Release();
            if (ctrl.GetSoldierCampType() == SoldierCampType.Ours)
            {
                if (m_AllOurSoldiers.Contains(ctrl))
                {
                    m_AllOurSoldiers.Remove(ctrl);
                }
            }
            else
            {
                //敌方清零
                SoldierType type = ctrl.GetModel().Data.GetSoldierType();
                // Only regular enemies call OnSoldierDead; bosses and road blocks are skipped.
                if (!TSingleton<EnemyCampMgr>.S.IsBossSoldierType(type) && !TSingleton<EnemyCampMgr>.S.IsRoadBlockSoldier(type))
                    TSingleton<EnemyCampMgr>.S.OnSoldierDead();
                // EnemyCampMgr is told about every regular enemy recycle, even when the controller
                // is no longer in the list.
                if (m_AllEnemySoldiers.Contains(ctrl))
                {
                    m_AllEnemySoldiers.Remove(ctrl);
                }
            }

            TMonoSingleton<GameObjectPoolMgr>.S.Recycle(ctrl.GetView().gameObject);
        }

        /// <summary>
        /// Copies the given camp's live controllers into a new list each call, so callers can
        /// change the result without touching the camp list.
        /// </summary>
        public List<IAttackableObj> GetTargetList(SoldierCampType campType)
        {
            List<IAttackableObj> attackableObjs = new List<IAttackableObj>();
            if (campType == SoldierCampType.Ours)
            {
                for (int i = 0; i < GetOurSoldierCount(); i++)
                {
                    attackableObjs.Add(AllOurSoldiers[i]);
                }
            }
            else
            {
                for (int i = 0; i < GetEnemySoldierCount(); i++)
                {
                    attackableObjs.Add(AllEnemySoldiers[i]);
                }
            }

            return attackableObjs;
        }

        /// <summary>
        /// 判断士兵是否是遇到了敌方终点
        /// </summary>
        public void JudgeIsEnterCamp()
        {
            // Our soldiers can only enter the camp once no enemy soldier is left, and not once it
            // has fallen.
            if(AllEnemySoldiers.Count <= 0 && !TSingleton<EnemyCampMgr>.S.IsCampOccupied)
            {
                // Runs backwards because RecycleSoldier removes the entry at i.
                for (int i = AllOurSoldiers.Count - 1; i >= 0; i--)
                {
                    // A squared distance below 1.69 means the soldier is within 1.3 units of the
                    // soldier house. A soldier 1.2 units away (1.44) enters; one 1.4 units away
                    // (1.96) does not.
                    if(Vector3.SqrMagnitude(TSingleton<EnemyCampMgr>.S.SoldierHousePos-AllOurSoldiers[i].GetView().transform.position) < 1.69f)
                    {
                        SoldierControllerBase sol = (SoldierControllerBase)AllOurSoldiers[i];
                        // The arriving soldier leaves the field, and its current HP is dealt to
                        // the camp as damage.
                        RecycleSoldier(sol);
                        TSingleton<EnemyCampMgr>.S.OnAttacked(sol.GetModel().GetCurrentHP());
                        // Stops at the hit that occupies the camp, so the remaining soldiers are
                        // not recycled by this loop.
                        if (TSingleton<EnemyCampMgr>.S.IsCampOccupied)
                        {
                            break;
                        }
                    }
                }
            }
        }
        #endregion

        #region 内部方法

        /// <summary>
        /// Maps a type to an Addressables prefab name. Our giant has its own prefab. Our other
        /// soldiers and regular enemies get the one-hand or two-hand prefab at random. Bosses and
        /// road blocks use the enum name, which matches the names StartPreload loads.
        /// </summary>
        private string ConvertSoldierTypeToPrefabName(SoldierType type, SoldierCampType campType)
        {
            string prefabName;
            if (campType == SoldierCampType.Ours)
            {
                if (type == SoldierType.GiantMan)
                {
                    return Define.GIANTMAN_PREFAB;
                }
                else
                {
                    // Random.Range(1, 3) on ints returns 1 or 2, so each prefab is picked about
                    // half the time. For our non-giant soldiers the type does not affect the
                    // prefab.
                    prefabName = UnityEngine.Random.Range(1, 3) == 1 ? Define.OUR_ONE_HAND_SOLDIER : Define.OUR_TWO_HAND_SOLDIER;
                }
            }
            else
            {
                if (TSingleton<EnemyCampMgr>.S.IsBossSoldierType(type))
                {
                    prefabName = type.ToString();
                }
                else if (TSingleton<EnemyCampMgr>.S.IsRoadBlockSoldier(type))
                {
                    prefabName = type.ToString();
                }
                else
                {
                    prefabName = UnityEngine.Random.Range(1, 3) == 1 ? Define.ENEMY_ONE_HAND_SOLDIER : Define.ENEMY_TWO_HAND_SOLDIER;
                }
            }
            return prefabName;
        }

        /// <summary>
        /// Uses only prefabs that are already loaded. Returns null when the loader item is missing
        /// or its handle is not valid yet.
        /// </summary>
        private ISoldierController SpawnLoadedSoldier(SoldierType type, SoldierCampType campType, SkinSoldierType skinType, bool isSpawnInGatherPos)
        {
            if (!isCanSpawnSoldier)
            {
                return null;
            }
            string prefabName = ConvertSoldierTypeToPrefabName(type, campType);

            SoldierLoader.SoldierLoaderItem loadItem = TSingleton<SoldierLoader>.S.GetLoaderItem(prefabName);
            if (loadItem == null) return null;
            if (loadItem.m_LoadHandler.IsValid())
            {
                GameObject soldierprefab = loadItem.m_LoadHandler.Result;
                return InstantiateSoldier(prefabName, type, campType, soldierprefab, skinType, isSpawnInGatherPos);
            }
            return null;
        }

        /// <summary>
        /// Unlike SpawnLoadedSoldier, this starts a load when no loader item exists and spawns once the
        /// load completes, if spawning is still on.
        /// </summary>
        private void SpawnSoldier(SoldierType type, SoldierCampType campType, SkinSoldierType skinType, bool isSpawnInGatherPos)
        {
            if (!isCanSpawnSoldier)
            {
                return;
            }
            string prefabName = ConvertSoldierTypeToPrefabName(type, campType);

            SoldierLoader.SoldierLoaderItem loadItem = TSingleton<SoldierLoader>.S.GetLoaderItem(prefabName);
            if (loadItem != null && loadItem.m_LoadHandler.IsValid())
            {
                GameObject soldierprefab = loadItem.m_LoadHandler.Result;
                InstantiateSoldier(prefabName, type, campType, soldierprefab, skinType, isSpawnInGatherPos);
            }
            else
            {
                // The callback checks the flag again because spawning may have been turned off
                // while the load was running.
                TSingleton<SoldierLoader>.S.LoadSoldier(prefabName, (loadedPrefabName, obj) =>
                {
                    if (isCanSpawnSoldier)
                        InstantiateSoldier(prefabName, type, campType, obj, skinType, isSpawnInGatherPos);
                });
            }
        }

        /// <summary>
        /// Takes an object from the pool named after the prefab, or calls Instantiate under
        /// EntityRoot when Allocate returns null. It then wraps the view in a controller and
        /// registers it with its camp list and camp manager.
        /// </summary>
        private ISoldierController InstantiateSoldier(string prefabName, SoldierType type, SoldierCampType campType, GameObject prefab, SkinSoldierType skinType,bool isSpawnInGatherPos)
        {
            var soldierObj = TMonoSingleton<GameObjectPoolMgr>.S.Allocate(prefabName);

            if (soldierObj == null)
            {
                // Pool has not initialized, instantiate directly
                Log.e("Instantiate customer but pool is null");
                soldierObj = GameObject.Instantiate(prefab, TMonoSingleton<GameplayMgr>.S.EntityRoot);
            }
            // Pooled objects are also put under EntityRoot, so both paths end up in the same
            // place.
            soldierObj.transform.parent = TMonoSingleton<GameplayMgr>.S.EntityRoot;

            ISoldierController soldierController = null;
            // Road-block types use their own factory, whichever camp they belong to.
            if (TSingleton<EnemyCampMgr>.S.IsRoadBlockSoldier(type))
            {
                soldierController = m_RoadBlockSoldierFactory.CreateSoldier(type, campType, soldierObj.GetComponent<SoldierViewBase>(), skinType);
            }
            else
            {
                soldierController = m_SoldierFactory.CreateSoldier(type, campType, soldierObj.GetComponent<SoldierViewBase>(), skinType);
            }
            if (campType == SoldierCampType.Ours)
            {
                m_AllOurSoldiers.Add(soldierController);
                TSingleton<OurCampMgr>.S.OnSoldierSpawned(soldierController, isSpawnInGatherPos);
            }
            else
            {
                m_AllEnemySoldiers.Add(soldierController);
                TSingleton<EnemyCampMgr>.S.OnSoldierSpawned(soldierController, isSpawnInGatherPos);
            }

            return soldierController;
        }

        /// <summary>
        /// Closes spawning and stores each of our giants with its current HP and instanceID -1. It
        /// then shows fireworks at the soldier house and starts the cheer-and-recycle coroutine.
        /// </summary>
        private void OnEnemyCampOccupiedMethod()
        {
            isCanSpawnSoldier = false;
            for (int i = 0; i < AllOurSoldiers.Count; i++)
            {
                if (AllOurSoldiers[i].GetModel().Data.GetSoldierType() == SoldierType.GiantMan)
                {
                    GianManSoldierInfoList.Add(new SoldierInfoForCatchStruct(SoldierType.GiantMan,SoldierCampType.Ours, AllOurSoldiers[i].GetModel().GetCurrentHP(), -1));
                }
            }
            //士兵清零
            TSingleton<EffectMgr>.S.SpawnFireworkEffect(TSingleton<EnemyCampMgr>.S.SoldierHousePos);
            TMonoSingleton<GameplayMgr>.S.Mono.StartCoroutine(WaitCheerToRecycle());
            TSingleton<BattleFieldMgr>.S.IsCanSpawnSoldier = false;
        }
        /// <summary>
        /// Filled when the enemy camp falls and emptied by InitSpawnGiantManSoldier.
        /// </summary>
        List<SoldierInfoForCatchStruct> GianManSoldierInfoList = new List<SoldierInfoForCatchStruct>();

        /// <summary>
        /// Respawns the recorded giants at the gather position and passes each stored HP to
        /// ModifyHP. While spawning is closed, StartSpawnSoldiers returns null and no HP is
        /// applied; the list is cleared in either case.
        /// </summary>
        public void InitSpawnGiantManSoldier()
        {
            if(GianManSoldierInfoList.Count > 0)
            {
                for (int i = 0; i < GianManSoldierInfoList.Count; i++)
                {
                    var info = GianManSoldierInfoList[i];
                    var sm = StartSpawnSoldiers(info.st, info.ct, SkinSoldierType.None, true);
                    if (sm != null)
                    {
                        sm.GetModel().ModifyHP(info.hp);
                    }
                }
                GianManSoldierInfoList.Clear();
            }
        }

        /// <summary>
        /// 成功时隔100ms消失
        /// </summary>
        /// <returns></returns>
        List<ISoldierController> allNeedRecycleSoldierList = new List<ISoldierController>();
        /// <summary>
        /// Our soldiers cheer for 3 s, then everyone is recycled one at a time, one every 0.1 s.
        /// For example, 20 soldiers take 2 s to clear. Then the maps move on.
        /// </summary>
        IEnumerator WaitCheerToRecycle()
        {
            // Only our soldiers are set to Cheer; enemies keep their current state.
            for (int i = 0; i < AllOurSoldiers.Count; i++)
            {
                AllOurSoldiers[i].GetSoldierStateCtr().SetStateById(SoldierStateId.Cheer);
            }

            yield return new WaitForSeconds(3f);
            // Both camp lists are moved into this side list and cleared at once, so Update and the
            // camp-entry check stop seeing these soldiers during the slow recycle.
            allNeedRecycleSoldierList.AddRange(AllOurSoldiers);
            allNeedRecycleSoldierList.AddRange(AllEnemySoldiers);
            AllOurSoldiers.Clear();
            AllEnemySoldiers.Clear();
            var tempPos = new Vector3(10f, 10f, 10f);
            for (int i = 0; i < allNeedRecycleSoldierList.Count; i++)
            {
                allNeedRecycleSoldierList[i].GetView().transform.position = tempPos;
            }
            // Recycles from the end, waiting 0.1 s before each soldier and removing entries as it
            // goes. RecycleSoldier finds these soldiers absent from the camp lists, so it only
            // releases and pools them, but regular enemies still reach OnSoldierDead.
            for (int i = allNeedRecycleSoldierList.Count - 1; i >= 0; i--)
            {
                yield return new WaitForSeconds(0.1f);
                RecycleSoldier((SoldierControllerBase)allNeedRecycleSoldierList[i]);
                allNeedRecycleSoldierList.RemoveAt(i);
            }
            // The field is cleared: the maps move on to the next camp.
            TSingleton<EventSystem>.S.Send((int)EventID.OnBattfieldMove);
        }

        /// <summary>
        /// Recycles a whole camp from the end of its list, since each call removes an entry.
        /// </summary>
        private void RecycleAllSoldierByCamp(SoldierCampType campType)
        {
            switch (campType)
            {
                case SoldierCampType.Ours:
                    for (int i = AllOurSoldiers.Count - 1; i >= 0; i--)
                    {
                        RecycleSoldier((SoldierControllerBase)AllOurSoldiers[i]);
                    }
                    break;
                case SoldierCampType.Enemies:
                    for (int i = AllEnemySoldiers.Count - 1; i >= 0; i--)
                    {
                        RecycleSoldier((SoldierControllerBase)AllEnemySoldiers[i]);
                    }
                    break;
            }
        }
        /// <summary>
        /// Gate shared by every spawn path in this class; it starts open.
        /// </summary>
        bool isCanSpawnSoldier = true;
        #endregion
    }

    /// <summary>
    /// 捕捉来的兵的属性记录
    /// </summary>
    [Serializable]
    public class SoldierInfoForCatchStruct
    {
        /// <summary>
        /// Set only by the four-argument constructor; otherwise it keeps the default 0.
        /// </summary>
        public int instanceID;
        public SoldierType st;     
        public SoldierCampType ct;
        public double hp;

        public SoldierInfoForCatchStruct() { }

        public SoldierInfoForCatchStruct(SoldierType st, SoldierCampType ct, double hp)
        {
            this.st = st;
            this.ct = ct;
            this.hp = hp;
        }

        public SoldierInfoForCatchStruct(SoldierType st, SoldierCampType ct, double hp,int instanceID)
        {
            this.st = st;
            this.ct = ct;
            this.hp = hp;
            this.instanceID = instanceID;
        }
    }
}
