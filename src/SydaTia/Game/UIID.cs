/*
 * Panel identifiers stored as a byte, numbered from LogPanel at 0 to FloatMessagePanel1 at 26.
 */
namespace SydaTia.Game
{
    /// <summary>
    /// 1. 资源加载的时候，Panel名字做为路径用 2. 从Panel实例看到 Type
    /// </summary>
    public enum UIID : byte
    {
        LogPanel,
        LogoPanel,
        TopPanel,
        MainGamePanel,
        OfflinePanel,
        UIParticalPanel,
        ShopPanel,
        SettingPanel,
        GuideWordsPanel,
        UIClipPanel,
        SkipGuidePanel,
        ToastPanel,
        ManagerPanel,
        CustomFacilityPanel,
        EntryManagerPanel,
        MapPanel,
        TaskPanel,
        UpgradeStarPanel,
        AdDynamicShowPanel,
        AdStaticShowPanel,
        OccupyOverPanel,
        UnlockSoldierPanel,
        MyGuidePanel,
        MyGuideTipsPanel,
        WorldGuideClickPanel,
        GuideMaskPanel,
        /// <summary>
        /// Being byte-based, the enum can hold at most 256 panels; an entry appended here takes the
        /// next number, 27.
        /// </summary>
        FloatMessagePanel1,
    }
}
