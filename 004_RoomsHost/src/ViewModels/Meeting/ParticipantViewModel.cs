using CommunityToolkit.Mvvm.Messaging;
using DranoNex;
using RoomsHost.Common.Extensions;
using RoomsHost.Common.UIControllers;
using RoomsHost.Event;
using RoomsHost.I18N;
using RoomsHost.Common.Enums;
using RoomsHost.UserControls.AudioIndicator;
using RoomsHost.Utils;
using RoomsHost.Utils.Logger;
using RoomsHost.Utils.Render.RenderElements;
using RoomsHost.Utils.Render.VideoViewPorts;
using System;
using RoomsHost.Common.Services;
using Color = System.Windows.Media.Color;

namespace RoomsHost.ViewModels.Meeting
{
    public class ParticipantViewModel : ViewModelBase<UIParticipantViewModel, IParticipantViewModel>
    {
        private const string AudioConnectionStateLogTag = "[AudioConnectionState]";
        private DranoNex.EAudioStatus _audioStatus;
        private RoomsHost.Common.Enums.AudioConnectionState _audioConnectionState;
        private ViewType _viewName = ViewType.LargeView;
        private bool _isMute;
        private string displayName = string.Empty;
        private string headshotUrl = string.Empty;
        private string initialsAvatarName = string.Empty;
        private long headshotColorIndex = 0;
        private bool isDailIn = false;
        private bool isHighlight = false;
        private RoomsHost.Common.Enums.NqiStatus actualNqiStatus = RoomsHost.Common.Enums.NqiStatus.None;
        private bool isRoomExtension = false;
        private bool isWebinarSpeaker = false;
        protected RoomsHost.Common.Enums.NqiStatus nqiStatus = RoomsHost.Common.Enums.NqiStatus.None;
        /// <summary>
        /// Static, so every participant view model shares one room connection status. Whichever
        /// instance handles the event first updates it for all, and a newly created view model
        /// starts from the last status any instance received.
        /// </summary>
        private static EMeetingRoomConnectionStatus roomConnectionStatus = EMeetingRoomConnectionStatus.Connected;
        private bool hasReceivedAvailableNqi = false;
        protected ParticipantIndicatorEventArgs participantIndicatorEventArgs;

        public ParticipantViewModel(IParticipantViewModel viewModel)
                : base(viewModel)
        {
        }

        /// <summary>
        /// Defaults to "UnSet" so that log entries from view models without a token can still be
        /// told apart.
        /// </summary>
        public string TransToken { get; set; } = "UnSet";
        /// <summary>
        /// The token is appended to the base keyword, so log lines from participants that share a
        /// name can be told apart.
        /// </summary>
        public override string KeyWord => base.KeyWord + ",TransToken=" + TransToken + ",";
        public ReactionsViewModel ReactionsViewModel { get; } = new ReactionsViewModel();
        public ViewType ViewName
        {
            get => _viewName;
            set
            {
                // A single log transaction covers both the property change and the reactions
                // update, so their log entries can be correlated.
                RoomsHost.Utils.Logger.LogTransInfo logTransInfo = new ();
                this.OnPropertyChanged(ref _viewName, value, nameof(ViewName));
                this.LogInfo($"ViewName={ViewName}", logTransInfo);
                // Reactions are laid out per view type, so they must follow every ViewName change.
                ReactionsViewModel.UpdateViewName(logTransInfo, _viewName);
            }
        }

        public bool IsMute
        {
            get => _isMute;
            set
            {
                _isMute = value;
                OnPropertyChanged();
            }
        }

        public DranoNex.EAudioStatus AudioStatus
        {
            get => _audioStatus;
            set
            {
                _audioStatus = value;
                OnPropertyChanged();
            }
        }

        public RoomsHost.Common.Enums.AudioConnectionState AudioConnectionState
        {
            get => _audioConnectionState;
            set
            {
                // The equality check skips the notification when the state repeats; connection
                // events can arrive more than once with the same value.
                if (_audioConnectionState == value)
                {
                    return;
                }

                this.OnPropertyChanged(ref _audioConnectionState, value, nameof(AudioConnectionState));
            }
        }

        public long ModelId { get; private set; }

        public string PId { get; private set; }

        /// <summary>
        /// Only the local participant's self-view is mirrored by default; subclasses may override
        /// this.
        /// </summary>
        public virtual bool NeedFlipHorizontally => IsMe;

        /// <summary>
        /// These queries read the controller live and fall back to false when it is null.
        /// </summary>
        public bool IsMe => ViewModelController?.isMe() ?? false;

        public bool IsAvaDelegate => ViewModelController?.isAvaDelegate() ?? false;

