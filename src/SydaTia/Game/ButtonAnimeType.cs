namespace SydaTia.Game
{
    /// <summary>
    /// The idle animation a UIButton plays: None keeps it still, Scale pulses its size, Shake
    /// swings it sideways.
    /// </summary>
    public enum ButtonAnimeType
    {
        None,
        Scale,
        Shake,
    }
}
