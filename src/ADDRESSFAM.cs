/// <summary>
/// 地址族(IPv4, IPv6)
/// </summary>
public enum ADDRESSFAM
{
    /// <summary>
    /// IPv4 is 0, so an unset value means IPv4.
    /// </summary>
    IPv4,
    IPv6
}