        public bool IsScreenSharing => ViewModelController?.isScreenSharing() ?? false;

        public bool IsWhiteboardSharing => ViewModelController?.isWhiteboardSharing() ?? false;

        public bool IsShare { get; set; }

        public bool IsDailIn
        {
            get => isDailIn;
            set => this.OnPropertyChanged(ref isDailIn, value, nameof(IsDailIn));
        }

        public bool IsRoomExtension
        {
            get => isRoomExtension;
            set => this.OnPropertyChanged(ref isRoomExtension, value, nameof(IsRoomExtension));
        }

        public string HeadshotUrl
        {
            get => headshotUrl;
            set => this.OnPropertyChanged(ref headshotUrl, value, nameof(HeadshotUrl));
        }

        public virtual RoomsHost.Common.Enums.NqiStatus NqiStatus
        {
            get => nqiStatus;
            set
            {
                nqiStatus = value;
                this.OnPropertyChanged(ref nqiStatus, value, nameof(NqiStatus));
            }
        }

        public bool HasReceivedAvailableNqi
        {
            get => hasReceivedAvailableNqi;
            private set
            {
                // The equality check keeps the latch from notifying again once it is already true.
                if (hasReceivedAvailableNqi == value)
                {
                    return;
                }

                this.OnPropertyChanged(ref hasReceivedAvailableNqi, value, nameof(HasReceivedAvailableNqi));
            }
        }

        public long HeadshotColorIndex
        {
            get => headshotColorIndex;
            set => this.OnPropertyChanged(ref headshotColorIndex, value, nameof(HeadshotColorIndex));
        }

        /// <summary>
        /// Only English letters and digits are accepted. Anything else becomes empty and is logged,
        /// so the avatar shows no initials rather than unsupported glyphs.
        /// </summary>
        public string InitialsAvatarName
        {
            get => initialsAvatarName;
            set
            {
                initialsAvatarName = value;
                if (!StringHelper.IsEnglishLettersAndNumbers(initialsAvatarName))
                {
                    initialsAvatarName = string.Empty;
                    this.LogError($"DisplayName={DisplayName4Log},InitialsAvatarName={initialsAvatarName},UnSupported");
                }
                OnPropertyChanged();
            }
        }

        public bool IsHighlight
        {
            get => isHighlight;
            set
            {
                // The previous value is captured so that the automation id update and
                // OnIsHighlightChanged fire only on a real change, not when the same value is
                // assigned again.
                var oldValue = isHighlight;

                this.OnPropertyChanged(ref isHighlight, value, nameof(IsHighlight));

                if (oldValue != isHighlight)
                {
                    UpdateControlAutomationId();

                    this.OnIsHighlightChanged?.Invoke(this, isHighlight);
                }
            }
        }

        public event EventHandler<bool> OnIsHighlightChanged;

        public bool IsWebinarSpeaker
        {
            get => isWebinarSpeaker;
            set => this.OnPropertyChanged(ref isWebinarSpeaker, value, nameof(IsWebinarSpeaker));
        }

        public string DisplayName
        {
            get => displayName;
            set
            {
                // IndicatorDisplayName is derived from DisplayName, so it must be raised as well,
                // or the indicator keeps the old name.
                this.OnPropertyChanged(ref displayName, value, nameof(DisplayName));
                // 通知UI刷新displayName for indicator
                this.OnPropertyChanged(nameof(IndicatorDisplayName));
            }
        }

        /// <summary>
        /// For the delegate, the name goes through the localized suffix format; for anyone else,
        /// the name is used as is.
        /// </summary>
        public string IndicatorDisplayName => IsAvaDelegate ? I18NKeys.AvaParticipantNameSuffix.GetLocalizationString(DisplayName) : DisplayName;

        public string DisplayName4Log => DisplayName.SensitiveDesensitization();

        private string PId4Log => PId.SensitiveDesensitization();

        private string ParticipantAudioStateIdentity4Log => $"DisplayName={DisplayName4Log}," +
               $"ViewName={ViewName}," +
               $"ModelId={ModelId}," +
               $"PId={PId4Log}";

        private string CachedAudioState4Log => $"AudioStatus={AudioStatus}," +
               $"IsMute={IsMute}," +
               $"ActualNqiStatus={actualNqiStatus}," +
               $"NqiStatus={NqiStatus}," +
               $"HasReceivedAvailableNqi={HasReceivedAvailableNqi}," +
               $"RoomConnectionStatus={roomConnectionStatus}," +
               $"ShowRoomConnecting={ShowRoomConnecting}";

