/*
 * Runs the touch-screen in-meeting view: on first load it hosts the toolbar, registers for rooms
 * events and view-model events, starts its helper controllers and reports the window's main view
 * as InMeeting, and on clean it unregisters those handlers and cleans the helpers. Rooms events
 * switch the whiteboard arrow and toolbar layout and feed the closed-caption control. View-model
 * events show or hide a share guide control inside the container managed by
 * _mutualContainerManager. The share guide control is created on first show and reused, and later
 * HDMI and sharing updates reach it only once it exists.
 */
using Microsoft.Web.WebView2.Core;
using RoomsHost.Common.Enums;
using RoomsHost.Common.Extensions;
using RoomsHost.Common.Managers;
using RoomsHost.Common.Models;
using RoomsHost.Common.Services;
using RoomsHost.Event;
using RoomsHost.Tracking;
using RoomsHost.UserControls;
using RoomsHost.UserControls.Touch.ShareGuide;
using RoomsHost.Utils;
using RoomsHost.Utils.Base;
using RoomsHost.Utils.Logger;
using RoomsHost.ViewModels;
using RoomsHost.ViewModels.Meeting;
using RoomsHost.Views.Bases;
using RoomsHost.Views.Toolbar;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using DranoNex.ViewModels;
using DranoNex;
using System.Diagnostics.PerformanceData;
using RoomsHost.UserControls.Touch;

namespace RoomsHost.Views.Meeting;

/// <summary>
/// InMeetingTouch.xaml 的交互逻辑
/// </summary>
public partial class InMeetingTouch : RoomsViewLifecycle<InMeetingViewModel>, IInMeetingView
{
    /// <summary>
    /// Created with the view and placed into toolbarContainer on first load; its visibility changes
    /// decide whether the whiteboard arrow is shown.
    /// </summary>
    private RoomsToolbar _roomsToolbar = new RoomsToolbar();
    /// <summary>
    /// Bound to touchProcessViewPanel in the constructor; its process view is cleared once the
    /// meeting state reaches InMeeting.
    /// </summary>
    private TouchInMeetingProcessController _touchInMeetingProcessController = new TouchInMeetingProcessController();
    private bool _turnOnCameraPreview;
    private readonly InMeetingViewCommon _inMeetingViewCommon;
    /// <summary>
    /// Stays null until DoShowShareGuide first runs, which is why the forwarding handlers reach it
    /// through null-conditional calls.
    /// </summary>
    private TouchShareGuideControl _touchShareGuideControl;
    /// <summary>
    /// Wraps toastContainer; the share guide is placed in it by ShowContent and removed by
    /// ClearContent.
    /// </summary>
    private MutualContainerManager _mutualContainerManager;

    public System.Windows.UIElement Control => this;
    public InMeetingVideoContainerControl VideoContainerGrid => videoContainerGrid;
    public BeldavoContentControl BeldavoContentControl => Navigator;

    /// <summary>
    /// Returns the breakout rooms indicator's bottom-right element only when the view model flags
    /// it visible; with no view model or the flag off it returns the main room indicator's.
    /// </summary>
    public object CornerIndicatorBinding
    {
        get
        {
            if (ViewModel != null && ViewModel.BreakoutRoomsMeetingIndicatorVisibile)
                return breakoutRoomsMeetingIndicator.BottomRightIndicator;
            return mainRoomMeetingIndicator.BottomRightIndicator;
        }
    }

    public InMeetingTouch()
    {
        // Must run first: touchProcessViewPanel and toastContainer are set by it, and the two
        // helpers below would otherwise receive null.
        InitializeComponent();
        _touchInMeetingProcessController.SetProcessViewPanel(touchProcessViewPanel);
        _inMeetingViewCommon = new InMeetingViewCommon(this);
        _mutualContainerManager = new MutualContainerManager(toastContainer);
    }

