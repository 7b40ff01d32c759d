/*
 * Declares an effect type enum whose only value is None.
 */
namespace UnityEngine.UI
{
    public enum EffectType
    {
        None
    }
}
