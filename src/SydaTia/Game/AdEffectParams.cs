/*
 * Global ad-boost flags set by the ad handlers; the HP flag also yields a multiplier.
 */
namespace SydaTia.Game
{
    public class AdEffectParams
    {
        public static bool isInHPAdEnhance = false;
        public static bool isInSummonCountAdEnhance = false;
        public static bool isInSpawnSpeedAdEnhance = false;
        public static bool isInDoubleIncomeAdEnhance = false;
        public static bool isInOfflineDoubleIncomeAdEnhance = false;

        /// <summary>
        /// Example: with the HP flag set, 100 times this ratio gives 120; otherwise it stays 100.
        /// </summary>
        public static float GetADHPRatio()
        {
            if (isInHPAdEnhance)
            {
                return 1.2f;
            }
            return 1;
        }
    }
}
