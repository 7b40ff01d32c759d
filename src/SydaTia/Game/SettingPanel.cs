using Qarth;

namespace SydaTia.Game
{
    /// <summary>
    /// The settings screen that the main panel's setting button opens.
    /// </summary>
    public class SettingPanel : AbstractPanel
    {
    }
}