        private string GetControllerAudioStateIdentity4Log(UIParticipantViewModel viewModelSource) => $"ControllerModelId={viewModelSource.getModelId()}," +
               $"ControllerPId={viewModelSource.getPid().SensitiveDesensitization()}";

        public bool IsMobileUser => ViewModelController?.getIsMobileUser() ?? false;

        public bool ShowReconnecting
        {
            get
            {
                // The delegate never shows a reconnect banner, and the controller is not queried
                // for it.
                if (IsAvaDelegate)
                {
                    return false;
                }

                bool ret = false;
                String name = String.Empty;
                // Without a controller this reports false and logs a warning, so the tile does not
                // show a reconnect banner.
                if (!CheckViewModelSouceIsNull())
                {
                    name = ViewModelController.getName();
                    ret = ViewModelController.getMediaReconnection();
                    this.LogInfo($"name: {name.SensitiveDesensitization()}, getMediaReconnection:{ret}");
                    return ret;
                }

                this.LogWarn("return false; ViewModelSouce Is Null");
                return ret;
            }
        }

        /// <summary>
        /// True only for the local tile, never for the assistant delegate, and for any room status
        /// other than Connected, including transitional ones.
        /// </summary>
        public bool ShowRoomConnecting => !IsAvaDelegate && IsMe && roomConnectionStatus != EMeetingRoomConnectionStatus.Connected;

        public event EventHandler<ParticipantIndicatorEventArgs> OnParticipantIndicatorArgsChanged;

        public event EventHandler<string> OnAutomationIdUpdated;

        /// <summary>
        /// Identity comes from the source here, before OnInit or OnStarted, so the logs and
        /// IsTheSameParticipant have a PId from the start.
        /// </summary>
        protected override void OnSetViewModelSource(IParticipantViewModel viewModelSource)
        {
            base.OnSetViewModelSource(viewModelSource);
            ModelId = viewModelSource.getModelId();
            PId = viewModelSource.getPid();
            DisplayName = viewModelSource.getName();
        }

        /// <summary>
        /// Every handler added in OnInit is removed here before base cleanup. The controller holds
        /// delegates to this instance, so a handler left subscribed would keep it alive and keep
        /// updating it.
        /// </summary>
        protected override void OnClean(RoomsHost.Utils.Logger.LogTransInfo logTransInfo)
        {
            ViewModelController.OnAudioConnectionStateUpdate -= OnAudioConnectionStateUpdate;
            ViewModelController.OnHeadShotUrlUpdated -= OnHeadShotUrlUpdated;
            ViewModelController.OnInitialsAvatarName -= OnInitialsAvatarNameUpdated;
            ViewModelController.OnAudioUpdate -= OnAudioUpdate;
            ViewModelController.OnName -= OnNameUpdated;
            ViewModelController.OnNqiDataUpdate -= OnNqiDataUpdate;
            ViewModelController.OnUpdateReactionFeedback -= OnUpdateReactionFeedback;
            ViewModelController.OnUpdateReactionFeeling -= OnUpdateReactionFeeling;
            ViewModelController.OnIsMobileUser -= OnIsMobileUserUpdated;
            ViewModelController.OnIsRoomExtensionUpdated -= OnIsRoomExtensionUpdated;
            // The room connection handler is registered against this instance, so it is removed by
            // instance and event type.
            RoomsEventManager.RemoveHandler(this, RoomsEventType.ON_MEETING_ROOM_CONNECTION_CHANGED);
            base.OnClean(logTransInfo);
        }

        /// <summary>
        /// Defaults are read after base start, once OnInit has wired the handlers. An event that
        /// arrives between the two steps is then overwritten by a fresh read.
        /// </summary>
        protected override void OnStarted(RoomsHost.Utils.Logger.LogTransInfo logTransInfo)
        {
            base.OnStarted(logTransInfo);
            this.GetAllDefalutValue(logTransInfo);
        }

        protected override void OnInit(RoomsHost.Utils.Logger.LogTransInfo logTransInfo)
        {
            base.OnInit(logTransInfo);
            ViewModelController.OnHeadShotUrlUpdated += OnHeadShotUrlUpdated;
            ViewModelController.OnInitialsAvatarName += OnInitialsAvatarNameUpdated;
            ViewModelController.OnAudioUpdate += OnAudioUpdate;
            ViewModelController.OnName += OnNameUpdated;
            ViewModelController.OnNqiDataUpdate += OnNqiDataUpdate;
            ViewModelController.OnUpdateReactionFeeling += OnUpdateReactionFeeling;
            ViewModelController.OnUpdateReactionFeedback += OnUpdateReactionFeedback;
            ViewModelController.OnIsMobileUser += OnIsMobileUserUpdated;
            ViewModelController.OnIsRoomExtensionUpdated += OnIsRoomExtensionUpdated;
            ViewModelController.OnAudioConnectionStateUpdate += OnAudioConnectionStateUpdate;
            RoomsEventManager.AddHandler<EMeetingRoomConnectionStatus>(this, RoomsEventType.ON_MEETING_ROOM_CONNECTION_CHANGED, this.OnRoomConnectionStatusUpdated);
        }

