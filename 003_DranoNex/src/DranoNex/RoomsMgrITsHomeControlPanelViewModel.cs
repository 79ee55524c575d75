using System.Collections.Generic;

namespace DranoNex;

/// <summary>
/// Receives home screen events: upcoming meeting cards, meeting id checks, join errors and local
/// share state.
/// </summary>
public interface ITsHomeControlPanelViewModelSink
{
    /// <summary>
    /// When update ads event
    /// </summary>
    /// <event>Ads events will be displayed in ads view.</event>
    void onCardViewEventUpdated(List<IJoinNowEvent> @event);

    /// <summary>
    /// Sent after checkMeetingId finds the id invalid.
    /// </summary>
    void showInvalidMeetingId();

    /// <summary>
    /// Sent after checkMeetingId finds the id valid.
    /// </summary>
    void showValidMeetingId();

    /// <summary>
    /// The meeting is locked and cannot be joined.
    /// </summary>
    void showMeetingLocaked();

    void showCannotJoinMeeting();

    /// <summary>
    /// Joining failed because the device has no network.
    /// </summary>
    void showNoInternet();

    /// <summary>
    /// When user leave meeting in webinar
    /// </summary>
    /// <leavedByTouch>User manually click leave button</leavedByTouch>
    void onLeaveMeeting(bool leavedByTouch);

    /// <summary>
    /// Shows or hides the local share alert.
    /// </summary>
    void onUpdateLocalShareAlertStatus(bool isShow);

    /// <summary>
    /// Starting a presentation failed; the flags tell whether it timed out or had no meeting id.
    /// </summary>
    void onShowStartPresentationError(bool timeout, bool isMeetingIdEmpty, EMeetingErrorStatus meetingErrorStatus);

    /// <summary>
    /// Shows or hides the local share button; isShowLcoalShareButton returns the same state.
    /// </summary>
    void onUpdateLocalShareButtonStatus(bool isShow);
}

/// <summary>
/// Home screen view model: joining, creating and calling, plus local share and whiteboard.
/// </summary>
public interface ITsHomeControlPanelViewModelNative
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
    void addSink(ITsHomeControlPanelViewModelSink sink);

    /// <summary>
    /// Remove a sink that has previously been added by calling AddSink.
    /// If the sink is not currently added then calling this function has no effect.
    /// </summary>
    /// <param name="sink">The sink.</param>
    void removeSink(ITsHomeControlPanelViewModelSink sink);

    /// <summary>
    /// Provide the latest impending meetings
    /// </summary>
    List<IJoinNowEvent> getCardViewEventList();

    /// <summary>
    /// Join impending meetings
    /// </summary>
    void joinScheduleList(IJoinNowEvent @event);


    /// <summary>
    /// Tells which join action applies to this upcoming event.
    /// </summary>
    EJoinAction getJoinActionByEvent(IJoinNowEvent @event);

    /// <summary>
    /// Join meeting with meeting id
    /// </summary>
    /// <param name="strMeetingID"> meeting id.</param>
    void joinMeeting(string strMeetingID);

    /// <summary>
    /// Leave webinar.
    /// </summary>
    void leaveMeeting();

    /// <summary>
    /// Create a new meeting
    /// </summary>
    void createMeeting();

    /// <summary>
    /// Make the wind call to PSTN.
    /// </summary>
    /// <param name="strPhoneNumber"> phone number.</param>
    void makePhoneCall(string strPhoneNumber);

    /// <summary>
    /// Accept the wind call from PSTN.
    /// </summary>
    void receivePhoneCall();

    /// <summary>
    /// Reject the wind call from PSTN.
    /// </summary>
    void endPhoeCall();

    /// <summary>
    /// Whether to show the local share button, kept in step with onUpdateLocalShareButtonStatus.
    /// </summary>
    bool isShowLcoalShareButton();

    /// <summary>
    /// Starts sharing on the room screen without a meeting.
    /// </summary>
    void startLocalShare();

    void cancelLocalShare();

    /// <summary>
    /// Starts the whiteboard from the home screen.
    /// </summary>
    void startWhiteBoard();

    /// <summary>
    /// Validates an id; the answer arrives through showValidMeetingId or showInvalidMeetingId.
    /// </summary>
    void checkMeetingId(string strMeetingID);

}
