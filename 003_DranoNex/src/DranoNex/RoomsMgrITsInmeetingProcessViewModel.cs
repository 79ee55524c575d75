namespace DranoNex;

/// <summary>
/// Receives join progress: password prompts and join errors.
/// </summary>
public interface ITsInmeetingProcessViewModelSink
{
    /// <summary>
    /// The second flag is set when the password that was entered was rejected.
    /// </summary>
    void onMeetingRequirePassword(bool needPassword, bool invalidePassword);

    void onUpdateCurMeetingErrorType(EInMeetingProcessType curMeetingErrorType);
}

/// <summary>
/// View model for joining, covering password entry and join errors.
/// </summary>
public interface ITsInmeetingProcessViewModelNative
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
    void addSink(ITsInmeetingProcessViewModelSink sink);

    /// <summary>
    /// Remove a sink that has previously been added by calling AddSink.
    /// If the sink is not currently added then calling this function has no effect.
    /// </summary>
    /// <param name="sink">The sink.</param>
    void removeSink(ITsInmeetingProcessViewModelSink sink);

    /// <summary>
    /// Retries joining with the password after onMeetingRequirePassword.
    /// </summary>
    void continueWithPassword(string strMeetingPassword);

    void leaveMeeting();

    /// <summary>
    /// Hides the alert shown when the join was declined.
    /// </summary>
    void hideDeclineJoinAlert();

    EInMeetingProcessType getCurMeetingErrorType();

    /// <summary>
    /// Returns the pmn as text.
    /// </summary>
    string getPmn();

    string getMeetingName();

}