        /// <summary>
        /// Pulls every current value from the controller once the view model has started. Event
        /// handlers deliver only later changes, so without this the tile would show defaults until
        /// the next event. A null controller gives false, empty or zero values, and the audio
        /// connection state falls back to Connected.
        /// </summary>
        private void GetAllDefalutValue(LogTransInfo logTransInfo)
        {
            RoomsHost.Utils.Logger.LogTransInfo subLogTransInfo = new LogTransInfo(logTransInfo);
            this.LogInfo("Start", subLogTransInfo);
            UIParticipantViewModel viewModelSource = this.ViewModelController;
            IsDailIn = viewModelSource?.isDailIn() ?? false;
            IsRoomExtension = viewModelSource?.isRoomExtension() ?? false;
            HeadshotUrl = viewModelSource?.getHeadshotUrl() ?? string.Empty;
            HeadshotColorIndex = viewModelSource?.getHeadshotColor() ?? 0;
            InitialsAvatarName = viewModelSource?.getInitialsAvatarName() ?? string.Empty;
            DisplayName = viewModelSource?.getName() ?? string.Empty;
            ReactionsViewModel.UpdateParticipantName(subLogTransInfo, DisplayName);
            ModelId = viewModelSource?.getModelId() ?? 0;
            var rawNqiStatus = viewModelSource?.getNqiStatus() ?? DranoNex.ENqiStatus.Unset;
            // The latch is checked on the raw status, before conversion. A status that is hidden
            // for the local participant still counts as received.
            UpdateHasReceivedAvailableNqi(rawNqiStatus);
            this.actualNqiStatus = ConvertNqi(rawNqiStatus);
            // actualNqiStatus keeps the converted value even for the delegate. Only the bound
            // NqiStatus is forced to None, which lets the logs show both.
            NqiStatus = IsAvaDelegate ? RoomsHost.Common.Enums.NqiStatus.None : this.actualNqiStatus;
            AudioConnectionState = IsAvaDelegate ? RoomsHost.Common.Enums.AudioConnectionState.Connected : GetAudioConnectionStateFromController(viewModelSource, "GetAllDefaultValue", subLogTransInfo);
            IsWebinarSpeaker = viewModelSource?.isWebinarSpeaker() ?? false;

            // This step runs before SetIndicatorToRender below, so the indicator snapshot carries
            // the fresh mute and audio values.
            UpdateAudioStatus();
            var feedbackType = RoomsHost.Common.Enums.EFeedbackType.None;
            var feelingStr = string.Empty;
            if (IsAvaDelegate)
            {
                ReactionsViewModel.HideReactions(subLogTransInfo);
            }
            else
            {
                feedbackType = ReactionsEnumHelper.GetFeedbackType(ViewModelController?.getReactionFeedback() ?? DranoNex.EReactionAction.None);
                ReactionsViewModel.UpdateReactionFeedback(subLogTransInfo, feedbackType);
                feelingStr = ViewModelController?.getReactionFeeling() ?? string.Empty;
                ReactionsViewModel.UpdateReactionFeeling(subLogTransInfo, feelingStr);
            }
            // ShowReconnecting calls the controller and logs on every read, so it is raised here
            // instead of being cached.
            OnPropertyChanged(nameof(ShowReconnecting));
            SetIndicatorToRender();
            UpdateControlAutomationId();

            this.LogInfo($"End," +
                $"{nameof(IsDailIn)}={IsDailIn}," +
                $"{nameof(IsRoomExtension)}={IsRoomExtension}," +
                $"{nameof(HeadshotUrl)}={HeadshotUrl?.UrlDesensitization()}," +
                $"{nameof(HeadshotColorIndex)}={HeadshotColorIndex}," +
                $"{nameof(InitialsAvatarName)}={InitialsAvatarName}," +
                $"{nameof(IsWebinarSpeaker)}={IsWebinarSpeaker}," +
                $"{nameof(DisplayName)}={DisplayName4Log}," +
                $"{nameof(IsMute)}={IsMute}," +
                $"{nameof(AudioStatus)}={AudioStatus}," +
                $"{nameof(ModelId)}={ModelId}," +
                $"{nameof(PId)}={PId4Log}," +
                $"RawNqiStatus={rawNqiStatus}," +
                $"ActualNqiStatus={actualNqiStatus}," +
                $"{nameof(NqiStatus)}={NqiStatus}," +
                $"{nameof(AudioConnectionState)}={AudioConnectionState}," +
                $"RoomConnectionStatus={roomConnectionStatus}," +
                $"FeedbackType={feedbackType}," +
                $"FeelingType={feelingStr}"
                , subLogTransInfo);
        }

