/*
 * The two sides a soldier belongs to; Ours is the default value.
 */
namespace SydaTia.Game
{
    public enum SoldierCampType
    {
        Ours,
        Enemies
    }
}
