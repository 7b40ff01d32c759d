/*
 * Loads battlefield sections and the building prefabs in their slots, tracks each slot's loader
 * item so it can be recycled, and reports preload completion. LoadBattleField creates a section
 * and one loader item per building, while StartPreload picks which periods to load around the
 * current stage and counts their building callbacks in OnPreloadDone, which tells
 * AssetPreloaderMgr once the expected count is reached. Items stay in the list until
 * RecycleBuilding removes them.
 */
using System.Collections.Generic;
using UnityEngine;
using Qarth;
using System;

namespace SydaTia.Game
{
    public class BattleFieldLoader : TSingleton<BattleFieldLoader>, IAssetPreloader
    {
        private List<BattleFieldLoaderItem> m_BattleFieldLoadList = new List<BattleFieldLoaderItem>();

        //为了预加载；
        private int m_PreloadCount = 0;   //记录预加载完成的建筑数目
        private int m_TotalToLoadCount = 0;  //记录预加载需要加载的建筑总数目

        public void RecycleBuilding(int level, int period, int slotIndex)
        {
			// Removes only the first match found scanning from the end; scanning backward keeps
			// indices valid after RemoveAt.
			for (int i = m_BattleFieldLoadList.Count - 1; i >=0 ; i--)
			{
                if (m_BattleFieldLoadList[i].Level == level && m_BattleFieldLoadList[i].Period == period && m_BattleFieldLoadList[i].SlotIndex == slotIndex)
                {
                    m_BattleFieldLoadList[i].Release();
                    m_BattleFieldLoadList.RemoveAt(i);
                    break;
                }
            }
        }

        public void LoadBattleField(int level, int period,Vector3 pos, System.Action<int, int,int, GameObject> callback)
        {
            GameObject battleFieldObj = GameObject.Instantiate(Resources.Load("GameObj/BattleField") as GameObject);
            // Level 2, period 3 gives a name ending in _2_3.
            battleFieldObj.name += "_" + level.ToString() + "_" + period.ToString();
            battleFieldObj.transform.parent = TMonoSingleton<GameplayMgr>.S.EntityRoot;
            battleFieldObj.transform.localPosition = pos;
            
            BattleFieldController battleFieldController = new BattleFieldController(battleFieldObj.GetComponent<BattleFieldView>(), level, period);
            // Registered before any item starts loading, because each item's completion looks the
            // controller up by level and period through BattleFieldMgr, and a slot with no prefab
            // calls back at once.
            TSingleton<BattleFieldMgr>.S.AddBattleFieldController(battleFieldController);

            List<BattleFieldModel.BuildingData> buildingList = battleFieldController.GetBuildingDataList();
            for (int i = 0; i < buildingList.Count; i++)
            {
                int slotIndex = buildingList[i].slotIndex;
                string prefabName = buildingList[i].buildingPrefabName;
                BattleFieldLoaderItem item = new BattleFieldLoaderItem(level, period, slotIndex, prefabName, callback);
                item.StartLoad();
                m_BattleFieldLoadList.Add(item);
            }
        }

        public void StartPreload()
        {
            //先加载下一个战场模块，如果是最后一个战场模块，则预加载前两个战场模块
            {
                int periodCount = 3;
               
                int level = TSingleton<GameDataMgr>.S.GetStageData().GetCurLevel();
                int period = TSingleton<GameDataMgr>.S.GetStageData().GetCurPeriod();

                // Traced: current period 1 loads periods 1 and 2; period 3 of a longer level loads
                // 2, 3 and 4; a final period 5 loads 4 and 5.
                int firstPeriod = period;
                
                bool isFinalPeriod = TDStageTable.IsLastPeriodInThisLevel(level, period);
                bool isFirstPeriodInThisLevel = false;
                if (isFinalPeriod)
                {
                    firstPeriod = period - 1;   //当是Boss波次的时候，从前一个非boss波次开始加载
                    periodCount = 2;            //也只预加载两个战场模块
                    
                    // Shifting the root back one section places the second loaded section, the
                    // current period, at the world origin.
                    TMonoSingleton<GameplayMgr>.S.EntityRoot.position = new Vector3(0, 0, -Define.BATTLE_FIELD_SIZE);
                }
                else if (period > 1 )
                {
                    firstPeriod = period - 1;   //当不是第一个的时候，从前一个开始预加载    
                    TMonoSingleton<GameplayMgr>.S.EntityRoot.position = new Vector3(0, 0, -Define.BATTLE_FIELD_SIZE);
                }
                else
                {
                    isFirstPeriodInThisLevel = true;   //从第一个，开启时候进入战斗的时候预加载两个，第一个是动画，第二个来做无效加载
                    periodCount = 2;
                }

                // Assumes four buildings per section: 2 sections give 8 and 3 give 12. Callbacks
                // from slots with a null prefab also count, and they come at once, so the count
                // starts over and the total is set before any load starts.
                m_PreloadCount = 0;
                m_TotalToLoadCount = periodCount * 4;   //预加载需要加载的总建筑数目

                for (int i = 0; i < periodCount; i++)
                {
                    int periodIndex = firstPeriod + i;
                    // Sections are laid end to end along z, one BATTLE_FIELD_SIZE apart, in period
                    // order.
                    Vector3 initPos = new Vector3(0, 0, Define.BATTLE_FIELD_SIZE * i);
                    LoadBattleField(level, periodIndex, initPos, OnPreloadDone);
                }

                // Only for a level's first period, where the root is left where it is.
                if (isFirstPeriodInThisLevel)
					TSingleton<BattleFieldMgr>.S.CurBattleFieldController.ShowFirstRoad();
			}
		}

        private void OnPreloadDone(int levelIndex, int periodIndex,int slotIndex, GameObject obj)
        {
            // Called once per building slot, empty ones included, whichever section they belong
            // to.
            m_PreloadCount++;

			// Uses >=; the counter starts over with each preload.
			if (m_PreloadCount >= m_TotalToLoadCount)
			{
                TSingleton<AssetPreloaderMgr>.S.OnLoadDone();
            }
        }

    }
}