        public virtual void SetIndicatorToRender()
        {
            // The arguments are rebuilt from scratch on every call, so each event sends a full
            // snapshot and never a partial update. The delegate always gets no audio, no network
            // quality, a connected audio state and no reconnect banner, whatever the controller
            // reports.
            participantIndicatorEventArgs = new ()
            {
                DisplayName = IndicatorDisplayName,
                AudioStatus = IsAvaDelegate ? RoomsHost.UserControls.AudioIndicator.AudioStatus.Noaudio : (RoomsHost.UserControls.AudioIndicator.AudioStatus)AudioStatus,
                NqiStatus = IsAvaDelegate ? NqiStatus.None : NqiStatus,
                AudioConnectionState = IsAvaDelegate ? AudioConnectionState.Connected : AudioConnectionState,
                IsLocal = IsMe,
                IsShare = IsShare,
                ShowReconnecting = !IsAvaDelegate && ShowReconnecting,
                ShowRoomConnecting = ShowRoomConnecting,
            };
            // ShowReconnecting and ShowRoomConnecting are computed properties with no backing
            // field, so bindings refresh only when they are raised explicitly like this.
            OnPropertyChanged(nameof(ShowReconnecting));
            OnPropertyChanged(nameof(ShowRoomConnecting));

            // In FitView, a participant who is screen or whiteboard sharing has network quality
            // cleared on the indicator only. The NqiStatus property keeps its value.
            if (ShouldHidePresenterNqiInThumbnail(participantIndicatorEventArgs))
            {
                participantIndicatorEventArgs.NqiStatus = NqiStatus.None;
            }

            // Subscribers get the same args instance that is also kept in
            // participantIndicatorEventArgs. Subclasses may replace it through this virtual
            // method.
            this.ParticipantIndicatorArgsChanged(participantIndicatorEventArgs);
        }

        protected void ParticipantIndicatorArgsChanged(ParticipantIndicatorEventArgs participantIndicatorEventArgs)
        {
            this.OnParticipantIndicatorArgsChanged?.Invoke(this, participantIndicatorEventArgs);
        }
        private bool ShouldHidePresenterNqiInThumbnail(ParticipantIndicatorEventArgs participantIndicatorEventArgs)
        {
            return this.ViewName == ViewType.FitView && this.IsPresenter();
        }

        protected bool IsPresenter()
        {
            return IsScreenSharing || IsWhiteboardSharing;
        }

        /// <summary>
        /// With the video refresh look-and-feel flag on, SendingNoSignal on the local participant
        /// is shown as Hidden. Every other status passes through the extension conversion
        /// unchanged.
        /// </summary>
        public virtual RoomsHost.Common.Enums.NqiStatus ConvertNqi(DranoNex.ENqiStatus status)
        {
            var convertedNqiStatus = status.ConvertNqi();
            if (convertedNqiStatus == RoomsHost.Common.Enums.NqiStatus.SendingNoSignal && IsMe && CommonServiceCenter.RoomsFeatureFlagService.IsEnableVideoRefreshLookFeel.Value)
            {
                convertedNqiStatus = RoomsHost.Common.Enums.NqiStatus.Hidden;
            }
            return convertedNqiStatus;
        }

        /// <summary>
        /// One-way latch. Once an available status (Excellent, Good, Poor or None) has been seen,
        /// it stays true for the life of this view model, even if later statuses are Unset or
        /// unavailable.
        /// </summary>
        private void UpdateHasReceivedAvailableNqi(DranoNex.ENqiStatus status)
        {
            if (HasReceivedAvailableNqi || !IsAvailableNqi(status))
            {
                return;
            }

            HasReceivedAvailableNqi = true;
        }

        /// <summary>
        /// Unset and any other value not listed here count as not yet received.
        /// </summary>
        private static bool IsAvailableNqi(DranoNex.ENqiStatus status)
        {
            return status == DranoNex.ENqiStatus.Excellent ||
                   status == DranoNex.ENqiStatus.Good ||
                   status == DranoNex.ENqiStatus.Poor ||
                   status == DranoNex.ENqiStatus.None;
        }

