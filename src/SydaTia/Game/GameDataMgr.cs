using Qarth;

namespace SydaTia.Game
{
    /// <summary>
    /// Holds the saved game data. Changed data is written every SAVE_INTERVAL seconds, on pause
    /// and on Save.
    /// </summary>
    public class GameDataMgr : TSingleton<GameDataMgr>
    {
        private const float SAVE_INTERVAL = 1f;
        private GameData m_GameData;

        /// <summary>
        /// Loads the save, or makes new data when there is none.
        /// </summary>
        public void Init()
        {
            m_GameData = GameDataHandler.Load();
            TMonoSingleton<Timer>.S.Post2Really((x) => Save(), SAVE_INTERVAL, -1);
            TSingleton<EventSystem>.S.Register(EngineEventID.OnApplicationPauseChange, OnPauseChange);
        }

        /// <summary>
        /// On pause, saves on the next frame (the engine runs one more), after the other pause
        /// handlers (the offline time) have run.
        /// </summary>
        private void OnPauseChange(int key, params object[] args)
        {
            if ((bool)args[0])
            {
                TMonoSingleton<Timer>.S.Post2Really((x) => Save(), 0f);
            }
        }

        public void Save()
        {
            GameDataHandler.Save();
        }

        /// <summary>
        /// Starts the data over as for a new player and saves it.
        /// </summary>
        public void OnReset()
        {
            m_GameData.InitWithEmptyData();
            m_GameData.ResetBossAndRoadBlockInfo();
            m_GameData.OnDataLoadFinish();
            m_GameData.SetDataDirty();
            Save();
        }

        public GameData GetGameData()
        {
            return m_GameData;
        }

        public PlayerInfoData GetPlayerInfoData()
        {
            return m_GameData.playerInfoData;
        }

        public SoldierData GetSoldierData()
        {
            return m_GameData.campData;
        }

        public StageData GetStageData()
        {
            return m_GameData.stageData;
        }

        public MainTaskData GetMainTaskData()
        {
            return m_GameData.mainTaskData;
        }
    }
}
