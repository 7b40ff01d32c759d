/*
 * Applies an ad effect from untyped args, reporting its AdType and remaining time.
 */
namespace SydaTia.Game
{
    public interface IAdEffectHandler
    {
        void Handle(object[] args);
        AdType GetAdType();
        float GetLeftTime();
    }
}
