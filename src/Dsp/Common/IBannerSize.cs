/*
 * Reports a banner's two integer dimensions through GetWitch and GetHeight.
 */
namespace Dsp.Common
{
    public interface IBannerSize
    {
        int GetWitch();

        int GetHeight();
    }
}