        private void RefreshRoomConnectionStatus()
        {
            RoomsHost.Utils.Logger.LogTransInfo subLogTransInfo = new();

            this.LogInfo(
                $"Start," +
                $"{nameof(DisplayName)}={DisplayName4Log}," +
                $"{nameof(ViewName)}={ViewName}," +
                $"{nameof(IsMe)}={IsMe}," +
                $"RoomConnectionStatus={roomConnectionStatus}," +
                $"ActualNqiStatus={actualNqiStatus}," +
                $"{nameof(NqiStatus)}={NqiStatus}," +
                $"{nameof(ShowRoomConnecting)}={ShowRoomConnecting}",
                subLogTransInfo);

            OnPropertyChanged(nameof(ShowRoomConnecting));
            SetIndicatorToRender();
            UpdateControlAutomationId();
            this.LogInfo(
                $"End," +
                $"{nameof(DisplayName)}={DisplayName4Log}," +
                $"{nameof(ViewName)}={ViewName}," +
                $"{nameof(NqiStatus)}={NqiStatus}," +
                $"RoomConnectionStatus={roomConnectionStatus}," +
                $"{nameof(ShowRoomConnecting)}={ShowRoomConnecting}",
                subLogTransInfo);
        }

        /// <summary>
        /// The delegate always reads as unmuted with no audio and a connected audio state, whatever
        /// the controller reports. OnAudioStatusUpdate still runs on both paths, so subclasses see
        /// every update.
        /// </summary>
        private void UpdateAudioStatus()
        {
            if (IsAvaDelegate)
            {
                IsMute = false;
                AudioStatus = DranoNex.EAudioStatus.Noaudio;
                AudioConnectionState = RoomsHost.Common.Enums.AudioConnectionState.Connected;
                OnAudioStatusUpdate(AudioStatus);
                return;
            }

            IsMute = ViewModelController?.isMute() ?? false;
            AudioStatus = ViewModelController?.getAudioStatus() ?? DranoNex.EAudioStatus.Noaudio;
            OnAudioStatusUpdate(AudioStatus);
        }

        /// <summary>
        /// Hook for subclasses. It runs after IsMute and AudioStatus have been assigned.
        /// </summary>
        protected virtual void OnAudioStatusUpdate(EAudioStatus audioStatus)
        {
        }

        private void UpdateControlAutomationId()
        {
            // Carries an empty string, so listeners must rebuild the automation id from current
            // state rather than reading it from the argument.
            this.OnAutomationIdUpdated?.Invoke(this, string.Empty);
        }

        /// <summary>
        /// The converted state is computed before assignment so that the log can show the previous
        /// and new values together. The delegate is pinned to Connected.
        /// </summary>
        private void OnAudioConnectionStateUpdate(EAudioConnectionState state)
        {
            RoomsHost.Utils.Logger.LogTransInfo logTransInfo = new ();
            RoomsHost.Common.Enums.AudioConnectionState previousState = AudioConnectionState;
            RoomsHost.Common.Enums.AudioConnectionState currentState = ConvertAudioConnectionState(state);

            this.LogInfo(
                $"{AudioConnectionStateLogTag} Event.Start," +
                $"{ParticipantAudioStateIdentity4Log}," +
                $"RawEventState={state}," +
                $"PreviousAudioConnectionState={previousState}," +
                $"NewAudioConnectionState={currentState}," +
                $"{CachedAudioState4Log}",
                logTransInfo);

            AudioConnectionState = IsAvaDelegate ? RoomsHost.Common.Enums.AudioConnectionState.Connected : currentState;
            SetIndicatorToRender();
            UpdateControlAutomationId();
            this.LogDebug(
                $"{AudioConnectionStateLogTag} Event.End," +
                $"{ParticipantAudioStateIdentity4Log}," +
                $"PreviousAudioConnectionState={previousState}," +
                $"CurrentAudioConnectionState={AudioConnectionState}," +
                $"{CachedAudioState4Log}",
                logTransInfo);
        }

