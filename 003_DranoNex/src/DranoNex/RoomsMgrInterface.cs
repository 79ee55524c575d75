namespace DranoNex;

/// <summary>
/// Prepares the embedded web view component that the webinar and what's new pages render in.
/// </summary>
public partial interface IRoomWebViewInstallManager
{
    bool installWebView();

    /// <summary>
    /// Reports the installed web view version as text, for comparison or logging.
    /// </summary>
    string getCurrentWebViewVersion();
}

/// <summary>
/// Rating categories passed with a value to setStarts and endWithHighStar.
/// </summary>
public enum EStartsCategory
{
    EStartsType_Quality,
    EStartsType_Delay
};

/// <summary>
/// Issue categories passed with a value to setIssues.
/// </summary>
public enum EIssuesType
{
    EIssuesType_Audio,
    EIssuesType_Sdudio,
    EIssuesType_Screen,
    EIssuesType_Delay,
    EIssuesType_Connection
};

/// <summary>
/// Receives camera preview state changes, separate from the frame sinks that receive the frames
/// themselves.
/// </summary>
public interface IShareCameraPreviewViewModelSink
{
    void onVideoStateUpdated(bool isVideoOn);
}

/// <summary>
/// Camera preview used for camera sharing; frames reach both managed and native frame sinks.
/// </summary>
public interface IShareCameraPreviewViewModelNative
{
    void init();

    void clean();

    void addSink(IShareCameraPreviewViewModelSink sink);

    void addVideoFrameSink(IVideoFrameSink sink);

    void addVideoFrameNativeSink(IVideoFrameNativeSink sink);

    void removeSink(IShareCameraPreviewViewModelSink sink);

    void removeVideoFrameSink(IVideoFrameSink sink);

    void removeVideoFrameNativeSink(IVideoFrameNativeSink sink);

    /// <summary>
    /// The preview state is reported through onVideoStateUpdated on each added sink.
    /// </summary>
    void startCameraPreview();

    void stopCameraPreview();
}

/// <summary>
/// Notified when the room leaves a webinar.
/// </summary>
public interface IRoomWebinarViewModelSink
{
    void onLeaveWebinar();
}

/// <summary>
/// Drives the webinar web page: the host hands it a web view sink, then it asks for a URL and
/// reports each navigation step.
/// </summary>
public interface IRoomWebinarViewModelNative
{
    /// <summary>
    /// Add webinarSink
    /// </summary>
    /// <sink>Webinar sink.</sink>
    void addSink(IRoomWebinarViewModelSink sink);

    /// <summary>
    /// Remove webinarSink
    /// </summary>
    /// <sink>Webinar sink</sink>
    void removeSink(IRoomWebinarViewModelSink sink);

    /// <summary>
    /// Set Webview Sink
    /// </summary>
    /// <viewSink>Webview sink.</viewSink>
    void setWebviewSink(ISharpWebviewSink viewSink);

    /// <summary>
    /// Call this function once navigating start the events will not be logged.
    /// </summary>
    void navigateStarting();

    /// <summary>
    /// Call this function once navigating complete the events will not be logged.
    /// </summary>
    /// <status> The web view status if the navigation completes success.</status>
    void navigateCompleted(bool success, string webviewStatus);

    /// <summary>
    /// The user agent is not going to change during running so suggest to call once before call navigateStarting.
    /// </summary>
    string getUserAgent();

    /// <summary>
    /// Get webinar try agent status
    /// </summary>
    bool getWebinarTryAgainStatus();

    /// <summary>
    /// Provide acquisition action to enter into webinar.
    /// </summary>
    /// <requestHtml>If true the acquisition url will be html file.
    /// Else the URL is the acquisition url would not be html.
    /// </requestHtml>
    string getWebinarUrl(bool requestHtml);

    /// <summary>
    /// Call this API if user start or request peform webinar access.
    /// </summary>
    void initFailed(int ereason);

    /// <summary>
    /// Call this API if user start or request peform webinar access.
    /// </summary>
    void init();

    /// <summary>
    /// Counterpart of init; call it when the webinar view is torn down.
    /// </summary>
    void clean();
}
