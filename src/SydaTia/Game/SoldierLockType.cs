/*
 * Soldier availability: locked, unlocked, or currently in use.
 */
namespace SydaTia.Game
{
    public enum SoldierLockType
    {
        Lock,
        Unlock,
        Using
    }
}
