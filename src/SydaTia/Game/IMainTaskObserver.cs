/*
 * Notified when a main task item's state changes.
 */
namespace SydaTia.Game
{
    public interface IMainTaskObserver
    {
        void OnTaskStateChanged(TaskItem task);
    }
}
