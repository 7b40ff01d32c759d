/*
 * Exposes an ad error as an integer code plus a message string.
 */
namespace Dsp.Common
{
    public interface IExchangeAdErrorClient
    {
        int GetCode();

        string GetMessage();
    }
}
