/*
 * Holds the state of one participant row for XAML binding, and carries the participant's view
 * model as its data source. Most displayed values have backing fields whose setters go through
 * ViewModelBase.OnPropertyChanged. Plain auto-properties such as Name, IsMe and the mute flags are
 * written and read by ParticipantItem.UpdateItem without that path. The constructor sets defaults
 * that match an idle row. ParticipantItem.UpdateItem then overwrites them from the view model, and
 * ToString produces the line it logs.
 */
using DranoNex.ViewModels;
using RoomsHost.Common.Enums;
using RoomsHost.Utils.Extension;
using System;
using System.Text;
using System.Windows;
using System.Windows.Media;

namespace RoomsHost.UserControls.Touch.ParticipantList
{
    public class ParticipantItemData : ViewModels.ViewModelBase
    {
        /// <summary>
        /// This is separate from ParticipantItem.LocalParticipant. UpdateItem reads the one on
        /// ParticipantItem, so setting this property does not change icon permissions.
        /// </summary>
        public static ParticipantItemData LocalParticipant { get; set; }

        /// <summary>
        /// The defaults match what UpdateItem produces when there is no NQI icon and no extended
        /// text: the plain name style and the wide name width. The audio and video ids match what
        /// their mappers return for unmatched keys. The NQI default "PI_NqiStatus" differs from the
        /// "PI_N_Good" that UpdateItem assigns for a None key.
        /// </summary>
        public ParticipantItemData(string id, ParticipantOperationViewModel viewModel)
        {
            this.PId = id;
            this.ViewModel = viewModel;

            this.NameTextStyle = ResourceUtil.GetStyleResource(Common.Enums.StyleResourceKey.ParticipantNameText);
            this.NameTextWidth = ResourceUtil.GetDoubleValueResource(DoubleResourceKey.ParticipantListWideNameWidth);

            this.NqiAutoId = "PI_NqiStatus";
            this.AudioAutoId = "PI_AudioStatus";
            this.VideoAutoId = "PI_VideoStatus";
        }
        /// <summary>
        /// Set once, by the constructor.
        /// </summary>
        public string PId { get; private set; }

        private string nameText;

        public string NameText
        {
            get
            {
                return nameText;
            }
            set
            {
                OnPropertyChanged(ref nameText, value);
            }
        }

        private bool isSharing;

        /// <summary>
        /// Name, IsMe and IsGuest do not go through OnPropertyChanged. UpdateItem writes them and
        /// immediately reads them back to compose NameText and ExtendText.
        /// </summary>
        public string Name { get; set; }

        public bool IsMe { get; set; }

        public bool IsGuest { get; set; }

        public bool IsScreenSharing { get; set; }

        private ParticipantVideoStatusEnum _videoStatus = ParticipantVideoStatusEnum.None;
        /// <summary>
        /// Stores the value directly, without going through OnPropertyChanged.
        /// </summary>
        public ParticipantVideoStatusEnum VideoStatus
        {
            get
            {
                return this._videoStatus;
            }
            set
            {
                this._videoStatus = value;
            }
        }


        ParticipantRoleEnum role = ParticipantRoleEnum.None;

        private bool isOnHold;

        /// <summary>
        /// UpdateItem uses this to add the on-hold text and to force both disconnected flags to
        /// true.
        /// </summary>
        public bool IsOnHold
        {
            get { return isOnHold; }
            set { OnPropertyChanged(ref isOnHold, value); }
        }

        private string headshotUrl;

        public string HeadshotUrl
        {
            get
            {
                return headshotUrl;
            }
            set
            {
                OnPropertyChanged(ref headshotUrl, value);
            }
        }

        private long headshotColor;

        /// <summary>
        /// Holds whatever getHeadshotColor returns, stored as a long.
        /// </summary>
        public long HeadshotColor
        {
            get
            {
                return headshotColor;
            }
            set
            {
                OnPropertyChanged(ref headshotColor, value);
            }
        }

        private string initialsAvatarName;

        public string InitialsAvatarName
        {
            get
            {
                return initialsAvatarName;
            }
            set
            {
                OnPropertyChanged(ref initialsAvatarName, value);
            }
        }


        /// <summary>
        /// UpdateItem stores the raw status here and then maps only Poor and Disconnected to an
        /// icon.
        /// </summary>
        public DranoNex.ENqiStatus NqiStatus
        {
            get;
            set;
        }

        /// <summary>
        /// ParticipantItem.Clean sets this to null, after which Init, RegisterUpdateEvent,
        /// UnRegisterUpdateEvent and UpdateItem return early.
        /// </summary>
        public ParticipantOperationViewModel ViewModel { get; set; }

        private bool isHost;

        public bool IsHost
        {
            get { return isHost; }
            set { OnPropertyChanged(ref isHost, value); }
        }

        private bool isModerator;

        public bool IsModerator
        {
            get { return isModerator; }
            set { OnPropertyChanged(ref isModerator, value); }
        }


        private bool isAudioDisconnected;

        /// <summary>
        /// Starts from the view model's device state but is forced to true while the participant is
        /// on hold.
        /// </summary>
        public bool IsAudioDisconnected
        {
            get
            {
                return isAudioDisconnected;
            }
            set
            {
                OnPropertyChanged(ref isAudioDisconnected, value);
            }
        }

        private ParticipantNqiStatusEnum _nqiStatus = ParticipantNqiStatusEnum.None;

        private bool isVideoDisconnected;

        public bool IsVideoDisconnected
        {
            get
            {
                return isVideoDisconnected;
            }
            set
            {
                OnPropertyChanged(ref isVideoDisconnected, value);
            }
        }

