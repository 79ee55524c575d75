namespace DranoNex;

/// <summary>
/// Receives thumbnail viewport, size, position and visibility changes.
/// </summary>
public interface IThumbnailViewModelSink
{
    /// <summary>
    /// Get thumbnail view port when sink update the viewport used.
    /// </summary>
    void onThumbnailViewPortUpdated(IViewPortViewModel viewport);

    /// <summary>
    /// Size changes arrive here and can also be read back with getSize.
    /// </summary>
    void onSizeUpdated(EIconSize size);

    void onPositionUpdated(EIconPosition position);

    void onIsVisibleUpdated(bool isVisible);
}

/// <summary>
/// Small self-view thumbnail placed over the active cell.
/// </summary>
public interface IThumbnailViewModelNative
{
    ///After addIThumbnailViewModelSink, you have to call init
    ///You call init after addSink any othter api.
    void init();

    ///You call clean before removeSink or destory all
    void clean();

    /// <summary>
    /// Add IThumbnailViewModelSink when sink and get viewport then viewport call setViewModel.
    /// Okay the thumbnail created and ready to display.
    /// Provide to single window platform, like mac.
    /// </summary>
    void addSink(IThumbnailViewModelSink sink);

    /// <summary>
    /// Remove sink while removeSink.
    /// </summary>
    void removeSink(IThumbnailViewModelSink sink);

    /// <summary>
    /// The viewport the thumbnail draws into; it matches the one sent to
    /// onThumbnailViewPortUpdated.
    /// </summary>
    IViewPortViewModel getThumbnailViewPort();
    
    /// <summary>
    /// Provide to mutiple window platform, like windows
    /// </summary>
    EIconSize getSize();

    /// <summary>
    /// Corner or position of the thumbnail, sent as onPositionUpdated when it changes.
    /// </summary>
    EIconPosition getPosition();

    bool getIsVisible();

    /// <summary>
    /// Size of the active cell the thumbnail sits on.
    /// </summary>
    void setActiveCellSize(double width, double height);

    /// <summary>
    /// Ties the thumbnail to one display when there are several.
    /// </summary>
    void setDisplayId(string displayId);
}
