/*
 * Turns a participant view model into the tile's name text, bracketed status text, NQI icon state,
 * connecting flag and audio-indicator visibility, all exposed as read-only dependency properties.
 * UpdateDisplayState resolves a TileStatusVisualState from the participant and then applies it.
 * Updates come from the Participant property callback, from relevant participant property changes,
 * and from culture changes that alter localized text. Participant and culture events are attached
 * only while the control is loaded. Each distinct resulting state is logged once at debug level.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using RoomsHost.Common.Enums;
using RoomsHost.Common.Extensions;
using RoomsHost.I18N;
using RoomsHost.Utils.Logger;
using RoomsHost.ViewModels.Meeting;
using ViewType = RoomsHost.Utils.Render.RenderElements.ViewType;

namespace RoomsHost.UserControls
{
    public partial class TileStatusIndicatorV2 : UserControl
    {
        private const string LogTag = "[TileStatusIndicatorV2]";

        /// <summary>
        /// The change callback re-subscribes only when the control is loaded. Otherwise OnLoaded
        /// picks up the current value later, so an unloaded control never holds a handler on the
        /// view model.
        /// </summary>
        public static readonly DependencyProperty ParticipantProperty = DependencyProperty.Register(
            nameof(Participant),
            typeof(ParticipantViewModel),
            typeof(TileStatusIndicatorV2),
            new PropertyMetadata(null, OnParticipantChanged));

        public static readonly DependencyProperty AutomationIdPrefixProperty = DependencyProperty.Register(
            nameof(AutomationIdPrefix),
            typeof(string),
            typeof(TileStatusIndicatorV2),
            new PropertyMetadata("P"));

        public static readonly DependencyProperty DisplayNameTextProperty = DependencyProperty.Register(
            nameof(DisplayNameText),
            typeof(string),
            typeof(TileStatusIndicatorV2),
            new PropertyMetadata(string.Empty));

        public static readonly DependencyProperty StatusTextProperty = DependencyProperty.Register(
            nameof(StatusText),
            typeof(string),
            typeof(TileStatusIndicatorV2),
            new PropertyMetadata(string.Empty));

        public static readonly DependencyProperty TileNqiStatusProperty = DependencyProperty.Register(
            nameof(TileNqiStatus),
            typeof(NqiStatus),
            typeof(TileStatusIndicatorV2),
            new PropertyMetadata(NqiStatus.NotReady));

        public static readonly DependencyProperty IsConnectingIndicatorActiveProperty = DependencyProperty.Register(
            nameof(IsConnectingIndicatorActive),
            typeof(bool),
            typeof(TileStatusIndicatorV2),
            new PropertyMetadata(false));

        /// <summary>
        /// Defaults to true, matching the Normal state resolved for a null participant.
        /// </summary>
        public static readonly DependencyProperty IsAudioIndicatorVisibleProperty = DependencyProperty.Register(
            nameof(IsAudioIndicatorVisible),
            typeof(bool),
            typeof(TileStatusIndicatorV2),
            new PropertyMetadata(true));

        /// <summary>
        /// The instance whose PropertyChanged currently carries this control's handler. While the
        /// control is unloaded it is null even if Participant is set.
        /// </summary>
        private ParticipantViewModel subscribedParticipant;
        private bool subscribedCultureChanged;
        /// <summary>
        /// The key of the last logged state. It suppresses repeated log lines when updates leave
        /// the state unchanged.
        /// </summary>
        private string lastLoggedVisualStateKey = string.Empty;

        public ParticipantViewModel Participant
        {
            get => (ParticipantViewModel)GetValue(ParticipantProperty);
            set => SetValue(ParticipantProperty, value);
        }

        public string AutomationIdPrefix
        {
            get => (string)GetValue(AutomationIdPrefixProperty);
            set => SetValue(AutomationIdPrefixProperty, value);
        }

        public string DisplayNameText
        {
            get => (string)GetValue(DisplayNameTextProperty);
            private set => SetValue(DisplayNameTextProperty, value);
        }

        public string StatusText
        {
            get => (string)GetValue(StatusTextProperty);
            private set => SetValue(StatusTextProperty, value);
        }

        public NqiStatus TileNqiStatus
        {
            get => (NqiStatus)GetValue(TileNqiStatusProperty);
            private set => SetValue(TileNqiStatusProperty, value);
        }

        public bool IsConnectingIndicatorActive
        {
            get => (bool)GetValue(IsConnectingIndicatorActiveProperty);
            private set => SetValue(IsConnectingIndicatorActiveProperty, value);
        }

        public bool IsAudioIndicatorVisible
        {
            get => (bool)GetValue(IsAudioIndicatorVisibleProperty);
            private set => SetValue(IsAudioIndicatorVisibleProperty, value);
        }

        public TileStatusIndicatorV2()
        {
            InitializeComponent();
            Loaded += OnLoaded;
            Unloaded += OnUnloaded;
            // Gives the output properties their null-participant values (Normal state, empty
            // texts) before any load or binding.
            UpdateDisplayState();
        }

        private static void OnParticipantChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is TileStatusIndicatorV2 indicator)
            {
                if (indicator.IsLoaded)
                {
                    indicator.SubscribeParticipant(e.NewValue as ParticipantViewModel);
                }
                indicator.UpdateDisplayState();
            }
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            SubscribeParticipant(Participant);
            SubscribeCultureChanged();
            UpdateDisplayState();
        }

        private void OnUnloaded(object sender, RoutedEventArgs e)
        {
            // Passing null only detaches from the current participant, so the view model's event
            // no longer references this control after unload.
            SubscribeParticipant(null);
            UnsubscribeCultureChanged();
        }

        /// <summary>
        /// Does nothing if the same instance is already attached. Otherwise it detaches the old
        /// participant before attaching the new one, so at most one participant ever carries the
        /// handler.
        /// </summary>
        private void SubscribeParticipant(ParticipantViewModel participant)
        {
            if (ReferenceEquals(subscribedParticipant, participant))
            {
                return;
            }

            if (subscribedParticipant != null)
            {
                subscribedParticipant.PropertyChanged -= OnParticipantPropertyChanged;
            }

            subscribedParticipant = participant;

            if (subscribedParticipant != null)
            {
                subscribedParticipant.PropertyChanged += OnParticipantPropertyChanged;
            }
        }

        private void SubscribeCultureChanged()
        {
            if (subscribedCultureChanged)
            {
                return;
            }

            I18NManager.Culture.CultureChanged += OnCultureChanged;
            subscribedCultureChanged = true;
        }

        private void UnsubscribeCultureChanged()
        {
            if (!subscribedCultureChanged)
            {
                return;
            }

            I18NManager.Culture.CultureChanged -= OnCultureChanged;
            subscribedCultureChanged = false;
        }

        /// <summary>
        /// Status text is localized when the state is resolved, so a culture switch needs a full
        /// re-resolve. An event from another thread is posted to the dispatcher first.
        /// </summary>
        private void OnCultureChanged(object sender, CultureInfo e)
        {
            if (!Dispatcher.CheckAccess())
            {
                Dispatcher.BeginInvoke(new Action(UpdateDisplayState));
                return;
            }

            UpdateDisplayState();
        }

        private void OnParticipantPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // A null or empty property name, by the INotifyPropertyChanged convention, means any
            // property may have changed, so it also triggers an update.
            if (string.IsNullOrEmpty(e.PropertyName)
                || e.PropertyName == nameof(ParticipantViewModel.DisplayName)
                || e.PropertyName == nameof(ParticipantViewModel.IndicatorDisplayName)
                || e.PropertyName == nameof(ParticipantViewModel.ViewName)
                || e.PropertyName == nameof(ParticipantViewModel.AudioStatus)
                || e.PropertyName == nameof(ParticipantViewModel.AudioConnectionState)
                || e.PropertyName == nameof(ParticipantViewModel.NqiStatus)
                || e.PropertyName == nameof(ParticipantViewModel.HasReceivedAvailableNqi)
                || e.PropertyName == nameof(ParticipantViewModel.ShowRoomConnecting))
            {
                UpdateDisplayState();
            }
        }

        private void UpdateDisplayState()
        {
            var participant = Participant;
            var visualState = ResolveTileStatusVisualState(participant);
            ApplyTileStatusVisualState(participant, visualState);
        }

        /// <summary>
        /// Checks states in priority order: lost connection, then room reconnecting, then audio
        /// connecting, then normal. For example, a participant whose audio is Connecting but who
        /// also has ShowRoomConnecting set gets RoomReconnecting with the reconnecting text. A null
        /// participant falls through to Normal with empty status text and NotReady NQI, because Ok
        /// has no text.
        /// </summary>
        private static TileStatusVisualState ResolveTileStatusVisualState(ParticipantViewModel participant)
        {
            // With no participant, the audio state is treated as Ok so the null case resolves like
            // a healthy one.
            var audioConnectionState = participant?.AudioConnectionState ?? AudioConnectionState.Ok;
            if (IsLostConnectionVisualState(participant, audioConnectionState))
            {
                return new TileStatusVisualState(
                    TileStatusVisualKind.LostConnection,
                    I18NKeys.TileAudioStateLostConnection.GetLocalizationString(),
                    ShouldHidePresenterNqiInThumbnail(participant) ? NqiStatus.NotReady : NqiStatus.Destroyed,
                    isAudioIndicatorVisible: false);
            }

            if (participant?.ShowRoomConnecting == true)
            {
                return new TileStatusVisualState(
                    TileStatusVisualKind.RoomReconnecting,
                    I18NKeys.TileNqiStateReconnecting.GetLocalizationString(),
                    NqiStatus.NotReady,
                    isAudioIndicatorVisible: false);
            }

            if (audioConnectionState == AudioConnectionState.Connecting)
            {
                return new TileStatusVisualState(
                    TileStatusVisualKind.AudioConnecting,
                    GetAudioStateText(audioConnectionState, participant?.IsMe == true),
                    NqiStatus.NotReady,
                    isAudioIndicatorVisible: false);
            }

            return new TileStatusVisualState(
                TileStatusVisualKind.Normal,
                GetAudioStateText(audioConnectionState, participant?.IsMe == true),
                ShouldHidePresenterNqiInThumbnail(participant) ? NqiStatus.NotReady : GetTileNqiStatus(participant?.NqiStatus ?? NqiStatus.NotReady),
                isAudioIndicatorVisible: true);
        }

        /// <summary>
        /// Lost connection is shown when audio is Disconnected. It is also shown when NQI reports
        /// Destroyed after at least one usable NQI value has arrived, so a Destroyed value before
        /// any real report is not treated as lost.
        /// </summary>
        private static bool IsLostConnectionVisualState(ParticipantViewModel participant, AudioConnectionState audioConnectionState)
        {
            if (audioConnectionState == AudioConnectionState.Disconnected)
            {
                return true;
            }

            return participant != null
                && participant.NqiStatus == NqiStatus.Destroyed
                && participant.HasReceivedAvailableNqi;
        }

        /// <summary>
        /// True only for a participant in the Presenter view who is sharing a screen or whiteboard.
        /// For such a participant the tile's NQI icon is forced to NotReady.
        /// </summary>
        private static bool ShouldHidePresenterNqiInThumbnail(ParticipantViewModel participant)
        {
            return participant != null
                && participant.ViewName == ViewType.Presenter
                && (participant.IsScreenSharing || participant.IsWhiteboardSharing);
        }

        /// <summary>
        /// Writes all five output properties from one resolved state so they never disagree. The
        /// display name comes from IndicatorDisplayName, with empty text for no participant.
        /// </summary>
        private void ApplyTileStatusVisualState(ParticipantViewModel participant, TileStatusVisualState visualState)
        {
            DisplayNameText = participant?.IndicatorDisplayName ?? string.Empty;
            StatusText = GetStatusTextWithParentheses(visualState.StatusText);
            TileNqiStatus = visualState.TileNqiStatus;
            IsConnectingIndicatorActive = visualState.IsConnectingIndicatorActive;
            IsAudioIndicatorVisible = visualState.IsAudioIndicatorVisible;
            LogVisualStateChanged(participant, visualState);
        }

        /// <summary>
        /// Builds a key from the participant's identity, raw audio and NQI fields and the resolved
        /// outcome, and logs only when that key differs from the last one. A null participant logs
        /// nothing and leaves the previous key in place.
        /// </summary>
        private void LogVisualStateChanged(ParticipantViewModel participant, TileStatusVisualState visualState)
        {
            if (participant == null)
            {
                return;
            }

            var key = $"{participant.ModelId}|{participant.PId}|{visualState.Kind}|{participant.AudioConnectionState}|{participant.AudioStatus}|{participant.NqiStatus}|{participant.HasReceivedAvailableNqi}|{participant.ShowRoomConnecting}|{visualState.TileNqiStatus}";
            if (lastLoggedVisualStateKey == key)
            {
                return;
            }

            lastLoggedVisualStateKey = key;
            Log.Instance?.Debug($"{LogTag} EffectiveStateChanged,ControlHash={GetHashCode()},DisplayName={participant.DisplayName4Log},ModelId={participant.ModelId},PId={participant.PId.SensitiveDesensitization()},EffectiveState={visualState.Kind},StatusText={StatusText},AudioConnectionState={participant.AudioConnectionState},AudioStatus={participant.AudioStatus},NqiStatus={participant.NqiStatus},HasReceivedAvailableNqi={participant.HasReceivedAvailableNqi},ShowRoomConnecting={participant.ShowRoomConnecting},TileNqiStatus={visualState.TileNqiStatus},AudioConnectingActive={visualState.IsAudioConnectingIndicatorActive},AudioVisible={visualState.IsAudioIndicatorVisible},NqiConnectingActive={visualState.IsNqiConnectingIndicatorActive}");
        }

        /// <summary>
        /// Empty or null text stays empty. Anything else is wrapped, so "abc" becomes "(abc)".
        /// </summary>
        private static string GetStatusTextWithParentheses(string statusText)
        {
            if (string.IsNullOrEmpty(statusText))
            {
                return string.Empty;
            }

            return "(" + statusText + ")";
        }

        /// <summary>
        /// NoAudio and Connecting have separate wording for the local participant and for others.
        /// Disconnected uses the same lost-connection text for both. Every other state, including
        /// Ok, gives empty text.
        /// </summary>
        private static string GetAudioStateText(AudioConnectionState audioConnectionState, bool isLocalParticipant)
        {
            return audioConnectionState switch
            {
                AudioConnectionState.NoAudio => isLocalParticipant ? I18NKeys.TileAudioStateYouHaveNoAudio.GetLocalizationString() : I18NKeys.TileAudioStateNoAudio.GetLocalizationString(),
                AudioConnectionState.Connecting => isLocalParticipant ? I18NKeys.TileAudioStateYouAreConnectingToAudio.GetLocalizationString() : I18NKeys.TileAudioStateConnectingToAudio.GetLocalizationString(),
                AudioConnectionState.Disconnected => I18NKeys.TileAudioStateLostConnection.GetLocalizationString(),
                _ => string.Empty
            };
        }

        /// <summary>
        /// Reduces the participant's NQI to the three values the tile shows. Destroyed and
        /// PoorAudio pass through, PoorShare is shown as PoorAudio, and any other value becomes
        /// NotReady.
        /// </summary>
        private static NqiStatus GetTileNqiStatus(NqiStatus status)
        {
            switch (status)
            {
                case NqiStatus.Destroyed:
                    return NqiStatus.Destroyed;
                case NqiStatus.PoorAudio:
                    return NqiStatus.PoorAudio;
                case NqiStatus.PoorShare:
                    return NqiStatus.PoorAudio;
                default:
                    return NqiStatus.NotReady;
            }
        }

        private enum TileStatusVisualKind
        {
            Normal,
            RoomReconnecting,
            LostConnection,
            AudioConnecting
        }

        /// <summary>
        /// An immutable result of ResolveTileStatusVisualState. Kind, text, NQI and audio
        /// visibility are stored, and the indicator flags are derived from Kind.
        /// </summary>
        private readonly struct TileStatusVisualState
        {
            public TileStatusVisualState(TileStatusVisualKind kind, string statusText, NqiStatus tileNqiStatus, bool isAudioIndicatorVisible)
            {
                Kind = kind;
                StatusText = statusText;
                TileNqiStatus = tileNqiStatus;
                IsAudioIndicatorVisible = isAudioIndicatorVisible;
            }

            public TileStatusVisualKind Kind { get; }
            public string StatusText { get; }
            public NqiStatus TileNqiStatus { get; }
            /// <summary>
            /// True for both connecting kinds. The two narrower flags below tell audio connecting
            /// apart from room reconnecting; only the log line reads them.
            /// </summary>
            public bool IsConnectingIndicatorActive => Kind == TileStatusVisualKind.AudioConnecting || Kind == TileStatusVisualKind.RoomReconnecting;
            public bool IsAudioConnectingIndicatorActive => Kind == TileStatusVisualKind.AudioConnecting;
            public bool IsAudioIndicatorVisible { get; }
            public bool IsNqiConnectingIndicatorActive => Kind == TileStatusVisualKind.RoomReconnecting;
        }
    }
}
