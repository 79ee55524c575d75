namespace DranoNex;

/// <summary>
/// Reports whether the feedback submission succeeded.
/// </summary>
public interface ITsFeedBackViewModelSink
{
    void onSharingSend(bool isSuccess);
}

/// <summary>
/// Collects ratings, issues and text for feedback after a meeting.
/// </summary>
public interface ITsFeedBackViewModelNative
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
    void addSink(ITsFeedBackViewModelSink sink);

    /// <summary>
    /// Remove a sink that has previously been added by calling AddSink.
    /// If the sink is not currently added then calling this function has no effect.
    /// </summary>
    /// <param name="sink">The sink.</param>
    void removeSink(ITsFeedBackViewModelSink sink);

    /// <summary>
    /// Records the rating value for one rating category.
    /// </summary>
    void setStarts(EStartsType type, string value);

    /// <summary>
    /// Records the value for one issue category.
    /// </summary>
    void setIssues(EIssuesType type, string value);

    void setFeedbackContext(string feedback);

    /// <summary>
    /// Sends what was set through setStarts, setIssues and setFeedbackContext.
    /// </summary>
    void sendFeedback();

    void sendGenearlFeedback();

    /// <summary>
    /// Ends the feedback flow with a high rating for the given category.
    /// </summary>
    void endWithHighStar(EStartsType type, string value);

    /// <summary>
    /// Ends the feedback flow without sending anything.
    /// </summary>
    void endWithCancel();//用户主动leave meeting
}