    protected override void OnViewFirstLoaded(LogTransInfo logTransInfo)
    {
        base.OnViewFirstLoaded(logTransInfo);
        // If toolbarContainer is null the toolbar is never hosted, but its handlers are still
        // attached below.
        toolbarContainer?.SetContentSync(logTransInfo, this._roomsToolbar);
        _roomsToolbar.IsVisibleChanged += RoomsToolbar_IsVisibleChanged;
        // Registered with this view as the key, so OnClean removes every one of these event types
        // with a single RemoveHandler(this).
        RoomsEventManager.AddHandler(this, new[] { RoomsEventType.OnCloseWhiteboardByAppShare, RoomsEventType.OnStopPresent, RoomsEventType.OnWhiteboardOpen,
            RoomsEventType.OnCloseWhiteboard, RoomsEventType.OnThumbnailPageUp, RoomsEventType.OnThumbnailPageDown,
            RoomsEventType.OnShowClosedCaption, RoomsEventType.OnShowCcData }, ViewModeHandler);
        // View-model events are wired only when the controller is an InmeetingViewModel; the
        // meeting-state event is taken from ViewModel itself rather than the controller.
        if (ViewModel?.ViewModelController is InmeetingViewModel viewModel)
        {
            viewModel.OnShowShareGuide += InMeeting_OnShowShareGuide;
            viewModel.OnHideShareGuide += OnHideShareGuide;
            viewModel.OnNoHdmiCable += OnNoHdmiCable;
            viewModel.OnEnableShareHDMIAudioUpdated += OnEnableShareHDMIAudioUpdated;
            viewModel.OnMeetingSharing += OnMeetingSharing;
            ViewModel.OnMeetingStateChanged += OnMeetingStateChanged;
            viewModel.OnEnableCc += OnEnableCc;
            viewModel.OnCcSettingUpdate += OnCcSettingUpdate;
            viewModel.OnCcEvent += OnCcEvent;
            // Applies the current caption state at once, because the subscribed events only report
            // later changes.
            OnEnableCc(viewModel.getCcEnabled());
            OnCcSettingUpdate(viewModel.getCcLayoutType(), viewModel.getCcTextSize());
        }
        // Each helper is initialized before it is started.
        this._inMeetingViewCommon.Init(logTransInfo);
        this._inMeetingViewCommon.Start(logTransInfo);
        this._touchInMeetingProcessController.Init(logTransInfo);
        this._touchInMeetingProcessController.Start(logTransInfo);
        this.videoContainerGrid.localPreviewLocator?.Initialize(logTransInfo);
        this.Thumbnail?.Initialize(logTransInfo);
        // Tells the state service that this window, primary or not, now shows the in-meeting view.
        CommonServiceCenter.RoomsStateService.ChangeRoomsMainView(logTransInfo, IsPrimaryWindow, RoomsMainView.InMeeting);
    }

    protected override void OnBindDisplayInfo(LogTransInfo logTransInfo, string deviceId)
    {
        // Passes the device id to every helper before the base class binds its own display info.
        _inMeetingViewCommon.BindDisplayInfo(logTransInfo, deviceId);
        _touchInMeetingProcessController.BindDisplayInfo(logTransInfo, deviceId);
        _mutualContainerManager.BindDisplayInfo(logTransInfo, deviceId);
        _roomsToolbar.BindDisplayInfo(logTransInfo, deviceId);
        base.OnBindDisplayInfo(logTransInfo, deviceId);
    }

    protected override void OnClean(LogTransInfo logTransInfo)
    {
        this._inMeetingViewCommon.Clean(logTransInfo);
        this._touchInMeetingProcessController.Clean(logTransInfo);
        // Drops all rooms-event registrations made in OnViewFirstLoaded, so later events for this
        // device no longer reach ViewModeHandler.
        RoomsEventManager.RemoveHandler(this);
        
        _mutualContainerManager.ClearContent(logTransInfo);
        _roomsToolbar.IsVisibleChanged -= RoomsToolbar_IsVisibleChanged;
        if (ViewModel != null && ViewModel.ViewModelController != null)
        {
            var viewModel = (InmeetingViewModel)ViewModel.ViewModelController;
            viewModel.OnShowShareGuide -= InMeeting_OnShowShareGuide;
            viewModel.OnHideShareGuide -= OnHideShareGuide;
            viewModel.OnNoHdmiCable -= OnNoHdmiCable;
            viewModel.OnEnableShareHDMIAudioUpdated -= OnEnableShareHDMIAudioUpdated;
            viewModel.OnMeetingSharing -= OnMeetingSharing;
            ViewModel.OnMeetingStateChanged -= OnMeetingStateChanged;
            viewModel.OnEnableCc -= OnEnableCc;
            viewModel.OnCcSettingUpdate -= OnCcSettingUpdate;
            viewModel.OnCcEvent -= OnCcEvent;
            LogInfo("initialize all shareguide events!");
        }
        _roomsToolbar?.Clean(logTransInfo);
        this.Thumbnail?.Clean(logTransInfo);
        base.OnClean(logTransInfo);
    }

