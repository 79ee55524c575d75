/*
 * Renders one touch participant-list row, bound to a ParticipantItemData, and keeps that data in
 * step with the participant's view model. A row is expected to go through this order: construct it
 * with data, call Init to start the view model once, and call RegisterUpdateEvent so every
 * participant change reruns UpdateItem and headshot changes replace the URL. UnRegisterUpdateEvent
 * detaches those handlers, and Clean also cleans, disposes and drops the view model. UpdateItem is
 * static: it pulls every value from the view model and composes the name text, the extended text,
 * the NQI icon, the audio and video icons and the automation ids. Other participants' icons use
 * the "Disabled" variants unless the static LocalParticipant is host or moderator.
 */
using DranoNex.ViewModels;
using RoomsHost.Common.Enums;
using RoomsHost.I18N;
using RoomsHost.Utils.Logger;
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace RoomsHost.UserControls.Touch.ParticipantList
{
    public partial class ParticipantItem : UserControl
    {
        /// <summary>
        /// Shared by every row. UpdateItem reads it to choose between the enabled and "Disabled"
        /// icon variants for other participants. While it is null, every other participant's icons
        /// are disabled.
        /// </summary>
        public static ParticipantItemData LocalParticipant { get; set; }

        /// <summary>
        /// This is the same object as DataContext, so the values UpdateItem writes reach this row's
        /// bindings.
        /// </summary>
        private ParticipantItemData data;
        /// <summary>
        /// Makes Init call ViewModel.Init only once, and makes Clean clean and dispose only a view
        /// model that this control initialized.
        /// </summary>
        private bool isInitViewModel = false;
        /// <summary>
        /// Prevents a second subscription, which would run Update twice for each participant
        /// notification.
        /// </summary>
        private bool isRegisterUpdateEvent = false;

        public event EventHandler AudioOperationEvent;

        public event EventHandler VideoOperationEvent;

        public ParticipantItem()
        {
            InitializeComponent();
        }

        public ParticipantItem(ParticipantItemData data)
            : this()
        {
            this.DataContext = data;
            this.data = data;
        }

        /// <summary>
        /// Does nothing when there is no data or view model. After the first successful call, later
        /// calls are no-ops.
        /// </summary>
        public void Init()
        {
            if (data == null || data.ViewModel == null)
            {
                return;
            }

            if (!isInitViewModel)
            {
                this.data.ViewModel.Init();
                this.isInitViewModel = true;
            }
        }

        /// <summary>
        /// Detaches both handlers whether or not they were registered. It then drops ViewModel, so
        /// later calls to Init, RegisterUpdateEvent, UnRegisterUpdateEvent and UpdateItem return
        /// early.
        /// </summary>
        public void Clean()
        {
            if (data == null || data.ViewModel == null)
            {
                return;
            }

            this.data.ViewModel.OnHeadShotUrlUpdated -= Participant_OnHeadShotUrlUpdated;
            this.data.ViewModel.OnParticipantUpdate -= Participant_OnParticipantUpdate;

            if (isInitViewModel)
            {
                this.data.ViewModel.Clean();

                this.data.ViewModel.Dispose();

                this.isInitViewModel = false;
            }

            this.data.ViewModel = null;
        }

        /// <summary>
        /// Recomputes every displayed value of this row from its view model.
        /// </summary>
        public void Update()
        {
            //更新数据
            UpdateItem(this.data);
        }

        /// <summary>
        /// Subscribes to headshot updates and then reads the current URL, so the row starts with
        /// the present headshot. It does not call Update itself, so the caller must trigger the
        /// first refresh.
        /// </summary>
        public void RegisterUpdateEvent()
        {
            if (this.isRegisterUpdateEvent || this.data == null || this.data.ViewModel == null)
            {
                return;
            }

            this.data.ViewModel.OnHeadShotUrlUpdated += Participant_OnHeadShotUrlUpdated;
            this.data.HeadshotUrl = this.data.ViewModel.getHeadshotUrl();

            this.data.ViewModel.OnParticipantUpdate += Participant_OnParticipantUpdate;

            this.isRegisterUpdateEvent = true;
        }
        public void UnRegisterUpdateEvent()
        {
            if (!this.isRegisterUpdateEvent || this.data == null ||  this.data.ViewModel == null)
            {
                return;
            }

            this.data.ViewModel.OnHeadShotUrlUpdated -= Participant_OnHeadShotUrlUpdated;

            this.data.ViewModel.OnParticipantUpdate -= Participant_OnParticipantUpdate;

            this.isRegisterUpdateEvent= false ;
        }

        /// <summary>
        /// Every participant change reruns the full UpdateItem recomputation.
        /// </summary>
        private void Participant_OnParticipantUpdate()
        {
            Update();
        }

        /// <summary>
        /// Only the headshot URL changes here. No other field is recomputed.
        /// </summary>
        void Participant_OnHeadShotUrlUpdated(string headurl)
        {
            this.data.HeadshotUrl = headurl;
        }

        /// <summary>
        /// For the local participant, the icon flips at once from the current IsAudioMute, and the
        /// desired state is published. IsAudioMute itself stays unchanged until the next
        /// UpdateItem. For example, when IsAudioMute is false, the icon becomes MicMuteImage and
        /// the event carries true. AudioOperationEvent is raised for every row, including the local
        /// one.
        /// </summary>
        private void AudioStatus_Click(object sender, RoutedEventArgs e)
        {
            Log.Instance.Debug("[ParticipantItem] Tap audio button.");
            if (this.data.IsMe)
            {
                this.UpdateAudioStatus(!this.data.IsAudioMute);
                Event.RoomsEventManager.Publish(new Event.RoomsEvent(Event.RoomsEventType.TUC_VOICE_CLICK, !this.data.IsAudioMute));
            }
            this.AudioOperationEvent?.Invoke(sender, e);
        }

        /// <summary>
        /// Works like AudioStatus_Click, using IsVideoMute, the plain camera icons and
        /// TUC_VIDEO_CLICK.
        /// </summary>
        private void VideoStatus_Click(object sender, RoutedEventArgs e)
        {
            Log.Instance.Debug("[ParticipantItem] Tap video button.");
            if (this.data.IsMe)
            {
                this.UpdateVideoStatus(!this.data.IsVideoMute);
                Event.RoomsEventManager.Publish(new Event.RoomsEvent(Event.RoomsEventType.TUC_VIDEO_CLICK, !this.data.IsVideoMute));
            }
            this.VideoOperationEvent?.Invoke(sender, e);
        }

        /// <summary>
        /// Chooses only between the plain mic icons. It leaves IsAudioMute, AudioAutoId and the
        /// dial-in, locked and disabled variants untouched.
        /// </summary>
        public void UpdateAudioStatus(bool isMute)
        {
            this.data.AudioStatusImage = Utils.Extension.ResourceUtil.GetDrawingImageResource(isMute ? DrawingImageResourceKey.MicMuteImage : DrawingImageResourceKey.MicUnmuteImage);
        }

        /// <summary>
        /// Chooses only between the plain camera icons. It leaves IsVideoMute and VideoAutoId
        /// untouched.
        /// </summary>
        public void UpdateVideoStatus(bool isMute)
        {
            this.data.VideoStatusImage = Utils.Extension.ResourceUtil.GetDrawingImageResource(isMute ? DrawingImageResourceKey.VMuteImage : DrawingImageResourceKey.VUnmuteImage);
        }

        /// <summary>
        /// Because it is static, it can refresh a data object that has no control. Each value is
        /// read from the view model and written onto data.
        /// </summary>
        public static void UpdateItem(ParticipantItemData data)
        {
            //更新数据
            if (data == null || data.ViewModel == null)
            {
                return;
            }

            data.Name = data.ViewModel.getName();
            data.IsMe = data.ViewModel.isMe();
            data.InitialsAvatarName = data.ViewModel.getInitialsAvatarName();
            data.HeadshotColor = data.ViewModel.getHeadshotColor();
            data.IsDialIn = data.ViewModel.isDailIn();
            data.IsRoomExtension = data.ViewModel.isRoomExtension();
            data.IsHost = data.ViewModel.isHost();
            data.IsModerator = data.ViewModel.isModerator();
            data.IsGuest = data.ViewModel.isGuest();
            data.IsOnHold = data.ViewModel.isOnHold();

            // Builds the name plus role suffix, with no space before "(". If Name is N and the
            // participant is both host and me, the result is "N(Host, Me)" using the localized
            // texts. If the participant is neither, the result is just "N".
            StringBuilder text = new StringBuilder();
            // add host content
            if (data.IsHost)
            {
                text.Append($"({I18N.I18NKeys.ParticipantsListHostText.GetLocalizationString()}");
            }

            // add me content
            if (data.IsMe)
            {
                text.Append(text.Length == 0 ? $"({I18N.I18NKeys.ParticipantsListMeText.GetLocalizationString()}" : $", {I18N.I18NKeys.ParticipantsListMeText.GetLocalizationString()}");
            }

            if (text.Length > 0)
            {
                text.Append(")");
            }

            text.Insert(0, data.Name);
            data.NameText = text.ToString();

            // The builder is reused for the extended line. Guest comes first, then either screen
            // sharing or on hold, with sharing taking precedence. A guest on hold gets "Guest, On
            // hold".
            text.Clear();
            // add guest content
            if (data.IsGuest)
            {
                text.Append(I18N.I18NKeys.ParticipantsListGuestText.GetLocalizationString());
            }

            // add screen sharing w/ priorty
            if (data.ViewModel.isScreenSharing())
            {
                text.Append((text.Length > 0 ? ", " : "") + I18N.I18NKeys.ParticipantsListScreenSharingText.GetLocalizationString());
            }
            // add on hold if not sharing
            else if (data.IsOnHold)
            {
                text.Append((text.Length > 0 ? ", " : "") + I18N.I18NKeys.ParticipantsListOnHoldText.GetLocalizationString());
            }

            //extended content
            data.ExtendText = text.ToString();
            data.ExtendTextVisibility = string.IsNullOrEmpty(data.ExtendText) ? Visibility.Collapsed : Visibility.Visible;
            // The name style switches to the variant that leaves room for the extended line
            // whenever that line is non-empty.
            data.NameTextStyle = string.IsNullOrEmpty(data.ExtendText) ? Utils.Extension.ResourceUtil.GetStyleResource(StyleResourceKey.ParticipantNameText) : Utils.Extension.ResourceUtil.GetStyleResource(StyleResourceKey.ParticipantNameWithExtendText);

            //---------------------------------------------
            // NQI
            DrawingImageResourceKey resourceKey = DrawingImageResourceKey.None;
            // Only Poor and Disconnected show an icon. Any other status collapses the icon and
            // keeps the wide name width. The automation id comes from the key, so None yields
            // "PI_N_Good".
            data.NqiStatus = data.ViewModel.getNqiStatus();
            switch (data.NqiStatus)
            {
                case DranoNex.ENqiStatus.Poor:
                    resourceKey = DrawingImageResourceKey.ParticipantNqiPoor; //NQI
                    break;
                case DranoNex.ENqiStatus.Disconnected:
                    resourceKey = DrawingImageResourceKey.ParticipantNqiDisconnect; //NQI
                    break;
                default:
                    data.NqiStatusVisibility = Visibility.Collapsed;
                    resourceKey = DrawingImageResourceKey.None;
                    break;
            }
            data.NqiAutoId = GetNqiAutomationId(resourceKey);
            if (resourceKey != DrawingImageResourceKey.None)
            {
                data.NqiStatusVisibility = Visibility.Visible;
                data.NqiStatusImage = Utils.Extension.ResourceUtil.GetDrawingImageResource(resourceKey);
                data.NameTextWidth = Utils.Extension.ResourceUtil.GetDoubleValueResource(DoubleResourceKey.ParticipantListNarrowNameWidth);
            }
            else
            {
                data.NameTextWidth = Utils.Extension.ResourceUtil.GetDoubleValueResource(DoubleResourceKey.ParticipantListWideNameWidth);
            }

            //---------------------------------------------
            // Audio status
            resourceKey = DrawingImageResourceKey.None;

            // While the audio device is disconnected, resourceKey stays None, and AudioAutoId and
            // AudioStatusImage keep their earlier values. Otherwise the priority is locked, then
            // dial-in, then the ordinary mic.
            data.IsAudioDisconnected = data.ViewModel.isAudioDeviceDisconnected();
            data.IsAudioMute = data.ViewModel.isAudioMute();

            if (!data.IsAudioDisconnected)
            {
                if (data.ViewModel.isAudioLocked())
                {
                    resourceKey = data.IsDialIn ? DrawingImageResourceKey.DialInMicLockImage : DrawingImageResourceKey.MicLockImage;
                }
                else if (data.IsDialIn)
                {
                    resourceKey = data.IsAudioMute ? DrawingImageResourceKey.DialInMuteImage : DrawingImageResourceKey.DialInUnmuteImage;
                }
                else
                {
                    resourceKey = data.IsAudioMute ? DrawingImageResourceKey.MicMuteImage : DrawingImageResourceKey.MicUnmuteImage;
                }

                // The automation id is taken before the "Disabled" suffix is applied, so it
                // reflects mute or lock state rather than permission.
                data.AudioAutoId = GetAudioAutomationId(resourceKey);

                // For other participants the key name gets "Disabled" appended unless the local
                // participant is host or moderator, and the result is parsed back. For example,
                // MicMuteImage becomes MicMuteImageDisabled. Enum.Parse throws when no member has
                // that name, so each key chosen above needs a Disabled-suffixed member.
                if (!data.IsMe)
                {
                    string imageSourceName = resourceKey.ToString();
                    imageSourceName += (LocalParticipant != null && (LocalParticipant.IsHost || LocalParticipant.IsModerator) ? "" : "Disabled");
                    resourceKey = (DrawingImageResourceKey)Enum.Parse(typeof(DrawingImageResourceKey), imageSourceName);
                }

                data.AudioStatusImage = Utils.Extension.ResourceUtil.GetDrawingImageResource(resourceKey);
            }

            //---------------------------------------------
            // Video status
            resourceKey = DrawingImageResourceKey.None;

            // Mirrors the audio block: disconnected leaves the old image and id, and locked takes
            // precedence over mute.
            data.IsVideoDisconnected = data.ViewModel.isVideoDeviceDisconnected();
            data.IsVideoMute = data.ViewModel.isVideoMute();

            if (!data.IsVideoDisconnected)
            {
                if (data.ViewModel.isVideoLocked())
                {
                    resourceKey = DrawingImageResourceKey.VLockImage;
                }
                else
                {
                    resourceKey = data.IsVideoMute ? DrawingImageResourceKey.VMuteImage : DrawingImageResourceKey.VUnmuteImage;
                }

                data.VideoAutoId = GetVideoAutomationId(resourceKey);

                if (!data.IsMe)
                {
                    string imageSourceName = resourceKey.ToString();
                    imageSourceName += (LocalParticipant != null && (LocalParticipant.IsHost || LocalParticipant.IsModerator) ? "" : "Disabled");
                    resourceKey = (DrawingImageResourceKey)Enum.Parse(typeof(DrawingImageResourceKey), imageSourceName);
                }

                data.VideoStatusImage = Utils.Extension.ResourceUtil.GetDrawingImageResource(resourceKey);
            }

            // This runs after the icons are chosen. Being on hold therefore overrides only the two
            // disconnected flags, and the icons still reflect the view model's device state.
            if (data.IsOnHold)
            {
                data.IsAudioDisconnected = true;
                data.IsVideoDisconnected = true;
            }

            Log.Instance.Debug("[ParticipantList] UpdateItem, " + data?.ToString());
        }

        /// <summary>
        /// Any key other than the two NQI icons, including None, maps to "PI_N_Good". The initial
        /// value is always overwritten.
        /// </summary>
        private static string GetNqiAutomationId(DrawingImageResourceKey resourceKey)
        {
            string nqiAutoId = "PI_NqiStatus";
            switch (resourceKey)
            {
                case DrawingImageResourceKey.ParticipantNqiPoor:
                    nqiAutoId = "PI_N_Poor";
                    break;
                case DrawingImageResourceKey.ParticipantNqiDisconnect:
                    nqiAutoId = "PI_N_Disconnect";
                    break;
                default:
                    nqiAutoId = "PI_N_Good";
                    break;
            }

            return nqiAutoId;
        }

        /// <summary>
        /// Keys outside the six audio icons keep the generic "PI_AudioStatus".
        /// </summary>
        private static string GetAudioAutomationId(DrawingImageResourceKey resourceKey)
        {
            string audioAutoId = "PI_AudioStatus";
            switch (resourceKey)
            {
                case DrawingImageResourceKey.DialInMicLockImage:
                    audioAutoId = "PI_A_DialInLock";
                    break;
                case DrawingImageResourceKey.MicLockImage:
                    audioAutoId = "PI_A_MicLock";
                    break;
                case DrawingImageResourceKey.DialInMuteImage:
                    audioAutoId = "PI_A_DialInMute";
                    break;
                case DrawingImageResourceKey.DialInUnmuteImage:
                    audioAutoId = "PI_A_DialInUnmute";
                    break;
                case DrawingImageResourceKey.MicMuteImage:
                    audioAutoId = "PI_A_MicMute";
                    break;
                case DrawingImageResourceKey.MicUnmuteImage:
                    audioAutoId = "PI_A_MicUnmute";
                    break;
            }

            return audioAutoId;
        }

        /// <summary>
        /// Keys outside the three camera icons keep the generic "PI_VideoStatus".
        /// </summary>
        private static string GetVideoAutomationId(DrawingImageResourceKey resourceKey)
        {
            string videoAutoId = "PI_VideoStatus";
            switch (resourceKey)
            {
                case DrawingImageResourceKey.VLockImage:
                    videoAutoId = "PI_V_Lock";
                    break;
                case DrawingImageResourceKey.VMuteImage:
                    videoAutoId = "PI_V_Mute";
                    break;
                case DrawingImageResourceKey.VUnmuteImage:
                    videoAutoId = "PI_V_Unmute";
                    break;
            }

            return videoAutoId;
        }
    }
}
