using System;
using Qarth;

namespace SydaTia.Game
{
    /// <summary>
    /// Pays the income per second of the occupied buildings for each offline second, counting at
    /// most MAX_OFFLINE_TIME seconds. Reads the stage tables, so it works before the battlefield
    /// has started.
    /// </summary>
    public class IncomeOfflineRewardStrategy : IOfflineRewardStrategy
    {
        private const double MAX_OFFLINE_TIME = 2 * 60 * 60;

        public double GetReward(double offlineTime)
        {
            StageData stageData = TSingleton<GameDataMgr>.S.GetStageData();
            double incomePerSec = TDStageTable.GetAllIncomePerSec(stageData.GetCurLevel(), stageData.GetCurPeriod());
            return incomePerSec * Math.Min(offlineTime, MAX_OFFLINE_TIME);
        }
    }
}
