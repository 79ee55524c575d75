namespace DranoNex;

/// <summary>
/// Per-display layout state of the SIP meeting view.
/// </summary>
public enum ESipLayoutLoadingState
{
    /// <summary>
    /// Default state, used when no SIP layout is active.
    /// </summary>
    eSIP_LAYOUT_UI,          //没有sip
    /// <summary>
    /// Loading has started; it ends in success or failure.
    /// </summary>
    eSIP_START_LOADING,      //开始加载
    eSIP_LOADING_SUCCESS,    //加载成功
    eSIP_LOADING_FAIL,       //加载失败
    /// <summary>
    /// The existing layout changed and should be drawn again.
    /// </summary>
    eSIP_LAYOUT_UPDATE       //更新布局
}

/// <summary>
/// Receives SIP meeting lifecycle events and per-display layout changes.
/// </summary>
public interface ISipMeetingViewModelSink
{
    /// <summary>
    /// Carries the id of the SIP meeting that was joined.
    /// </summary>
    void onJoinSipMeeting(string meetId);

    void onInSipMeeting();

    void onLeaveSipMeeting();

    /// <summary>
    /// Reports that the SIP meeting connection is up.
    /// </summary>
    void onConnectSipMeeting();

    /// <summary>
    /// The layout view Ui mode updated for display.
    /// </summary>
    /// <param name="displayId">display id</param>
    /// <param name="mode">mode</param>
    void onUpdateLayoutUiMode(string displayId, ESipLayoutUiMode mode);

    /// <summary>
    /// Update Multi Display's action.
    /// </summary>
    void onUpdateMultiDisplayAction(EMultiDisplayAction action);
}
    
/// <summary>
/// SIP meeting view model; viewports and thumbnails are created per display and cleaned by the same
/// video type.
/// </summary>
public interface ISipMeetingViewModelNative
{
    /// <summary>
    /// Main/Second init call this function after add all the things
    /// Main/Second not use the two window print, it just use one room window as main window.
    /// If the mediasdk only provide two api Attach/Detach 
    /// We just one Attach for one window.
    /// </summary>
    void init();
    /// <summary>
    /// Main/Second Clean when clean all call this function before destory everything.
    /// Main/Second not use the two window print, it just use one room window as main window.
    /// If the mediasdk only provide two api Attach/Detach 
    /// We just one Detach for one window.
    /// </summary>
    void clean();
    /// <summary>
    /// Add sinks before init so they receive the events init raises.
    /// </summary>
    void addSink(ISipMeetingViewModelSink sink);
    void removeSink(ISipMeetingViewModelSink sink);

    /// <summary>
    /// Returns the current SIP meeting type as text.
    /// </summary>
    string getCurrentSipMeetingType();

    /// <summary>
    /// Layout mode for one display, looked up by its display id.
    /// </summary>
    ESipLayoutUiMode getDisplayUiLayoutMode(string displayId);

    /// <summary>
    /// Whether the small thumbnail window exists to display your own video.
    /// </summary>
    /// <param name="displayId">display id</param>
    bool getSelfViewThumbnailVisibleByDisplay(string displayId);

    /// <summary>
    /// Create sip view port.
    /// </summary>
    /// <param name="sipVideoViewType">Sip video type</param>
    /// <param name="isRoom">If only room</param>
    /// <param name="displayName">If you want to register for the display</param>
    IViewPortViewModel createSipViewPort(ESipVideoViewType sipVideoViewType, bool isRoom, string displayName);

    /// <summary>
    /// Clean sip view port
    /// </summary>
    /// <param name="sipVideoViewType">Sip video type</param>
    /// <param name="sipViewPort">The project standard view.</param>
    void cleanSipViewPort(ESipVideoViewType sipVideoViewType, IViewPortViewModel sipViewPort);

    /// <summary>
    /// Only call this function when you already create a sipViewPort.
    /// You call this before the viewport Attach
    /// Main/Second Create Thumbnail you just call onece when you need one, for windows two sip window will create two thumbnail.
    /// And for Mac only one sip windw, just one thumbnail.
    /// </summary>
    IThumbnailViewModel createSipThumbnail();
}
