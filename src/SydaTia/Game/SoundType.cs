namespace SydaTia.Game
{
    /// <summary>
    /// The game's sound names: a member's name is the audio asset AudioMgr.PlaySound plays.
    /// None is a button that plays nothing.
    /// </summary>
    public enum SoundType
    {
        None,
        Sound_ClickSummon,
        Sound_GetMoney,
        Sound_NoFood,
        Sound_PowerUp,
        Sound_UnlockNewSoldier,
        Sound_UpgradeSolider,
        Sound_UseSoldier,
    }
}
