/*
 * Receives a reset notification through OnReset.
 */
namespace SydaTia.Game
{
    public interface IResetHandler
    {
        void OnReset();
    }
}
