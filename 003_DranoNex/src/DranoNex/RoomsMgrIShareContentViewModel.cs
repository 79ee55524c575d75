namespace DranoNex;

/// <summary>
/// Receives updates to the shared content view, its content-only mode and the speaking indicator.
/// </summary>
public interface IShareContentViewModelSink
{
    /// <summary>
    /// The call back when share ThumbnailViewport updated.
    /// </summary>
    void onShareViewPortUpdated(IViewPortViewModel share);

    /// <summary>
    /// Content-only mode; getIsContentOnly on the view model returns the same state.
    /// </summary>
    void onIsContentOnlyChanged(bool isContentOnly);

    /// <summary>
    /// The flag tells whether the screen share is shown minimized.
    /// </summary>
    void onScreenSharingUpdate(bool isSharingMinimize);

    /// <summary>
    /// Carries the participant to show as the current speaker next to the share.
    /// </summary>
    void onTextualSpeakingIndicatorUpdated(IParticipantViewModel textualSpeakingindicator);

}

/// <summary>
/// View model for shared content, from screen, whiteboard, HDMI, AirPlay or camera sources.
/// </summary>
public interface IShareContentViewModelNative
{
    /// <summary>
    /// Init call this function after add all the things
    /// </summary>
    void init();
    /// <summary>
    /// Clean when clean all call this function before destory everything.
    /// </summary>
    void clean();
    void addSink(IShareContentViewModelSink sink);
    void removeSink(IShareContentViewModelSink sink);

    IViewPortViewModel getShareViewPort();
    bool getIsContentOnly();
    IParticipantViewModel getTextualSpeakingIndicator();
    IThumbnailViewModel getThumbnail();

    /// <summary>
    /// Binds this view model to the display with the given id.
    /// </summary>
    void bindDisplayInfo(string id);

    bool isWhiteboardSharing();

    bool isPresentationMode();

    bool isHDMISharing();

    bool isAirplaySharing();

    bool isCameraSharingOrPreview();

    /// <summary>
    /// Size of the screen sharing cell, as width and height in the same units the view uses.
    /// </summary>
    void setScreenSharingCellSize(double width, double height);
}
