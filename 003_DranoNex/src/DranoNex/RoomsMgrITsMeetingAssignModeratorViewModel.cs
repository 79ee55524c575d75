using System.Collections.Generic;

namespace DranoNex;

/// <summary>
/// Receives assign-moderator results, list changes, search state and network status.
/// </summary>
public interface ITsMeetingAssignModeratorViewModelSink
{
    void onAssignModerator(bool success);

    void onListUpdate(List<IParticipantViewModel> participants);

    void onUpdateSearchBar();

    /// <summary>
    /// Raised when the user should leave the meeting.
    /// </summary>
    void shouldLeaveMeeting();

    void onIsSearchModelUpdated(bool isSearchModel);

    /// <summary>
    /// Whether the list holds participants who joined only by phone.
    /// </summary>
    void onHasPstnOnlyUpdated(bool hasPstnOnly);

    void onNetworkConnectedStatusUpdated(bool status);

}

/// <summary>
/// Lists participants in sections for choosing moderators, with search and checked state.
/// </summary>
public interface ITsMeetingAssignModeratorViewModelNative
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
    void addSink(ITsMeetingAssignModeratorViewModelSink sink);

    /// <summary>
    /// Remove a sink that has previously been added by calling AddSink.
    /// If the sink is not currently added then calling this function has no effect.
    /// </summary>
    /// <param name="sink">The sink.</param>
    void removeSink(ITsMeetingAssignModeratorViewModelSink sink);

    bool getIsSearchModel();

    bool getHasPstnOnly();

    /// <summary>
    /// The list is read as sections, then rows within each section, then cells by section and
    /// index.
    /// </summary>
    int numberOfSection();

    EAssignModeratorSectionType sectionType(int section);

    int numberOfRowsInSection(int section);

    IParticipantViewModel cellForRowAtIndex(int section, int index);

    /// <summary>
    /// Total participant count.
    /// </summary>
    int count();

    void assignModerators();

    /// <summary>
    /// Goes on without assigning any moderator.
    /// </summary>
    void assignNoModerator();

    /// <summary>
    /// Participants are keyed by their pid string here and in check and uncheck.
    /// </summary>
    bool isParticipantSelectedAsModerator(string pid);

    long getCheckedCount();

    List<IParticipantViewModel> getCheckedParticipantList();

    void leaveMeeting();

    void loadParticipants();

    void checkParticipant(string pid);

    void uncheckParticipant(string pid);

    bool isCurrentUserHostOrModerator();

    /// <summary>
    /// Filters the list; search mode is reported through onIsSearchModelUpdated.
    /// </summary>
    void search(string filter);
}
