/*
 * Manager contract with Init and Update calls.
 */
namespace SydaTia.Game
{
    public interface IMgr 
    {
        void Init();
        void Update();
    }
}