    /// <summary>
    /// Ignores changes whose sender is not a RoomsToolbar or whose new value is not a bool.
    /// </summary>
    private void RoomsToolbar_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
    {
        if (sender is RoomsToolbar && e.NewValue is bool visible)
        {
            HandleWhiteboardToolbar(visible);
        }
    }

    private void ViewModeHandler(object sender, RoomsEvent e)
    {
        Log.Instance.Info($"{KeyWord},Start");
        // Window events carrying another device's id are ignored; events that are not window
        // events are handled by every view.
        if (e is RoomsWindowEvent windowEvent && windowEvent.DeviceId != DeviceId)
        {
            LogInfo("windowEvent.DeviceId != deviceId,Return");
            return;
        }
        // Every whiteboard, presenting and thumbnail case hides the arrow; only OnCloseWhiteboard
        // passes true to UpdateMeetingLayout.
        switch (e.EventType)
        {
            case RoomsEventType.OnCloseWhiteboardByAppShare:
                whiteboardArrow.IfNotNull(arrow => { arrow.ShowControl = false; });
                _roomsToolbar?.UpdateMeetingLayout(false);
                break;
            case RoomsEventType.OnStopPresent:
                whiteboardArrow.IfNotNull(arrow => { arrow.ShowControl = false; });
                _roomsToolbar?.UpdateMeetingLayout(false);
                break;
            case RoomsEventType.OnWhiteboardOpen:
                whiteboardArrow.IfNotNull(arrow => { arrow.ShowControl = false; });
                _roomsToolbar?.UpdateMeetingLayout(false);
                break;
            case RoomsEventType.OnCloseWhiteboard:
                whiteboardArrow.IfNotNull(arrow => { arrow.ShowControl = false; });
                _roomsToolbar?.UpdateMeetingLayout(true);
                break;
            case RoomsEventType.OnThumbnailPageUp:
            case RoomsEventType.OnThumbnailPageDown:
                whiteboardArrow.IfNotNull(arrow => { arrow.ShowControl = false; });
                _roomsToolbar?.UpdateMeetingLayout(false);
                break;
            // The debug panel's caption test: shown flag, layout and font size (28, 32 or 40).
            case RoomsEventType.OnShowClosedCaption when e.Arguments.Length == 3 && e.Arguments[0] is bool showCc && e.Arguments[1] is int layout && e.Arguments[2] is int fontSize:
                OnEnableCc(showCc);
                // The size maps by threshold: 40 or more gives Large, 32 to 39 Medium, anything
                // lower Small, so 36 gives Medium and 28 gives Small.
                OnCcSettingUpdate((ClosedCaptionsLayoutType)layout, fontSize >= 40 ? ClosedCaptionsTextSize.Large : fontSize >= 32 ? ClosedCaptionsTextSize.Medium : ClosedCaptionsTextSize.Small);
                break;
            // Events whose arguments do not match the expected shape fall through every case and
            // change nothing.
            case RoomsEventType.OnShowCcData when e.Arguments.Length == 1 && e.Arguments[0] is List<CcDataItem> ccItems:
                // Replaces the caption source with a new collection copied from the list rather
                // than adding to it.
                closedCaption.CcSource = new System.Collections.ObjectModel.ObservableCollection<CcDataItem>(ccItems);
                break;
        }
        LogInfo($"EventType={e.EventType},End");
    }

