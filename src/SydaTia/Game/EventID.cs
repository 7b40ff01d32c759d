namespace SydaTia.Game
{
    /// <summary>
    /// The game's own events, sent and registered through Qarth's EventSystem.
    /// </summary>
    public enum EventID
    {
        //启动
        OnUpdateLoadProgress,
        GuideEventTrigger,

        //资源
        OnAddCoinNum,
        OnTimeRefresh,
        OnShowPopAdUI,
        OnPowerEnhance,

        //士兵
        OnSoldierUnlock,
        OnSoldierUpgradeRefresh,
        OnFoodRefresh,

        //战场
        OnBattfieldMove,
        OnPeriodPassed,
        OnLevelPassed,
        OnUpdateEnemyGatherPos,
        OnBossSpawn,
        OnRoadBlockSpwn,
        OnOccupyProgressRefresh,
        OnEnemyCampOccupied,
        OnOpenOccupyPanelCall,
        OnCloseOccupyPanelCall,
    }
}
