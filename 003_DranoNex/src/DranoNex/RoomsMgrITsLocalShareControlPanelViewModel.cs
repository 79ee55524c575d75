namespace DranoNex;

/// <summary>
/// Receives local share events: network loss and failure to stop sharing.
/// </summary>
public interface ITsLocalShareControlPanelViewModelSink
{
    void onNetworkConnectedStatusUpdated(bool status);

    void onShowStopScreenSharingError();

}

/// <summary>
/// Control panel shown while sharing locally without a meeting.
/// </summary>
public interface ITsLocalShareControlPanelViewModelNative
{

    /// <summary>
    /// The view model init
    /// </summary>
    void init();

    /// <summary>
    /// The view model cleanup
    /// </summary>
    void clean();

    /// <summary>
    /// Adds a sink that will be notified of the corresponding events.
    /// </summary>
    /// <param name="sink">The sink</param>
    void addSink(ITsLocalShareControlPanelViewModelSink sink);

    /// <summary>
    /// Remove a sink that has previously been added by calling AddSink.
    /// If the sink is not currently added then calling this function has no effect.
    /// </summary>
    /// <param name="sink">The sink.</param>
    void removeSink(ITsLocalShareControlPanelViewModelSink sink);

    /// <summary>
    /// Turns the running local share into a meeting.
    /// </summary>
    void convertToMeetingFromLocalShare();

    void stopShare();
}
