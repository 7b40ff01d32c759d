/*
 * Entity view that needs only an Init step.
 */
namespace SydaTia.Game
{
    public interface IEntityView
    {
        void Init();
    }
}
