/*
 * Lifecycle of an entity controller: Init, Update, Reset and Release.
 */
namespace SydaTia.Game
{
    public interface IEntityController 
    {
        void Init();

        void Release();

        void Update();

        void Reset();
    }
}
