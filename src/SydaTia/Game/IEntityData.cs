/*
 * Entity data that needs only an Init step.
 */
namespace SydaTia.Game
{
    public interface IEntityData
    {
        void Init();
    }
}
