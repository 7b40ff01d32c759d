/*
 * Describes a granted reward as a type string and an integer amount.
 */
namespace Dsp.Common
{
    public interface IRewardItemClient
    {
        string GetRewardType();

        int GetAmount();
    }
}
