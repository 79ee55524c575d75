/*
 * Keeps a status line over shared content up to date: a status icon or a loading spinner,
 * localized text about the sharer, and, for whiteboard shares, a network-quality indicator.
 * Changes to the view model, NQI, has-video and minimize-tip dependency properties,
 * network-availability events, and participant updates from the meeting controller all end in
 * UpdateDisplay, which rebuilds the whole line from current state. OnInitialize reads the feature
 * flag and subscribes to the two events, and OnClean unsubscribes and resets that state. Icons are
 * looked up as resources by enum name and cached per control.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using RoomsHost.Common.Enums;
using RoomsHost.Common.Extensions;
using RoomsHost.Common.Services;
using RoomsHost.Event;
using RoomsHost.I18N;
using RoomsHost.ViewModels.ViewPortViewModel;
using RoomsHost.Views.Bases;
using RoomsHost.Service;
using RoomsHost.Utils;
using RoomsHost.Utils.Extension;
using RoomsHost.Utils.Logger;
using Ixvalin.Controllers;

namespace RoomsHost.UserControls
{
    /// <summary>
    /// 显示ShareContent共享人和非共享者的Participant视图
    /// </summary>
    public partial class ShareContentParticipantViewInfo
    {
        /// <summary>
        /// Set once the audio-state feature flag has been read. OnClean clears it so the next
        /// OnInitialize or redraw reads the flag again.
        /// </summary>
        private bool _hasFeatureFlagSnapshot;

        /// <summary>
        /// Holds only lookups that found a resource, so a missing image is searched for again on
        /// every request instead of being cached as null.
        /// </summary>
        private readonly Dictionary<ImageSourceType, ImageSource> cache = new Dictionary<ImageSourceType, ImageSource>();

        /// <summary>
        /// Assigning a view model triggers a full UpdateDisplay through OnUpdateDisplay. Without
        /// one, every redraw stops early and logs an error.
        /// </summary>
        public static readonly DependencyProperty ShareViewPortViewModelProperty =
            DependencyProperty.Register(nameof(ShareViewPortViewModel), typeof(BaseShareViewPortViewModel),
                typeof(ShareContentParticipantViewInfo), new PropertyMetadata(default, OnUpdateDisplay));

        /// <summary>
        /// UpdateDisplay writes this for whichever branch it picks. It has no change callback, so
        /// setting it from outside does not cause a redraw.
        /// </summary>
        public static readonly DependencyProperty ShareIconImageProperty =
            DependencyProperty.Register(nameof(ShareIconImage), typeof(ImageSource),
                typeof(ShareContentParticipantViewInfo), new PropertyMetadata());

        /// <summary>
        /// A change here only triggers a redraw. UpdateDisplay takes the NQI it shows from the
        /// participant view model, not from this property.
        /// </summary>
        public static readonly DependencyProperty ParticipantNqiProperty =
            DependencyProperty.Register(nameof(ParticipantNqi), typeof(NqiStatus),
                typeof(ShareContentParticipantViewInfo), new PropertyMetadata(NqiStatus.Unknown, OnUpdateDisplay));

        /// <summary>
        /// This also works only as a redraw trigger. The video state used comes from
        /// ShareViewPortViewModel.HasVideo.
        /// </summary>
        public static readonly DependencyProperty ParticipantHasVideoProperty =
            DependencyProperty.Register(nameof(ParticipantHasVideo), typeof(bool),
                typeof(ShareContentParticipantViewInfo), new PropertyMetadata(false, OnUpdateDisplay));

        /// <summary>
        /// Defaults to 960. It has no callback, so changing it never reruns UpdateDisplay.
        /// </summary>
        public static readonly DependencyProperty DisplayTextMaxWidthProperty =
            DependencyProperty.Register(nameof(DisplayTextMaxWidth), typeof(double),
                typeof(ShareContentParticipantViewInfo), new PropertyMetadata(960d));

        /// <summary>
        /// When this is Visible, UpdateDisplay skips the video and NQI branch and falls through to
        /// the loading text, unless the share is a whiteboard or the network is down.
        /// </summary>
        public static readonly DependencyProperty ShowMinimizeTipProperty =
            DependencyProperty.Register(nameof(ShowMinimizeTip), typeof(Visibility),
                typeof(ShareContentParticipantViewInfo), new PropertyMetadata(Visibility.Collapsed, OnUpdateDisplay));
        
        /// <summary>
        /// UpdateDisplay overwrites this from the view model on every run, so a value set from
        /// outside lasts only until the next redraw.
        /// </summary>
        public static readonly DependencyProperty IsWhiteBoardShareProperty =
            DependencyProperty.Register(nameof(IsWhiteBoardShare), typeof(bool),
                     typeof(ShareContentParticipantViewInfo), new PropertyMetadata(false));

        /// <summary>
        /// Holds the flag snapshot taken by EnsureFeatureFlagSnapshot. It picks which NQI indicator
        /// type UpdateNqiIndicator builds.
        /// </summary>
        public static readonly DependencyProperty IsAudioStateImprovementEnabledProperty =
            DependencyProperty.Register(nameof(IsAudioStateImprovementEnabled), typeof(bool),
                typeof(ShareContentParticipantViewInfo), new PropertyMetadata(false));

        /// <summary>
        /// Member names are passed through ToString as resource keys in GetImageSource, so renaming
        /// a member changes which resource is looked up.
        /// </summary>
        private enum ImageSourceType
        {
            ShareIndicatorNormalImage,
            ShareIndicatorNetworkPoorImage,
            ShareIndicatorSuccessImage,
            NqiIndicatorIconDisconnectedImage
        }
        
        public ShareContentParticipantViewInfo()
        {
            InitializeComponent();
        }

        public BaseShareViewPortViewModel ShareViewPortViewModel
        {
            get => (BaseShareViewPortViewModel)GetValue(ShareViewPortViewModelProperty);
            set => SetValue(ShareViewPortViewModelProperty, value);
        }

        public ImageSource ShareIconImage
        {
            get => (ImageSource)GetValue(ShareIconImageProperty);
            set => SetValue(ShareIconImageProperty, value);
        }

        public NqiStatus ParticipantNqi
        {
            get => (NqiStatus)GetValue(ParticipantNqiProperty);
            set => SetValue(ParticipantNqiProperty, value);
        }

        public bool ParticipantHasVideo
        {
            get => (bool)GetValue(ParticipantHasVideoProperty);
            set => SetValue(ParticipantHasVideoProperty, value);
        }

        /// <summary>
        /// Gets or sets the double value of DisplayTextMaxWidth.
        /// 获取或设置DisplayTextMaxWidth的double值。
        /// </summary>
        /// <value>A value of double.</value>
        public double DisplayTextMaxWidth
        {
            get => (double)GetValue(DisplayTextMaxWidthProperty);
            set => SetValue(DisplayTextMaxWidthProperty, value);
        }

        /// <summary>
        /// Gets or sets the Visibility.
        /// 获取或设置Visibility值。
        /// </summary>
        /// <value>A value of Visibility.</value>
        public Visibility ShowMinimizeTip
        {
            get => (Visibility)GetValue(ShowMinimizeTipProperty);
            set => SetValue(ShowMinimizeTipProperty, value);
        }

        /// <summary>
        /// Gets or sets the bool value indicating whether the shared viewport is whiteboard share.
        /// 获取或设置共享视口是否为白板共享的布尔值。
        /// </summary>
        /// <value>A value of bool.</value>
        public bool IsWhiteBoardShare
        {
            get => (bool)GetValue(IsWhiteBoardShareProperty);
            set => SetValue(IsWhiteBoardShareProperty, value);
        }

        public bool IsAudioStateImprovementEnabled
        {
            get => (bool)GetValue(IsAudioStateImprovementEnabledProperty);
            // Only this control writes it: the flag snapshot sets it, and OnClean sets it back to
            // false.
            private set => SetValue(IsAudioStateImprovementEnabledProperty, value);
        }

        /// <inheritdoc />
        protected override void OnInitialize(LogTransInfo logTransInfo)
        {
            base.OnInitialize(logTransInfo);
            // The flag is read before subscribing, so any event that arrives after this already
            // sees the snapshot.
            EnsureFeatureFlagSnapshot();
            // The handler is registered with this control as owner, so RemoveHandler(this) in
            // OnClean can remove it.
            RoomsEventManager.AddHandler<bool>(this, RoomsEventType.RequestNetworkAvailabilityChanged,
                OnNetworkAvailabilityChanged);
            // A plain event subscription lets the controller hold a reference to this control. It
            // must be matched by the unsubscribe in OnClean.
            ServiceCenter.RoomsBeldavoMeetingService.Controller.OnParticipantInfoUpdated +=
                OnParticipantInfoUpdated;
        }

        /// <inheritdoc />
        protected override void OnClean(LogTransInfo logTransInfo)
        {
            RoomsEventManager.RemoveHandler(this);
            ServiceCenter.RoomsBeldavoMeetingService.Controller.OnParticipantInfoUpdated -=
                OnParticipantInfoUpdated;
            // Dropping the indicator makes the next UpdateNqiIndicator build a new one. That
            // matters because the flag re-read after cleaning may call for the other indicator
            // type.
            nqiIndicatorHost.Content = null;
            _hasFeatureFlagSnapshot = false;
            IsAudioStateImprovementEnabled = false;
            base.OnClean(logTransInfo);
        }

        /// <summary>
        /// Redraws only when the update concerns the shown participant. The filter returns only if
        /// both ModelId and PId differ, so a match on either one is enough. For example, modelId 5
        /// against a ModelId of 7 with an equal PId still redraws.
        /// </summary>
        private void OnParticipantInfoUpdated(long modelId, string pId)
        {
            LogInfo($"Start,modelId={modelId},pId={pId}");
            if (ShareViewPortViewModel == null)
            {
                LogInfo($"Return,ShareViewPortViewModel is null");
                return;
            }

            var participantViewModel = ShareViewPortViewModel.ViewPortParticipant;
            if (participantViewModel == null)
            {
                LogInfo($"Return,ParticipantViewModel is null");
                return;
            }

            if (participantViewModel.ModelId != modelId && !participantViewModel.PId.Equals(pId))
            {
                LogInfo($"Return,ParticipantViewModel ModelId={participantViewModel.ModelId},PId={participantViewModel.PId}");
                return;
            }

            UpdateDisplay();
            LogInfo($"End");

        }

        /// <summary>
        /// Shared static callback for the dependency properties that affect display. It forwards to
        /// the instance's UpdateDisplay and ignores any other sender type.
        /// </summary>
        private static void OnUpdateDisplay(DependencyObject sender,
            DependencyPropertyChangedEventArgs eventArgs)
        {
            if (sender is not ShareContentParticipantViewInfo sharingContentParticipantView)
            {
                return;
            }

            sharingContentParticipantView.UpdateDisplay();
        }

        /// <summary>
        /// The message payload is ignored. UpdateDisplay reads availability again from
        /// RoomsApplication.Instance.
        /// </summary>
        private void OnNetworkAvailabilityChanged(object? sender, RoomsEventMessage<bool> roomsEventMessage)
        {
            UpdateDisplay();
        }

        /// <summary>
        /// Returns the cached image if there is one. Otherwise it looks up a resource keyed by the
        /// enum name from this element and caches it only when found. A null result leaves
        /// ShareIconImage null for that branch.
        /// </summary>
        private ImageSource? GetImageSource(ImageSourceType imageSourceType)
        {
            if (cache.ContainsKey(imageSourceType))
            {
                return cache[imageSourceType];
            }

            var result = ResourceUtil.FindFrameworkElementResource<ImageSource>(this,
                imageSourceType.ToString());
            var imageSource = result.Data;
            if (imageSource is not null)
            {
                cache.Add(imageSourceType, imageSource);
            }

            return imageSource;
        }

        /// <summary>
        /// Idempotent. The flag is read at most once per initialize/clean cycle, so a flag change
        /// during that cycle does not apply until the control is cleaned and initialized again.
        /// </summary>
        private void EnsureFeatureFlagSnapshot()
        {
            if (_hasFeatureFlagSnapshot)
            {
                return;
            }

            IsAudioStateImprovementEnabled = CommonServiceCenter.RoomsFeatureFlagService.IsEnableAudioStateImprovement.Value;
            _hasFeatureFlagSnapshot = true;
            LogInfo($"FeatureFlagSnapshot, IsAudioStateImprovementEnabled={IsAudioStateImprovementEnabled}");
        }

        /// <summary>
        /// Non-whiteboard shares have no indicator, and any existing one is removed. Whiteboard
        /// shares get the V2 indicator when the flag is on and the legacy one otherwise. An
        /// existing indicator of the right type is reused and just gets the new status.
        /// </summary>
        private void UpdateNqiIndicator(bool isWhiteboardShare, NqiStatus nqiStatus)
        {
            if (!isWhiteboardShare)
            {
                if (nqiIndicatorHost.Content is not null)
                {
                    LogDebug($"NqiIndicatorRemoved,Reason=NonWhiteboard,Indicator={nqiIndicatorHost.Content.GetType().Name}");
                    nqiIndicatorHost.Content = null;
                }

                LogInfo($"Return,Reason=NonWhiteboard,isWhiteboardShare={isWhiteboardShare},nqiStatus={nqiStatus}");
                return;
            }

            if (IsAudioStateImprovementEnabled)
            {
                // True when the host is empty or holds a legacy indicator. In that case a V2
                // indicator replaces whatever is there.
                if (nqiIndicatorHost.Content is not NqiIndicatorV2 nqiIndicator)
                {
                    nqiIndicator = new NqiIndicatorV2
                    {
                        ShowBorder = false
                    };
                    // Resource references rather than fixed values, so size and margin follow
                    // those resource keys if they change.
                    nqiIndicator.SetResourceReference(WidthProperty, "MeetingInfoIndicatorV2CompactIconSize");
                    nqiIndicator.SetResourceReference(HeightProperty, "MeetingInfoIndicatorV2CompactIconSize");
                    nqiIndicator.SetResourceReference(NqiIndicatorV2.GlyphSizeProperty, "MeetingInfoIndicatorV2CompactIconSize");
                    nqiIndicator.SetResourceReference(MarginProperty, "MeetingInfoIndicatorV2ContentTrailingMargin");
                    nqiIndicatorHost.Content = nqiIndicator;
                    LogInfo("NqiIndicatorCreated,Indicator=NqiIndicatorV2,ShowBorder=False,Size=20,GlyphSize=20");
                }

                nqiIndicator.Status = nqiStatus;
                return;
            }

            // Same reuse-or-replace rule for the legacy indicator. A V2 indicator left over from
            // an earlier flag state gets replaced here.
            if (nqiIndicatorHost.Content is not NqiIndicator legacyNqiIndicator)
            {
                legacyNqiIndicator = new NqiIndicator();
                legacyNqiIndicator.SetResourceReference(StyleProperty, "ParticipantViewNqiStatusStyle");
                nqiIndicatorHost.Content = legacyNqiIndicator;
                LogInfo("NqiIndicatorCreated,Indicator=NqiIndicator");
            }

            legacyNqiIndicator.Status = nqiStatus;
        }

        /// <summary>
        /// Rebuilds the status line from current state. Whiteboard share comes first, then network
        /// unavailable, then video present with the minimize tip not Visible, which splits on NQI.
        /// Anything else shows loading. Sender (isMe) and viewer get different text, and the viewer
        /// text includes the sharer's display name.
        /// </summary>
        private void UpdateDisplay()
        {
            LogInfo("Start");
            // Redraws can come from property callbacks as well as from events subscribed in
            // OnInitialize, so the snapshot is ensured here too.
            EnsureFeatureFlagSnapshot();
            if (ShareViewPortViewModel == null)
            {
                LogError($"Return,ShareViewPortViewModel is null");
                return;
            }
            
            var participantViewModel = ShareViewPortViewModel.ViewPortParticipant;
            if (participantViewModel == null)
            {
                LogError($"Return,ParticipantViewModel is null");
                return;
            }
            
            bool isMe = participantViewModel.IsMe;
            string displayName = participantViewModel.DisplayName;
            bool hasVideo = ShareViewPortViewModel.HasVideo;
            IsWhiteBoardShare = ShareViewPortViewModel.IsWhiteboardSharing;
            NqiStatus nqiStatus = participantViewModel.NqiStatus;
            bool isNetworkAvailable = RoomsApplication.Instance.IsNetworkAvailable;
            var viewInfoVisibility = ShowMinimizeTip;

            var logMessage = string.Empty;
            
            // Both visuals are reset first, and each branch turns on at most one. The NqiBad
            // viewer and loading branches show the spinner, and the rest show the icon.
            shareStatusIcon.Visibility = Visibility.Collapsed;
            shareStatusLoading.Visibility = Visibility.Collapsed;
            // Runs before the branch choice, so the indicator follows whiteboard state and NQI
            // whichever text ends up shown.
            UpdateNqiIndicator(IsWhiteBoardShare, nqiStatus);

            if (IsWhiteBoardShare)
            {
                shareStatusIcon.Visibility = Visibility.Visible;
                ShareIconImage = GetImageSource(ImageSourceType.ShareIndicatorNormalImage);
                // Viewer-facing texts get the display name through UpdateTextWithFormatParam.
                // Sender texts use UpdateText without a name.
                textBlockWithDisplayName.UpdateTextWithFormatParam(I18NKeys.ShareContentWhiteboardSharingIndicatorText,
                    displayName, "{syrevel_somebody}");
                logMessage = $"Show Whiteboard sharing";
            }
            else if (!isNetworkAvailable)
            {
                // When offline, the disconnected icon and the sender's network-lost text are shown
                // whether or not this participant is the sharer.
                shareStatusIcon.Visibility = Visibility.Visible; 
                ShareIconImage = GetImageSource(ImageSourceType.NqiIndicatorIconDisconnectedImage);
                textBlockWithDisplayName.UpdateText(I18NKeys.ShareContentSuccessWithNetworkLostForSender);
                logMessage = $"FFS ON,Show ShareContentSuccessWithNetworkLostForSender";
            }
            else if (hasVideo && viewInfoVisibility != Visibility.Visible)
            {
                // Poor NQI shows the network-poor icon with sender or viewer text.
                if (nqiStatus == NqiStatus.NqiPoor)
                {
                    shareStatusIcon.Visibility = Visibility.Visible;
                    ShareIconImage = GetImageSource(ImageSourceType.ShareIndicatorNetworkPoorImage);
                    if (isMe)
                    {
                        textBlockWithDisplayName.UpdateText(I18NKeys.ShareContentSuccessWithNetworkPoorForSender);
                        logMessage = $"FFS ON,Has Video,Show ShareContentSuccessWithNetworkPoorForSender";
                    }
                    else
                    {
                        textBlockWithDisplayName.UpdateTextWithFormatParam(I18NKeys.ShareContentSuccessWithNetworkPoorForViewer, displayName, "{syrevel_somebody}");
                        logMessage = $"FFS ON,Has Video,Show ShareContentSuccessWithNetworkPoorForViewer";
                    }
                }
                else if (nqiStatus == NqiStatus.NqiBad)
                {
                    // Bad NQI differs by role. The sharer sees the disconnected icon, and viewers
                    // see the loading spinner with the viewer network-lost text.
                    if (isMe)
                    {
                        shareStatusIcon.Visibility = Visibility.Visible; 
                        ShareIconImage = GetImageSource(ImageSourceType.NqiIndicatorIconDisconnectedImage);
                        textBlockWithDisplayName.UpdateText(I18NKeys.ShareContentSuccessWithNetworkLostForSender);
                        logMessage = $"FFS ON,Has Video,Show ShareContentSuccessWithNetworkLostForSender";
                    }
                    else
                    {
                        shareStatusLoading.Visibility = Visibility.Visible;
                        textBlockWithDisplayName.UpdateTextWithFormatParam(I18NKeys.ShareContentSuccessWithNetworkLostForViewer, displayName, "{syrevel_somebody}");
                        logMessage = $"FFS ON,Has Video,Show ShareContentSuccessWithNetworkLostForViewer";
                    }
                }
                else
                {
                    // Any other NQI status, including Unknown, counts as a successful share.
                    shareStatusIcon.Visibility = Visibility.Visible;
                    ShareIconImage = GetImageSource(ImageSourceType.ShareIndicatorSuccessImage);
                    if (isMe)
                    {
                        textBlockWithDisplayName.UpdateText(I18NKeys.ShareContentSuccessWithAllOKFoSender);
                        logMessage = $"FFS ON,Has Video,Show ShareContentSuccessWithAllOKFoSender";
                    }
                    else
                    {
                        textBlockWithDisplayName.UpdateTextWithFormatParam(I18NKeys.ShareContentSuccessWithAllOKForViewer, displayName, "{syrevel_somebody}");
                        logMessage = $"FFS ON,Has Video,Show ShareContentSuccessWithAllOKForViewer";
                    }
                }
            }
            else
            {
                // Reached when there is no video, or when the minimize tip is Visible even though
                // video is present.
                shareStatusLoading.Visibility = Visibility.Visible;
                if (isMe)
                {
                    textBlockWithDisplayName.UpdateText(I18NKeys.ShareContentWaitLoadingIndicatorForSender);
                    logMessage = $"FFS ON,No Video,Show ShareContentWaitLoadingIndicatorForSender";
                }
                else
                {
                    textBlockWithDisplayName.UpdateTextWithFormatParam(I18NKeys.ShareContentWaitLoadingIndicatorForViewer, displayName, "{syrevel_somebody}");
                    logMessage = $"FFS ON,No Video,Show ShareContentWaitLoadingIndicatorForViewer";
                }
            }
            // The display name is passed through SensitiveDesensitization before logging, while
            // the other state values are logged as they are.
            LogInfo($"End,{logMessage},IsMe={isMe},displayName={displayName.SensitiveDesensitization()}," +
                    $"hasVideo={hasVideo},isWhiteBoardShare={IsWhiteBoardShare},nqiStatus={nqiStatus},isNetworkAvailable={isNetworkAvailable}," +
                    $"isAudioStateImprovementEnabled={IsAudioStateImprovementEnabled}");
        }
    }
}
