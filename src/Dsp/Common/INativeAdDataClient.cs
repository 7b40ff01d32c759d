/*
 * Read-only fields of a loaded native ad: texts, icon and image URLs, rating, advertiser.
 */
namespace Dsp.Common
{
    public interface INativeAdDataClient
    {
        string GetTitle();

        string GetDesc();

        string GetCallToAction();

        string GetIconUrl();

        string GetImageUrl();

        double GetRating();

        string GetAdvertiser();
	}
}
