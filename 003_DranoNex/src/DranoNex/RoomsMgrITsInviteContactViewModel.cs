namespace DranoNex;

/// <summary>
/// Receives changes to one invitable contact's display data.
/// </summary>
public interface ITsInviteContactViewModelSink
{
    /// <summary>
    /// The display name of this contact changed.
    /// </summary>
    /// <param name="displayName"> The new display name of this contact.</param>
    void onDisplayNameUpdated(string displayName);

    /// <summary>
    /// The head shot of this contact changed.
    /// </summary>
    void onHeadshotUrlUpdated(string photoUri);

    /// <summary>
    /// The initials name of this contact changed.
    /// </summary>
    void onInitialsAvatarNameUpdated(string initialsAvatarName);

    /// <summary>
    /// The color of initials name background for this contact changed.
    /// </summary>
    void onHeadshotColorUpdated(long headshotColor);

    /// <summary>
    /// The subtitle of this contact changed.
    /// </summary>
    /// <param name="subtitle"> The new subtitle of this contact.</param>
    void onSubtitleUpdated(string subtitle);

    /// <summary>
    /// Whether this contact is a room extension.
    /// </summary>
    void onIsRoomExtensionUpdated(bool isRoomExtension);

    /// <summary>
    /// Whether this contact is a guest.
    /// </summary>
    void onIsGuestUpdated(bool isGuest);

    /// <summary>
    /// The contact's email addresses as one string.
    /// </summary>
    void onEmailAddressesUpdated(string emailAddresses);

    /// <summary>
    /// Whether this contact is already in the meeting.
    /// </summary>
    void onIsInMeetingUpdated(bool isInMeeting);
}

/// <summary>
/// One contact in the invite list; each getter matches a sink update.
/// </summary>
public interface ITsInviteContactViewModelNative
{
    /// <summary>
    /// Adds a sink that will be notified of the corresponding events.
    /// </summary>
    /// <param name="sink">The sink</param>
    void addSink(ITsInviteContactViewModelSink sink);

    /// <summary>
    /// Remove a sink that has previously been added by calling AddSink.
    /// If the sink is not currently added then calling this function has no effect.
    /// </summary>
    /// <param name="sink">The sink.</param>
    void removeSink(ITsInviteContactViewModelSink sink);

    /// <summary>
    /// The view model init
    /// </summary>
    void init();

    /// <summary>
    /// The view model cleanup
    /// </summary>
    void clean();

    /// <summary>
    /// Download the picture with specific size
    /// </summary>
    /// <param name="size">picture size</param>
    void loadPhotoUriWithSize(int size);

    /// <summary>
    /// Numeric id of the contact.
    /// </summary>
    long getId();

    string getDisplayName();

    string getHeadshotUrl();

    string getInitialsAvatarName();

    /// <summary>
    /// Background color of the initials, the same long as onHeadshotColorUpdated.
    /// </summary>
    long getHeadshotColor();

    string getSubtitle();

    bool getIsRoomExtension();

    bool getIsGuest();

    string getEmailAddresses();

    bool getIsInMeeting();
}