        /// <summary>
        /// A null controller gives Connected, so a tile without a source never shows an audio
        /// warning. The source string names the caller in the log only.
        /// </summary>
        private RoomsHost.Common.Enums.AudioConnectionState GetAudioConnectionStateFromController(UIParticipantViewModel viewModelSource, string source, LogTransInfo transToken)
        {
            if (viewModelSource == null)
            {
                this.LogWarn($"{AudioConnectionStateLogTag} ControllerGet.Source={source},ViewModelSource=null,{ParticipantAudioStateIdentity4Log}");
                return RoomsHost.Common.Enums.AudioConnectionState.Connected;
            }

            var rawControllerState = viewModelSource.getAudioConnectionState();
            RoomsHost.Common.Enums.AudioConnectionState convertedState = ConvertAudioConnectionState(rawControllerState);
            this.LogInfo(
                $"{AudioConnectionStateLogTag} ControllerGet.Source={source}," +
                $"{ParticipantAudioStateIdentity4Log}," +
                $"{GetControllerAudioStateIdentity4Log(viewModelSource)}," +
                $"RawControllerState={rawControllerState}," +
                $"ConvertedState={convertedState}," +
                $"{CachedAudioState4Log}",
                transToken);
            return convertedState;
        }

        /// <summary>
        /// Any raw value without its own mapping, including Connected and values added later, maps
        /// to Connected.
        /// </summary>
        private RoomsHost.Common.Enums.AudioConnectionState ConvertAudioConnectionState(EAudioConnectionState state)
        {
            return state switch
            {
                EAudioConnectionState.Reconnecting => RoomsHost.Common.Enums.AudioConnectionState.Reconnecting,
                EAudioConnectionState.Unstable => RoomsHost.Common.Enums.AudioConnectionState.Unstable,
                EAudioConnectionState.Reconnected => RoomsHost.Common.Enums.AudioConnectionState.Reconnected,
                EAudioConnectionState.Disconnected => RoomsHost.Common.Enums.AudioConnectionState.Disconnected,
                _ => RoomsHost.Common.Enums.AudioConnectionState.Connected,
            };
        }

        /// <summary>
        /// Compares by PId only, and returns false for null. PId is set in OnSetViewModelSource, so
        /// calling this before a source is set dereferences a null PId.
        /// </summary>
        public bool IsTheSameParticipant(IParticipantViewModel participantViewModel)
        {
            if (participantViewModel == null)
            {
                return false;
            }

            return PId.Equals(participantViewModel.getPid());
        }

        #region UIDelegae
        private void OnHeadShotUrlUpdated(string headUrl)
        {
            RoomsHost.Utils.Logger.LogTransInfo subLogTransInfo = new ();
            this.LogInfo("Start", subLogTransInfo);
            HeadshotUrl = headUrl;
            this.LogInfo($"End,DisplayName={DisplayName4Log},headUrl={headUrl},ViewName={ViewName}", subLogTransInfo);
        }

        private void OnInitialsAvatarNameUpdated(string avatarName)
        {
            RoomsHost.Utils.Logger.LogTransInfo subLogTransInfo = new ();
            this.LogInfo("Start", subLogTransInfo);
            InitialsAvatarName = avatarName;
            this.LogInfo($"End,DisplayName={DisplayName4Log},avatarName={avatarName},ViewName={ViewName}", subLogTransInfo);
        }

        private void OnAudioUpdate(DranoNex.EAudioStatus audioStatus)
        {
            RoomsHost.Utils.Logger.LogTransInfo subLogTransInfo = new ();
            this.LogInfo($"Start,DisplayName={DisplayName4Log},AudioStatus={audioStatus},ViewName={ViewName}", subLogTransInfo);
            UpdateAudioStatus();
            SetIndicatorToRender();
            UpdateControlAutomationId();
            this.LogInfo($"End,DisplayName={DisplayName4Log},AudioStatus={audioStatus},ViewName={ViewName}, IsMute:{IsMute}, AudioStatus:{AudioStatus}", subLogTransInfo);
        }

        private void OnNameUpdated(string name)
        {
            RoomsHost.Utils.Logger.LogTransInfo subLogTransInfo = new ();
            this.LogInfo($"Start,DisplayName={name.SensitiveDesensitization()},ViewName={ViewName}", subLogTransInfo);
            DisplayName = name;
            SetIndicatorToRender();
            UpdateControlAutomationId();
            this.LogInfo($"End,DisplayName={name.SensitiveDesensitization()},ViewName={ViewName}", subLogTransInfo);
        }

