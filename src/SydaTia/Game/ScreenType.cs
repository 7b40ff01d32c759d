/*
 * Screen kinds, with None as the default zero value.
 */
namespace SydaTia.Game
{
    public enum ScreenType
    {
        None,
        Normal,
        IPhoneX,
    }
}
