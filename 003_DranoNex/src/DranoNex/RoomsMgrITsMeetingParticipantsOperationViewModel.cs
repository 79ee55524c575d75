using System.Collections.Generic;

namespace DranoNex;

/// <summary>
/// Receives participant list and count changes.
/// </summary>
public interface ITsMeetingParticipantsOperationViewModelSink
{
    void onParticipantsListUpdate();

    void onParticipantsCountUpdated(int count);
}

/// <summary>
/// Host actions on participants: mute all, sharing, meeting lock and a paged participant list.
/// </summary>
public interface ITsMeetingParticipantsOperationViewModelNative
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
    void addSink(ITsMeetingParticipantsOperationViewModelSink sink);

    /// <summary>
    /// Remove a sink that has previously been added by calling AddSink.
    /// If the sink is not currently added then calling this function has no effect.
    /// </summary>
    /// <param name="sink">The sink.</param>
    void removeSink(ITsMeetingParticipantsOperationViewModelSink sink);

    /// <summary>
    /// The second flag controls whether participants can change their own mute.
    /// </summary>
    void audioMuteAll(bool muteAll, bool disable);

    void videoMuteAll(bool muteAll, bool disable);

    void showAllParticipants();

    void allowEveryoneShare(bool allow);

    /// <summary>
    /// When allowJoin is false the meeting is locked.
    /// </summary>
    void lockOrUnlockMeeting(bool allowJoin);

    void updateParticipantAudioStats(IParticipantViewModel participant);

    void updateParticipantVideoStats(IParticipantViewModel participant);

    /// <summary>
    /// Loads the list; readiness arrives through onParticipantsListUpdate.
    /// </summary>
    void loadParticipantsList();

    /// <summary>
    /// Returns pageCount pages starting at beginPageIndex.
    /// </summary>
    List<IParticipantOperationViewModel> getParticipantsByPageIndex(int beginPageIndex, int pageCount);

    /// <summary>
    /// Participant count, also sent by onParticipantsCountUpdated.
    /// </summary>
    int getParticipantsCount();
}
