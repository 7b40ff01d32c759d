/*
 * Tracks a goal's completion, progress percentage, and target and current values as strings.
 */
namespace SydaTia.Game
{
    public interface IConditionChecker
    {
        bool IsFinished();
        float GetProgressPercent();
        string GetTargetValue();
        string GetCurrentValue();
    }
}
