/*
 * Turns a HostChatMessage into display-ready chat entry state. The constructor copies the sender,
 * type, content and avatar fields. It formats the UTC timestamp as a time string and adds a
 * localized suffix to the sender name for messages with an Ava delegate session. The initials
 * avatar name is kept only when it passes the letters-and-numbers check. Each bindable property's
 * setter goes through OnPropertyChanged(ref field, value), so assignments in the constructor use
 * the same path as later updates.
 */
using RoomsHost.Common.Extensions;
using RoomsHost.Common.Helpers;
using RoomsHost.I18N;
using RoomsHost.Utils;
using RoomsHost.Utils.Logger;
using DranoNex;

namespace RoomsHost.ViewModels.Meeting;

public class ChatMessageViewModel : ViewModelBase
{
    private string _headshotUrl = string.Empty;

    public string HeadshotUrl
    {
        get { return _headshotUrl; }
        set { OnPropertyChanged(ref _headshotUrl, value); }
    }

    string _initialsAvatarName = string.Empty;

    public string InitialsAvatarName
    {
        get { return _initialsAvatarName; }
        set { OnPropertyChanged(ref _initialsAvatarName, value); }
    }

    long _headshotColorIndex;

    public long HeadshotColorIndex
    {
        get { return _headshotColorIndex; }
        set { OnPropertyChanged(ref _headshotColorIndex, value); }
    }

    /// <summary>
    /// Get-only, so it is fixed at construction from hasAvaDelegateSession.
    /// </summary>
    public bool IsAvaDelegate { get; }

    private string _sender = string.Empty;

    public string Sender
    {
        get { return _sender; }
        set { OnPropertyChanged(ref _sender, value); }
    }

    ChatMessageType _messageType;

    public ChatMessageType MessageType
    {
        get { return _messageType; }
        set { OnPropertyChanged(ref _messageType, value); }
    }

    private string _time = string.Empty;

    public string Time
    {
        get { return _time; }
        set { OnPropertyChanged(ref _time, value); }
    }

    private string _messageContent = string.Empty;

    public string MessageContent
    {
        get { return _messageContent; }
        set { OnPropertyChanged(ref _messageContent, value); }
    }

    public ChatMessageViewModel(HostChatMessage chatMessageModel)
    {
        IsAvaDelegate = chatMessageModel.hasAvaDelegateSession;
        // For delegate sessions, the raw sender is passed as the argument of the localized
        // AvaParticipantNameSuffix string. Otherwise the sender is shown as received.
        Sender = IsAvaDelegate ? I18N.I18NKeys.AvaParticipantNameSuffix.GetLocalizationString(chatMessageModel.sender) : chatMessageModel.sender;
        MessageType = chatMessageModel.messageType;
        // The model's time is treated as a UTC timestamp, converted to a DateTime, and then
        // formatted by the I18N time formatter.
        DateTime receiveTime = DateTimeUtil.GetDateTimeFromUtcTimestamp(chatMessageModel.time);
        Time = I18NManager.TimeFormat.GetUTCTimeFormat(receiveTime);
        MessageContent = chatMessageModel.content;
        HeadshotUrl = chatMessageModel.avatarUrl;
        // Names that fail IsEnglishLettersAndNumbers are logged as an error and replaced with an
        // empty string rather than shown. The logged display name goes through
        // SensitiveDesensitization.
        if(!StringHelper.IsEnglishLettersAndNumbers(chatMessageModel.avatarName))
        {
            Log.Instance.Error($"HashCode:{GetHashCode()},InitialsAvatarName,DisplayName={Sender.SensitiveDesensitization()},InitialsAvatarName={chatMessageModel.avatarName},UnSupported");
            InitialsAvatarName = string.Empty;
        }
        else
        {
            InitialsAvatarName = chatMessageModel.avatarName;
        }
        HeadshotColorIndex = chatMessageModel.headshotcolor;
        // The sender and headshot URL are passed through their desensitization helpers before
        // logging.
        Log.Instance.Info($"Sender:{Sender.SensitiveDesensitization()}, MessageType:{MessageType}, Time:{Time}, HeadshotUrl:{HeadshotUrl.UrlDesensitization()}, InitialsAvatarName:{InitialsAvatarName}, HeadshotColorIndex:{HeadshotColorIndex}");
    }
}
