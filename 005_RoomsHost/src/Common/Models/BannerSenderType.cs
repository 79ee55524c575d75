namespace RoomsHost.Common.Models;

public enum BannerSenderType
{
    /// <summary>
    /// Who sent a banner.
    /// </summary>
    BannerViewModelSink,
    RoomsHostApp,
    DebugMock,
    // Names used by 004 (new members first, then names for existing values).
    Mock = DebugMock,
    Native = RoomsHostApp,
    Sdk = BannerViewModelSink,
}
