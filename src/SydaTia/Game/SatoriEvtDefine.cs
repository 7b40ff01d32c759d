namespace SydaTia.Game
{
    /// <summary>
    /// Values the game reports with its analytics events.
    /// </summary>
    public static class SatoriEvtDefine
    {
        /// <summary>
        /// What a stage was unlocked with.
        /// </summary>
        public enum StageUnlockType
        {
            Coins,
        }
    }
}
