/*
 * Single entry point that begins preloading assets.
 */
namespace SydaTia.Game
{
    public interface IAssetPreloader
    {
        void StartPreload();
    }
}