    /// <summary>
    /// 白板模式工具栏处理
    /// </summary>
    private void HandleWhiteboardToolbar(bool showToolbar)
    {
        LogInfo($"Start,showToolbar={showToolbar}");
        // The arrow can only appear while the toolbar is in whiteboard mode; outside it the arrow
        // is always hidden.
        if (_roomsToolbar != null && _roomsToolbar.IsWhiteboard)
        {
            if (!showToolbar)
            {
                whiteboardArrow.IfNotNull(arrow => { arrow.ShowControl = true; });
                // The arrow sits 232 from the bottom in the whiteboard meeting layout and 40 in
                // any other layout or when there is no view model.
                if (ViewModel != null && ViewModel.MeetingLayout == EHostMeetingLayoutType.Whiteboard)
                {
                    whiteboardArrow.Margin=new Thickness(0,0,0,232);
                }
                else
                {
                    whiteboardArrow.Margin = new Thickness(0, 0, 0, 40);
                }
                LogInfo($"Show whiteboard arrow, showToolbar={showToolbar}");
                
            }
            else
            {
                whiteboardArrow.IfNotNull(arrow => { arrow.ShowControl = false; });
                LogInfo($"Hide whiteboard arrow, showToolbar={showToolbar}");
            }
        }
        else
        {
            whiteboardArrow.IfNotNull(arrow => { arrow.ShowControl = false; });
            LogInfo($"Return,showToolbar={showToolbar}, not in whiteboard");
            return;
        }
        LogInfo("End");
    }

    private void OnMeetingStateChanged(object sender, EMeetingState state)
    {
        LogInfo($"Start,state:{state}");
        switch (state)
        {
            // Only InMeeting acts: the toolbar is marked as joined and the connecting process view
            // is cleared; the other listed states do nothing.
            case EMeetingState.InMeeting:
                _roomsToolbar.SetMeetingStateJoined();
                _touchInMeetingProcessController.CleanProcessView();
                break;
            case EMeetingState.NotStarted:
                break;
            case EMeetingState.PreviewMeeting:
                break;
            case EMeetingState.Connecting:
                break;
        }
        LogInfo($"End,state:{state}");
    }

    private void InMeeting_OnShowShareGuide(string meetingId, string paircode, bool istab, bool isShowCameraPreview, InmeetingShareGuideType guideType, string meetingPassword, bool isShowHDMITab,
        bool isShowWirelessly, string wirelessShareCode)
    {
        var enableWirelesslyFfs = CommonServiceCenter.RoomsFeatureFlagService.IsEnableWirelessCastingAirplay.Value;
        LogInfo($"Start,meetingId={meetingId},paircode:{paircode},istab:{istab},isShowCameraPreview:{isShowCameraPreview}, guideType:{guideType},meetingPassword:{meetingPassword.SensitiveDesensitization()},isShowHDMITab:{isShowHDMITab}, isShowWirelessly:{isShowWirelessly},enableWirelesslyFfs:{enableWirelesslyFfs}, wirelessShareCode:{wirelessShareCode}");
        
        // The wireless tab survives only when both the caller and the AirPlay casting feature flag
        // allow it.
        isShowWirelessly &= enableWirelesslyFfs;

        // With wireless sharing allowed, these four guide types show nothing; for example Pairing
        // with the flag on and isShowWirelessly true returns here, while the same call with the
        // flag off goes on to show the guide.
        if (isShowWirelessly
            && (guideType == InmeetingShareGuideType.Pairing
                || guideType == InmeetingShareGuideType.NoSharing
                || guideType == InmeetingShareGuideType.SharePreview
                || guideType == InmeetingShareGuideType.PresenterView))
        {
            LogWarn($"return wirelessly mode! meetingId={meetingId}, guideType:{guideType}, isShowWirelessly:{isShowWirelessly},enableWirelesslyFfs:{enableWirelesslyFfs}");
            return;
        }
        
        var brandShareUrl = RoomsApplication.Instance.GetBrandDomainShareUrl();
        // The meeting's guide type is converted to the UI guide type before being handed to the
        // control.
        var shareGuideEventArgs = new ShareGuideEventArgs(guideType.ToUIShareGuideType(), meetingId, paircode, meetingPassword, istab, wirelessShareCode)
        {
            ShowCameraTab = isShowCameraPreview,
            ShowHdmiTab = isShowHDMITab,
            ShowWirelesslyTab = isShowWirelessly,
            BrandShareUrl = brandShareUrl
        };
        if (ViewModel != null && ViewModel.ViewModelController != null)
        {
            // HDMI share audio is read only when a controller exists; otherwise the argument keeps
            // its default.
            shareGuideEventArgs.EnableHdmiShareAudio = ViewModel.ViewModelController.isEnableShareHDMIAudio();
        }
        DoShowShareGuide(shareGuideEventArgs);
        Log.Instance.Info($"End! ShareGuideArgs:{shareGuideEventArgs}");
    }

