namespace RoomsHost.Common.Data;

/// <summary>
/// Timing of the video renderer's placeholder switch, in milliseconds.
/// </summary>
public static class D2DRenderConfig
{
    /// <summary>
    /// How long a view waits for its first video frame before it shows the placeholder.
    /// </summary>
    public static int GetFirstVideoFrameArrivedTimeout()
    {
        return 3000;
    }

    /// <summary>
    /// The shortest time between two switches from placeholder to video.
    /// </summary>
    public static int GetHasVideoChangedMinimumInterval()
    {
        return 500;
    }
}
