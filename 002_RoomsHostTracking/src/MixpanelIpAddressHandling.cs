namespace RoomsHost.Tracking
{
    /// <summary>
    /// IP address handling
    /// </summary>
    public enum MixpanelIpAddressHandling
    {
        /// <summary>
        /// None is the zero value and the result when no other option is set.
        /// </summary>
        None,
        UseRequestIp,
        IgnoreRequestIp
    }
}
