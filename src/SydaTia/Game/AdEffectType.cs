/*
 * Whether an ad effect applies immediately or lasts over time.
 */
namespace SydaTia.Game
{
    public enum AdEffectType
    {
        Immidiatly,
        Persistently,
    }
}
