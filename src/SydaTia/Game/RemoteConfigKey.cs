/*
 * Remote config keys with fixed integer ids; special_event is 20.
 */
namespace SydaTia.Game
{
    public enum RemoteConfigKey
    {
        special_event = 20,             //特殊活动限时免广告
    }
}
