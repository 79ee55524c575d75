namespace RoomsHost.Common.Models;

public enum BannerSenderType
{
    /// <summary>
    /// Who sent a banner.
    /// </summary>
    BannerViewModelSink,
    RoomsHostApp,
    DebugMock
}