    private void DoShowShareGuide(ShareGuideEventArgs args)
    {
        // Each show gets its own LogTransInfo so its log lines can be grouped.
        var logTransInfo = new LogTransInfo();
        LogInfo($"Start,args:{args}", logTransInfo);
        if (_touchShareGuideControl == null)
        {
            _touchShareGuideControl = new TouchShareGuideControl();
        }

        // The control is put into the container before the arguments are applied to it.
        _mutualContainerManager.ShowContent(logTransInfo, _touchShareGuideControl);
        _touchShareGuideControl.ShowShareGuide(args);
        // The open notification is published only in touch mode.
        if (RoomsApplication.Instance.IsTouchMode)
        {
            RoomsEventManager.Publish(RoomsEventType.TouchShareGuide_Open);
        }

        LogInfo("End", logTransInfo);
    }

    private void OnEnableCc(bool isCcEnabled)
    {
        LogInfo($"isCcEnabled:{isCcEnabled}");
        // Collapsed rather than hidden, so the caption container takes no layout space when
        // captions are off.
        ccContainer.Visibility = isCcEnabled ? Visibility.Visible : Visibility.Collapsed;
    }

    private void OnCcSettingUpdate(ClosedCaptionsLayoutType layout, ClosedCaptionsTextSize textSize)
    {
        closedCaption.CcLayout = layout;
        closedCaption.CcFontSize = textSize;
    }

    private void OnCcEvent(List<TranscriptEventItem> eventData)
    {
        // A null list yields an empty collection; each transcript item is wrapped in a CcDataItem
        // and the whole source is replaced.
        closedCaption.CcSource = new System.Collections.ObjectModel.ObservableCollection<CcDataItem>(eventData?.Select(item => new CcDataItem(item)) ?? []);
    }

    private void OnMeetingSharing(bool isEveryoneAllowSharing, bool isRoomsAllowSharing)
    {
        LogInfo($"Start,isEveryoneAllowSharing:{isEveryoneAllowSharing}, isRoomsAllowSharing:{isRoomsAllowSharing}");
        // Does nothing until the share guide has been shown once, since the control is created
        // then.
        _touchShareGuideControl?.ViewModel?.UpdateShowShareGuideBanner(isEveryoneAllowSharing, isRoomsAllowSharing);
        LogInfo("End");
    }

    private void OnHideShareGuide()
    {
        var logTransInfo = new LogTransInfo();
        LogInfo("Start", logTransInfo);
        // Clears whatever the container holds, not only the share guide.
        _mutualContainerManager?.ClearContent(logTransInfo);
        if (RoomsApplication.Instance.IsTouchMode)
        {
            RoomsEventManager.Publish(RoomsEventType.OnHideShareGuide);
        }

        LogInfo("End", logTransInfo);
    }

    private void OnNoHdmiCable(bool isNoHdmiCable)
    {
        LogInfo($"Start,isNoHdmiCable:{isNoHdmiCable}");
        // Forwards the cable state to the guide's view model, if the guide has been created.
        _touchShareGuideControl?.ViewModel?.ONoHdmiCable(isNoHdmiCable);
        LogInfo("End");
    }

    private  void OnEnableShareHDMIAudioUpdated(bool isEnable)
    {
        LogInfo($"Start,isEnable:{isEnable}");
        // Forwards the audio setting to the guide's view model, if the guide has been created.
        _touchShareGuideControl?.ViewModel?.OnEnableShareHDMIAudioUpdated(isEnable);
        LogInfo("End");
    }
}