        private ParticipantAudioStatusEnum _audioStatus = ParticipantAudioStatusEnum.None;

        public bool IsAudioLocked { get; set; }

        private bool isDialIn;

        public bool IsDialIn
        {
            get
            {
                return isDialIn;
            }
            set
            {
                OnPropertyChanged(ref isDialIn, value);
            }
        }

        /// <summary>
        /// ParticipantItem's video click reads this to choose the toggled icon and the published
        /// value. It changes only when UpdateItem refreshes it.
        /// </summary>
        public bool IsVideoMute { get; set; }

        public bool IsVideoLocked { get; set; }

        private bool isRoomExtension;

        public bool IsRoomExtension
        {
            get
            {
                return isRoomExtension;
            }
            set
            {
                OnPropertyChanged(ref isRoomExtension, value);
            }
        }


        /// <summary>
        /// Same role as IsVideoMute, for audio clicks.
        /// </summary>
        public bool IsAudioMute { get; set; }

        /// <summary>
        /// Both start collapsed, so a new row hides the extended line and the NQI icon until
        /// UpdateItem shows them.
        /// </summary>
        private Visibility extendTextVisibility = Visibility.Collapsed;
        private Visibility nqiStatusVisibility = Visibility.Collapsed;

        /// <summary>
        /// An empty value makes UpdateItem collapse the extended line and choose the plain name
        /// style.
        /// </summary>
        public string ExtendText
        {
            get
            {
                return extendText;
            }
            set
            {
                OnPropertyChanged(ref extendText, value);
            }
        }

        public Visibility ExtendTextVisibility
        {
            get
            {
                return extendTextVisibility;
            }
            set
            {
                OnPropertyChanged(ref extendTextVisibility, value);
            }
        }


        public Visibility NqiStatusVisibility
        {
            get
            {
                return nqiStatusVisibility;
            }
            set
            {
                OnPropertyChanged(ref nqiStatusVisibility, value);
            }
        }

        private Style nameTextStyle;

        /// <summary>
        /// Set to either the plain style or the variant used alongside extended text.
        /// </summary>
        public Style NameTextStyle
        {
            get
            {
                return nameTextStyle;
            }
            set
            {
                OnPropertyChanged(ref nameTextStyle, value);
            }
        }

        private double nameTextWidth;
        /// <summary>
        /// UpdateItem sets the narrow width while an NQI icon is visible and the wide width
        /// otherwise.
        /// </summary>
        public double NameTextWidth
        {
            get
            {
                return nameTextWidth;
            }
            set
            {
                OnPropertyChanged(ref nameTextWidth, value);
            }
        }

        public bool IsAudioEnabled { get; set; }


        public bool IsVideoEnabled { get; set; }

        private string extendText;

        private ImageSource nqiStatusImage;

        private ImageSource audioStatusImage;

        private ImageSource videoStatusImage;

        private string nqiAutoId;
        private string audioAutoId;
        private string videoAutoId;

        /// <summary>
        /// Only assigned when an NQI icon applies. While the icon is collapsed, the previous image
        /// stays.
        /// </summary>
        public ImageSource NqiStatusImage
        {
            get
            {
                return nqiStatusImage;
            }
            set
            {
                OnPropertyChanged(ref nqiStatusImage, value);
            }
        }

        /// <summary>
        /// Written both by UpdateItem and by ParticipantItem's local click toggle, so the icon can
        /// change before the view model confirms the new state.
        /// </summary>
        public ImageSource AudioStatusImage
        {
            get
            {
                return audioStatusImage;
            }
            set
            {
                OnPropertyChanged(ref audioStatusImage, value);
            }
        }

        public ImageSource VideoStatusImage
        {
            get
            {
                return videoStatusImage;
            }
            set
            {
                OnPropertyChanged(ref videoStatusImage, value);
            }
        }

        private System.Uri audioStatusUri;
        private System.Uri videoStatusUri;

        /// <summary>
        /// These ids come from UpdateItem's mapping helpers and name the current icon state.
        /// </summary>
        public string NqiAutoId
        {
            get
            {
                return nqiAutoId;
            }
            set
            {
                OnPropertyChanged(ref nqiAutoId, value);
            }
        }

        public string AudioAutoId
        {
            get
            {
                return audioAutoId;
            }
            set
            {
                OnPropertyChanged(ref audioAutoId, value);
            }
        }

        public string VideoAutoId
        {
            get
            {
                return videoAutoId;
            }
            set
            {
                OnPropertyChanged(ref videoAutoId, value);
            }
        }

        /// <summary>
        /// Produces comma-separated key=value pairs with a trailing comma, such as
        /// "name=N,isMe=True,...,isVideoMute=False,". UpdateItem logs this string after each
        /// refresh.
        /// </summary>
        public override string ToString()
        {
            StringBuilder builder = new StringBuilder();
            builder.Append($"name={Name},");
            builder.Append($"isMe={IsMe},");
            builder.Append($"isHost={IsHost},");
            builder.Append($"isModerator={IsModerator},");
            builder.Append($"isGuest={IsGuest},");
            builder.Append($"isOnHold={IsOnHold},");
            builder.Append($"nqiStatus={NqiStatus},");
            builder.Append($"isAudioDisconnected={IsAudioDisconnected},");
            builder.Append($"isAudioMute={IsAudioMute},");
            builder.Append($"isDialIn={IsDialIn},");
            builder.Append($"isVideoDisconnected={IsVideoDisconnected},");
            builder.Append($"isVideoMute={IsVideoMute},");

            return builder.ToString();
        }
    }
}
