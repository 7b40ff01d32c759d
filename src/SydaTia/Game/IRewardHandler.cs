/*
 * Notified when a reward has been claimed.
 */
namespace SydaTia.Game
{
    public interface IRewardHandler
    {
        void OnRewardClaimed();
    }
}
