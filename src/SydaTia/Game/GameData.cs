/*
 * Holds the saved meta-game state: player, shop, camp, stage and main-task sections, the last
 * offline time as text, boss and road-block hit-point lists, and a lifetime ad count. The
 * constructor sets GameDataHandler.s_DataDirtyRecorder as the recorder. After a load,
 * OnDataLoadFinish passes the inherited m_Recorder to each section, so a change in a section marks
 * the data dirty. InitWithEmptyData builds default sections for a new save. OnDataLoadFinish also
 * fills a missing offline time with "0".
 */
using Qarth;
using System;
using System.Collections.Generic;

namespace SydaTia.Game
{
    /// <summary>
    /// 存储局外数据
    /// </summary>
    public class GameData : IDataClass
    {
        public PlayerInfoData playerInfoData;    //用户
        public ShopData shopData;   //商店
        public SoldierData campData;     //兵营
        public StageData stageData;    //战场
        public MainTaskData mainTaskData;  //推进战斗界面
        public string m_OfflineTime;
        public List<SoldierInfoForCatchStruct> BossInfoList = new List<SoldierInfoForCatchStruct>();
        public List<SoldierInfoForCatchStruct> RoadBlockInfoList = new List<SoldierInfoForCatchStruct>();
        public int LifetimeAdCount;

        /// <summary>
        /// Unlike the other methods that change data here, this clears both lists without calling
        /// SetDataDirty.
        /// </summary>
        public void ResetBossAndRoadBlockInfo()
        {
            BossInfoList.Clear();
            RoadBlockInfoList.Clear();
        }

        public void AddBossInfo(List<SoldierInfoForCatchStruct> infoList)
        {
            // Stores the caller's list reference without copying it, so later changes the caller
            // makes to infoList also change this data.
            BossInfoList = infoList;
            SetDataDirty();
        }

        /// <summary>
        /// Linear search by instanceID. Only the first match is updated. An unknown id, or a null
        /// list, changes nothing and does not mark the data dirty.
        /// </summary>
        public void UpdateBossHp(int instanceID, double hp)
        {
            if (BossInfoList != null)
            {
                for (int index = 0; index < BossInfoList.Count; index++)
                {
                    if (BossInfoList[index].instanceID == instanceID)
                    {
                        BossInfoList[index].hp = hp;
                        SetDataDirty();
                        return;
                    }
                }
            }
        }
        public void AddRoadBlockInfo(List<SoldierInfoForCatchStruct> infoList)
        {
            RoadBlockInfoList = infoList;
            SetDataDirty();
        }
        /// <summary>
        /// Same lookup and rules as UpdateBossHp, over RoadBlockInfoList.
        /// </summary>
        public void UpdateRoadBlockHp(int instanceID, double hp)
        {
            if (RoadBlockInfoList != null)
            {
                for (int index = 0; index < RoadBlockInfoList.Count; index++)
                {
                    if (RoadBlockInfoList[index].instanceID == instanceID)
                    {
                        RoadBlockInfoList[index].hp = hp;
                        SetDataDirty();
                        return;
                    }
                }
            }
        }
        public GameData()
        {
            SetDirtyRecorder(GameDataHandler.s_DataDirtyRecorder);
        }
        public override void InitWithEmptyData()   //Gamedata初始化
        {
            playerInfoData = new PlayerInfoData();
            playerInfoData.SetDefaultValue();

            shopData = new ShopData();
            shopData.SetDefaultValue();

            campData = new SoldierData();
            campData.SetDefaultValue();

            mainTaskData = new MainTaskData();
            mainTaskData.SetDefaultValue();

            stageData = new StageData();
            stageData.SetDefaultValue();

            // "0" is the marker that GetTotalOfflineTime treats as no recorded offline time.
            m_OfflineTime = "0";
            LifetimeAdCount = 0;
        }

        public override void OnDataLoadFinish() //Gamedata下挂载的各个JSON中保存类型的数据及更新
        {
            playerInfoData.SetDirtyRecorder(m_Recorder);

            shopData.SetDirtyRecorder(m_Recorder);
            campData.SetDirtyRecorder(m_Recorder);

            mainTaskData.SetDirtyRecorder(m_Recorder);
            stageData.SetDirtyRecorder(m_Recorder);
            if (m_OfflineTime == null)
            {
                m_OfflineTime = "0";
            }
        }

        //存储离线时间
        public void SetLastOfflineTime()
        {
            // Written with the current culture's date format, and GetTotalOfflineTime parses it
            // with Convert.ToDateTime under the current culture, so both must run under the same
            // culture.
            m_OfflineTime = DateTime.Now.ToString();
            SetDataDirty();
        }
        public double GetTotalOfflineTime()
        {
            var offlineTime = 0.0;
            // Example: saved at 10:00:00 and now 10:30:00 gives 1800 seconds; the "0" marker gives
            // 0. If the clock has moved back since saving, the result is negative.
            if (!m_OfflineTime.Equals("0"))
            {
                DateTime dateTime = Convert.ToDateTime(m_OfflineTime);
                offlineTime = (DateTime.Now - dateTime).TotalSeconds;
            }
            return offlineTime;
        }

        public int AddLifetimeAdCount()
        {
            // Returns the count after the increment, so the first call on a new save returns 1.
            LifetimeAdCount++;
            SetDataDirty();
            return LifetimeAdCount;
        }
    }//Gamedata类结束

    /// <summary>
    /// Shop section with no fields of its own; SetDefaultValue only marks it dirty, and Init does
    /// nothing.
    /// </summary>
    public class ShopData : DataDirtyHandler
    {
        public void SetDefaultValue()
        {
            SetDataDirty();
        }        

        public void Init()
        {
           
        }      
    }
}
