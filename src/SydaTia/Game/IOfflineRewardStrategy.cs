/*
 * Computes a reward amount from the time spent offline.
 */
namespace SydaTia.Game
{
    public interface IOfflineRewardStrategy 
    {
        double GetReward(double offlineTime);
    }
}