        private void OnNqiDataUpdate(DranoNex.ENqiStatus status)
        {
            // The delegate's network quality is always None, and it never sets the received latch.
            RoomsHost.Utils.Logger.LogTransInfo subLogTransInfo = new ();
            this.LogInfo($"Start,ENqiStatus={status},ViewName={ViewName}", subLogTransInfo);
            if (IsAvaDelegate)
            {
                actualNqiStatus = RoomsHost.Common.Enums.NqiStatus.None;
            }
            else
            {
                UpdateHasReceivedAvailableNqi(status);
                actualNqiStatus = ConvertNqi(status);
            }

            // The difference is logged before NqiStatus is assigned below, so the log shows the
            // old value against the new one.
            if(NqiStatus != actualNqiStatus)
            {
                this.LogInfo($"Source={DisplayName4Log},ViewName={ViewName},Sink_ENqiStatus={status},ViewModel_NqiStatus={actualNqiStatus}", subLogTransInfo);
            }
            // Network quality changes can go along with a media reconnect, so the live
            // ShowReconnecting value is raised again here.
            OnPropertyChanged(nameof(ShowReconnecting));
            NqiStatus = IsAvaDelegate ? RoomsHost.Common.Enums.NqiStatus.None : actualNqiStatus;
            SetIndicatorToRender();
            UpdateControlAutomationId();
            this.LogInfo($"End,ENqiStatus={status},ViewName={ViewName}", subLogTransInfo);
        }

        private void OnRoomConnectionStatusUpdated(object recipient, RoomsEventMessage<EMeetingRoomConnectionStatus> message)
        {
            RoomsHost.Utils.Logger.LogTransInfo subLogTransInfo = new ();
            this.LogInfo(
                $"Start," +
                $"{nameof(DisplayName)}={DisplayName4Log}," +
                $"{nameof(ViewName)}={ViewName}," +
                $"{nameof(IsMe)}={IsMe}," +
                $"OldRoomConnectionStatus={roomConnectionStatus}," +
                $"NewRoomConnectionStatus={message.Message}," +
                $"ActualNqiStatus={actualNqiStatus}," +
                $"CurrentNqiStatus={NqiStatus}," +
                $"{nameof(ShowRoomConnecting)}={ShowRoomConnecting}",
                subLogTransInfo);

            // The shared static status is stored before the IsMe check, so instances that skip the
            // refresh still keep it current for the local participant's ShowRoomConnecting.
            roomConnectionStatus = message.Message;
            // Only the local participant shows the room-connecting indicator, so other
            // participants' tiles do no refresh work here.
            if (!IsMe)
            {
                this.LogInfo(
                    $"Skip," +
                    $"{nameof(DisplayName)}={DisplayName4Log}," +
                    $"{nameof(ViewName)}={ViewName}," +
                    $"{nameof(IsMe)}={IsMe}," +
                    $"RoomConnectionStatus={roomConnectionStatus}",
                    subLogTransInfo);

                return;
            }

            RefreshRoomConnectionStatus();
            this.LogInfo(
                $"End," +
                $"{nameof(DisplayName)}={DisplayName4Log}," +
                $"{nameof(ViewName)}={ViewName}," +
                $"RoomConnectionStatus={roomConnectionStatus}," +
                $"{nameof(NqiStatus)}={NqiStatus}," +
                $"{nameof(ShowRoomConnecting)}={ShowRoomConnecting}",
                subLogTransInfo);
        }

        private void OnUpdateReactionFeedback(DranoNex.EReactionAction feedback)
        {
            RoomsHost.Utils.Logger.LogTransInfo logTransInfo = new ();
            this.LogInfo($"Start,FeedbackType:{feedback}", logTransInfo);
            // Delegate reactions are hidden instead of updated, both here and for feelings below.
            if (IsAvaDelegate)
            {
                ReactionsViewModel.HideReactions(logTransInfo);
                return;
            }

            var reaction = ReactionsEnumHelper.GetFeedbackType(feedback);
            ReactionsViewModel.UpdateReactionFeedback(logTransInfo, reaction);
            UpdateControlAutomationId();
            this.LogInfo($"End,FeedbackType:{reaction}", logTransInfo);
        }

        private void OnUpdateReactionFeeling(string feeling)
        {
            RoomsHost.Utils.Logger.LogTransInfo logTransInfo = new ();
            this.LogInfo("Start,Feeling:" + feeling, logTransInfo);
            if (IsAvaDelegate)
            {
                ReactionsViewModel.HideReactions(logTransInfo);
                return;
            }

            ReactionsViewModel.UpdateReactionFeeling(logTransInfo, feeling);
            UpdateControlAutomationId();
            this.LogInfo("End,Feeling:" + feeling, logTransInfo);
        }

        private void OnIsMobileUserUpdated(bool isMobileUser)
        {
            // IsMobileUser reads the controller live, so only a notification is needed here; the
            // argument is used only for logging.
            OnPropertyChanged(nameof(IsMobileUser));
            this.LogInfo($"isMobileUser={isMobileUser}");
        }
        private void OnIsRoomExtensionUpdated(bool isRoomExtension)
        {
            IsRoomExtension = isRoomExtension;
            this.LogInfo($"IsRoomExtension={IsRoomExtension}");
        }
        #endregion
    }
}
