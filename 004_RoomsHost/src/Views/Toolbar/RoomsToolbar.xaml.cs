/*
 * Runs a WPF toolbar that shows meeting controls, hides itself after a debounce period, and moves
 * itself for whiteboard mode. Setup waits for both the first load and template application, and
 * whichever comes last starts initialization. That step hooks global mouse events and the host
 * window's mouse routing, so clicks outside the bar collapse it and other clicks restart the
 * auto-hide wait. State from the view model, the whiteboard status manager and RoomsEventManager
 * events is pushed into the item controls of the tab control found in the template. Whiteboard
 * mode collapses the bar to fewer items, hides the move handle, disables dragging and centers the
 * bar. Presentation mode makes every Show call return early, and paired
 * DisableDebounce/EnableDebounce calls suppress auto-hide between them.
 */
using System;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using CommunityToolkit.Mvvm.Messaging;
using DranoNex;
using RoomsHost.Common.Utils.Hook;
using RoomsHost.Event;
using RoomsHost.I18N;
using RoomsHost.Service;
using static RoomsHost.Service.ServiceCenter;
using RoomsHost.UserControls.Dialog;
using RoomsHost.UserControls.Popups;
using RoomsHost.Utils;
using RoomsHost.Utils.Logger;
using RoomsHost.ViewModels.Toolbar;
using RoomsHost.Views.Bases;
using RoomsHost.Views.Toolbar.Items;
using Logger = RoomsHost.Utils.Logger;

namespace RoomsHost.Views.Toolbar;

/// <summary>
/// RoomsToolbar.xaml 的交互逻辑
/// </summary>
public partial class RoomsToolbar : RoomsUserControl
{
    /// <summary>
    /// Holds the most recently constructed toolbar so other code can reach it; OnClean resets it to
    /// null.
    /// </summary>
    public static RoomsToolbar? Instance { get; private set; }
    /// <summary>
    /// OnClean replaces this with null, which is why later handlers reach it through
    /// null-conditional access.
    /// </summary>
    private ToolbarViewModel _viewModel = new ToolbarViewModel();

    //Toolbar connect to IsCollapsed
    public static readonly DependencyProperty IsCollapsedProperty =
        DependencyProperty.Register(nameof(IsCollapsed), typeof(bool), typeof(RoomsToolbar),
        new PropertyMetadata(false, (s, e) => {
            // WPF calls this only when the value actually changes. MaxItemCount is recomputed
            // before the items collapse because CollapseToolbarItems measures the width from
            // MaxItemCount. For example, collapsing in whiteboard mode first sets it to 3, and
            // then the bar is centered by that width.
            if (s is RoomsToolbar toolbar && e.NewValue is bool isCollapsed)
            {
                toolbar.UpdateMaxItemCount();
                toolbar.CollapseToolbarItems(isCollapsed);
            }
        }));

    public bool IsCollapsed
    {
        get => (bool)GetValue(IsCollapsedProperty);
        set => SetValue(IsCollapsedProperty, value);
    }

    //Toolbar connect to MaxItemCount
    public static readonly DependencyProperty MaxItemCountProperty =
        DependencyProperty.Register(nameof(MaxItemCount), typeof(int), typeof(RoomsToolbar),
        new PropertyMetadata(8));

    /// <summary>
    /// The default of 8 matches the expanded value that UpdateMaxItemCount assigns.
    /// </summary>
    public int MaxItemCount
    {
        get => (int)GetValue(MaxItemCountProperty);
        set => SetValue(MaxItemCountProperty, value);
    }

    //Toolbar connect to ShowMovableIcon
    public static readonly DependencyProperty ShowMoveableIconProperty =
        DependencyProperty.Register(nameof(ShowMoveableIcon), typeof(Visibility), typeof(RoomsToolbar),
        new PropertyMetadata(Visibility.Visible));

    /// <summary>
    /// Visible normally; the IsWhiteboard setter collapses it. Show reads it to decide whether to
    /// recenter the bar, and GetToolbarWidth passes it on to the width calculation.
    /// </summary>
    public Visibility ShowMoveableIcon
    {
        get => (Visibility)GetValue(ShowMoveableIconProperty);
        set => SetValue(ShowMoveableIconProperty, value);
    }

    private bool _isWhiteboard;
    /// <summary>
    /// The setter does not touch IsCollapsed. Callers that also need the collapsed layout set
    /// IsCollapsed afterwards, as UpdateWhiteboardToolbarSizeAndPosition does.
    /// </summary>
    public bool IsWhiteboard
    {
        get => _isWhiteboard;
        set
        {
            _isWhiteboard = value;
            ShowMoveableIcon = _isWhiteboard ? Visibility.Collapsed : Visibility.Visible;
            UpdateMaxItemCount();
        }
    }

    /// <summary>
    /// Schedules the delayed auto-hide. Being a debounce, each call replaces the pending one, so
    /// every Show(true) restarts the wait.
    /// </summary>
    private readonly RateLimiter _rateLimiter = new(System.Windows.Threading.DispatcherPriority.ApplicationIdle);
    /// <summary>
    /// Set by DisableMoveable and cleared by EnableMoveable; UpdateToolbarMoveableStatus combines
    /// it with IsWhiteboard.
    /// </summary>
    private bool focusDisableMoveable = false;
    /// <summary>
    /// Set when a window mouse-down lands on a FrameworkElementAdorner, so that the matching
    /// mouse-up re-arms auto-hide.
    /// </summary>
    private bool _mouseDownInPopupAdorner = false;
    /// <summary>
    /// Records that the window mouse-down handler processed the press; the mouse-up handler reads
    /// it and then clears it.
    /// </summary>
    private bool _previewMouseDownAdorner = false;
    /// <summary>
    /// True between a global hook mouse-down and the following mouse-up.
    /// </summary>
    private bool _isGlobalMouseDown;

    /// <summary>
    /// Initialize needs both this and isTemplateApply to be true. OnViewFirstLoaded sets this flag
    /// and OnApplyTemplate sets the other, so whichever runs second triggers initialization.
    /// </summary>
    private bool isStarted = false;
    private bool isTemplateApply = false;
    private Window? _adornerOfWindow;
    private ToolbarTabControl? _toolbarTabControl;
    private ToolbarMoveableContainer? _toolbarMoveableContainer;
    /// <summary>
    /// True while at least one DisableDebounce call has no matching EnableDebounce. It blocks the
    /// auto-hide in Show and the click-outside collapse.
    /// </summary>
    private bool isDisableDebounce = false;
    /// <summary>
    /// Set at the end of OnInitialize's hook setup; EnterPresentationMode collapses the bar only
    /// after this.
    /// </summary>
    private bool isInited = false;
    /// <summary>
    /// Created lazily by ShowNoInternetDialog and cleared once ShowDialog returns, so
    /// CloseNoInternetDialog acts only while a reference is held.
    /// </summary>
    private IMessageDialog? noInternetDialog;
    /// <summary>
    /// Last share-button visibility pushed from the view model. When false it overrides every other
    /// input in UpdateShareEntrance.
    /// </summary>
    private bool _mgrShowShare = true;
    private bool _hasUpdateStatus = false;
    /// <summary>
    /// Combined with IsWhiteboard in GetToolbarMarginBottom.
    /// </summary>
    private bool _isFilmstripView = false;
    /// <summary>
    /// While true, Show returns immediately and the window mouse-down handler ignores presses.
    /// </summary>
    private bool _isPresentationMode = false;
    private bool _isMeetingStateJoined = false;

    /// <summary>
    /// Nesting depth of DisableDebounce calls; EnableDebounce never lets it go below zero.
    /// </summary>
    private int _disableDebounceCount = 0;
    private const double TOOLBAR_DEFAULT_MARGIN_BOTTOM = 40;
    /// <summary>
    /// Bottom margin used only when whiteboard and filmstrip layout are both active; otherwise 40
    /// is used.
    /// </summary>
    private const double TOOLBAR_WHITEBOARD_FILMSTRIP_MARGIN_BOTTOM = 232;
    private WhiteboardStatusManager? _whiteboardStatusManager;
    /// <summary>
    /// The constructor only subscribes to view-model, whiteboard-manager and RoomsEventManager
    /// events, and OnClean removes these subscriptions. Work that needs template parts is deferred
    /// until both the template and the first load have happened.
    /// </summary>
    public RoomsToolbar()
    {
        InitializeComponent();
        Name = nameof(RoomsToolbar);
        DataContext = _viewModel;
        _viewModel.OnNetworkConnectedStatusUpdated += OnNetworkConnectedStatusUpdated;
        _viewModel.OnViewLayoutShowStatusUpdated += onViewLayoutShowStatusUpdated;
        _viewModel.OnShareScreenButtonShowStatusUpdate +=
            OnShareScreenButtonShowStatusUpdate;
        _viewModel.OnLDOfWhiteboardChanged += ViewModel_OnLDOfWhiteboardChanged;
        _viewModel.OnWhiteboardSharingResult += ViewModel_OnWhiteboardSharingResult;
        _whiteboardStatusManager = new WhiteboardStatusManager();
        _whiteboardStatusManager.OnButtonStatusUpdated += OnWhitebordButtonStatusUpdated;
        RoomsEventManager.AddHandler<WhiteBoardStatusArgs>(this, RoomsEventType.Ui_WhiteboardStateChanged, UI_OnWhiteBoardStatusUpdated);
        RoomsEventManager.AddHandler(this, new[] { RoomsEventType.ShowButtonView, RoomsEventType.HideButtonView, RoomsEventType.TouchShareGuide_Open, RoomsEventType.TouchShareGuide_Close,
            RoomsEventType.TouchShareGuide_HidePanel, RoomsEventType.Toolbar_ChangeAudioStatus, RoomsEventType.Toolbar_ChangeVideoStatus }, ShowOrHideViewHandler);

        Instance = this;
    }

    /// <summary>
    /// The bar can be dragged only when neither DisableMoveable nor whiteboard mode is in effect.
    /// If the container has not been found, the computed state is not applied and only an error is
    /// logged.
    /// </summary>
    private void UpdateToolbarMoveableStatus()
    {
        LogInfo($",{nameof(focusDisableMoveable)}={focusDisableMoveable},{nameof(IsWhiteboard)}={IsWhiteboard},Start");
        var toolbarMoveableStatus = true;
        if (focusDisableMoveable || IsWhiteboard)
        {
            toolbarMoveableStatus = false;
        }
        if (_toolbarMoveableContainer is not null)
        {
            _toolbarMoveableContainer.Enabled = toolbarMoveableStatus;
            LogInfo($",ToolbarMoveableStatus={toolbarMoveableStatus},End");
            return;
        }
        Logger.Log.Instance.Error(",_toolbarMoveableContainer = null,End");
    }

    /// <summary>
    /// Collapsed whiteboard gives 3 items, collapsed otherwise gives 2, and expanded gives 8
    /// regardless of whiteboard.
    /// </summary>
    private void UpdateMaxItemCount()
    {
        if (IsCollapsed)
        {
            if (IsWhiteboard)
            {
                MaxItemCount = 3;
                return;
            }
            MaxItemCount = 2;
            return;
        }
        MaxItemCount = 8;
    }
    /// <summary>
    /// Does the same add/remove as onViewLayoutShowStatusUpdated, but takes the initial setting
    /// from the view model. It looks up the tab control in the template each time rather than using
    /// the cached field.
    /// </summary>
    private void SetDefaultDisableOrEnableViewLayout()
    {
        bool enable = _viewModel.isShowViewLayoutButton();
        LogInfo($",SetDefaultDisableOrEnableViewLayout,enable={enable},Start");
        if (Template.FindName("toolbarTabControl", this) is not ToolbarTabControl toolbarTabControl)
        {
            Logger.Log.Instance.Error($",SetDefaultDisableOrEnableViewLayout,enable={enable},Can't find toolbarTabControl,Return");
            return;
        }
        if (enable)
        {
            toolbarTabControl.AddToolbarItem(ToolbarItemType.Layout);

        }
        else
        {
            toolbarTabControl.RemoveToolbarItem(ToolbarItemType.Layout);
        }
        LogInfo($",SetDefaultDisableOrEnableViewLayout,enable={enable},End");
    }
    /// <summary>
    /// Reached from the view model event and from ShowButtonView/HideButtonView events. It adds or
    /// removes the Layout item, and does nothing if the template part is missing.
    /// </summary>
    private void onViewLayoutShowStatusUpdated(bool enable)
    {
        LogInfo($",onViewLayoutShowStatusUpdated,enable={enable},Start");
        if (Template.FindName("toolbarTabControl", this) is not ToolbarTabControl toolbarTabControl)
        {
            Logger.Log.Instance.Error($",onViewLayoutShowStatusUpdated,enable={enable},Can't find toolbarTabControl,Return");
            return;
        }
        if (enable)
        {
            toolbarTabControl.AddToolbarItem(ToolbarItemType.Layout);

        }
        else
        {
            toolbarTabControl.RemoveToolbarItem(ToolbarItemType.Layout);
        }
        LogInfo($",onViewLayoutShowStatusUpdated,enable={enable},End");
    }
    /// <summary>
    /// On disconnect, items are first reset to their defaults (with mute states reapplied) and then
    /// the dialog is shown; on reconnect, only the dialog is closed.
    /// </summary>
    private void OnNetworkConnectedStatusUpdated(bool status)
    {
        LogInfo($",OnNetworkConnectedStatusUpdated,status={status}");
        if (status == false)
        {
            LoadAllItemsDefaultValues();
            ShowNoInternetDialog();
            return;
        }
        CloseNoInternetDialog();
    }
    private void ShowNoInternetDialog()
    {
        LogInfo($",Start");
        // Reuses an existing dialog if one is held, otherwise builds it from localized title and
        // message strings.
        noInternetDialog ??= DialogUtil.GetSimpleDialog(I18NKeys.NoInternetConnection.GetLocalizationString(), I18NKeys.NoInternetConnectionMessage.GetLocalizationString());
        noInternetDialog.ShowDialog();
        noInternetDialog = null;
        LogInfo($",End");
    }
    private void CloseNoInternetDialog()
    {
        LogInfo($",Start");
        if (noInternetDialog is null)
        {
            LogInfo($",Return");
            return;

        }
        noInternetDialog.Close();
        noInternetDialog = null;
        LogInfo($",End");
    }
    /// <summary>
    /// Hooks the window found by walking visual parents, so the control must already be in the
    /// visual tree. Passing true registers for handled events too, so clicks still arrive even
    /// after another element marked them handled.
    /// </summary>
    private void RegisterMouseDownHandler()
    {
        _adornerOfWindow = this.GetVisualParent<Window>();
        if (_adornerOfWindow is not null)
        {
            _adornerOfWindow.AddHandler(Mouse.MouseUpEvent, new MouseButtonEventHandler(OnAdornerOfWindow_PreviewMouseUp), true);
            _adornerOfWindow.AddHandler(Mouse.MouseDownEvent, new MouseButtonEventHandler(OnAdornerOfWindow_PreviewMouseDown), true);
        }
    }
    private void ReleaseMouseDownHandler()
    {
        if (_adornerOfWindow is not null)
        {
            // A new delegate for the same method and target compares equal to the registered one,
            // so these calls remove the handlers added in RegisterMouseDownHandler.
            _adornerOfWindow.RemoveHandler(Mouse.MouseUpEvent, new MouseButtonEventHandler(OnAdornerOfWindow_PreviewMouseUp));
            _adornerOfWindow.RemoveHandler(Mouse.MouseDownEvent, new MouseButtonEventHandler(OnAdornerOfWindow_PreviewMouseDown));
        }
    }

    /// <summary>
    /// Pressing on the toolbar keeps it visible without arming the timer; the matching
    /// OnPreviewMouseUp shows it again with auto-hide, which restarts the wait.
    /// </summary>
    protected override void OnPreviewMouseDown(MouseButtonEventArgs e)
    {
        base.OnPreviewMouseDown(e);
        LogInfo(nameof(OnPreviewMouseDown));
        Show(false);
    }

    protected override void OnPreviewMouseUp(MouseButtonEventArgs e)
    {
        base.OnPreviewMouseUp(e);
        LogInfo(nameof(OnPreviewMouseUp));
        Show(true);
    }

    /// <summary>
    /// Called on a global mouse-up while _isGlobalMouseDown is still true, so normally it re-arms
    /// auto-hide only if some WPF element still holds mouse capture. A mouse-up with no recorded
    /// global mouse-down always re-arms.
    /// </summary>
    private void ShowAutoHideIfPreviewMouseDown()
    {
        LogInfo($"{nameof(ShowAutoHideIfPreviewMouseDown)} {Mouse.Captured}");
        if (!_isGlobalMouseDown || Mouse.Captured is not null)
        {
            Show(true);
        }
    }

    /// <summary>
    /// Re-arms auto-hide when the press began on a popup adorner, or when the mouse-down handler
    /// did not record this press. After a click outside that collapsed the bar, neither is true, so
    /// the bar stays hidden.
    /// </summary>
    private void OnAdornerOfWindow_PreviewMouseUp(object sender, MouseButtonEventArgs e)
    {
        if (IsWhiteboard)
        {
            LogInfo("return, is whiteboard!");
            return;
        }
        LogInfo($"{nameof(OnAdornerOfWindow_PreviewMouseUp)} {_mouseDownInPopupAdorner} {_previewMouseDownAdorner}");
        if (_mouseDownInPopupAdorner || !_previewMouseDownAdorner)
        {
            _mouseDownInPopupAdorner = false;
            Show(true);
        }
        _previewMouseDownAdorner = false;
    }

    /// <summary>
    /// Whiteboard and presentation modes skip this handler entirely. Otherwise the press is
    /// recorded, and a collapsed bar is shown with auto-hide. A press on a popup adorner keeps the
    /// bar shown without a timer, and a press outside the bar collapses it at once.
    /// </summary>
    private void OnAdornerOfWindow_PreviewMouseDown(object sender, MouseButtonEventArgs e)
    {
        if (IsWhiteboard)
        {
            LogInfo("return, is whiteboard!");
            return;
        }
        if (_isPresentationMode)
        {
            return;
        }
        _previewMouseDownAdorner = true;
        if (Visibility == Visibility.Collapsed)
        {
            LogInfo($"{nameof(OnAdornerOfWindow_PreviewMouseDown)} Visibility.Collapsed");
            Show(true);
            return;
        }

        // Checks the adorner layer first, because popups drawn there are outside the toolbar's own
        // visual hit area.
        var layer = AdornerLayer.GetAdornerLayer(this);
        var position = e.GetPosition(layer);
        var adorner = layer?.AdornerHitTest(position)?.Adorner;
        if (adorner is FrameworkElementAdorner)
        {
            LogInfo($"{nameof(OnAdornerOfWindow_PreviewMouseDown)} FrameworkElementAdorner Show");
            Show(false);
            _mouseDownInPopupAdorner = true;
            return;
        }

        var positionInToolbar = e.GetPosition(this);
        var hitTestResult = VisualTreeHelper.HitTest(this, positionInToolbar);
        // A null hit test means the press was outside the toolbar's visuals. The bar collapses
        // immediately unless DisableDebounce is in effect.
        if (hitTestResult is null && Visibility == Visibility.Visible && !isDisableDebounce)
        {
            LogInfo($"{nameof(OnAdornerOfWindow_PreviewMouseDown)} Visibility.Visible");
            Visibility = Visibility.Collapsed;
        }
    }

    /// <summary>
    /// Arranges the control at its content's desired size instead of the space offered, so the
    /// control does not stretch beyond its content.
    /// </summary>
    protected override Size ArrangeOverride(Size arrangeSize)
    {
        if (Content is UIElement uie)
        {
            return base.ArrangeOverride(uie.DesiredSize);
        }
        else
        {
            return base.ArrangeOverride(arrangeSize);
        }
    }

    public override void OnApplyTemplate()
    {
        var logTransInfo = new LogTransInfo();
        LogInfo($"Start", logTransInfo);
        base.OnApplyTemplate();
        // The lookups cache the template parts for later use; their results are not needed here.
        CheckToolbarContainerReady();
        CheckToolbarControlReady();
        this.isTemplateApply = true;
        if (this.isStarted && this.isTemplateApply)
        {
            Initialize(logTransInfo);
        }
        LogInfo($"End", logTransInfo);

    }

    /// <summary>
    /// Looks up the container lazily and caches it with ??=, so the method can be called before the
    /// template exists and succeeds once it does.
    /// </summary>
    private bool CheckToolbarContainerReady()
    {
        _toolbarMoveableContainer ??= Template.FindName("toolbarMoveableContainer", this) as ToolbarMoveableContainer;
        return _toolbarMoveableContainer is not null;
    }

    private bool CheckToolbarControlReady()
    {
        _toolbarTabControl ??= Template.FindName("toolbarTabControl", this) as ToolbarTabControl;
        return _toolbarTabControl is not null;
    }

    /// <summary>
    /// When in whiteboard mode, the bar is also recentered, because collapsing changes its width.
    /// </summary>
    private void CollapseToolbarItems(bool isCollapsed)
    {
        if (CheckToolbarControlReady())
        {
            _toolbarTabControl!.CollapseItem(isCollapsed);
        }
        if (IsWhiteboard && CheckToolbarContainerReady())
        {
            var toolbarWidth = GetToolbarWidth();
            _toolbarMoveableContainer!.SetToolBarToCenter(toolbarWidth, GetToolbarMarginBottom());
            LogInfo($"set position, toolbarWidth:{toolbarWidth}, margin-bottom:{GetToolbarMarginBottom()}");
        }
        LogInfo($"collapse toolbar tab items!");

    }

    /// <summary>
    /// 389 and 941 are fallback widths, used only when the tab control cannot be found; otherwise
    /// the control computes the width from the collapsed state, the move-icon visibility and
    /// MaxItemCount.
    /// </summary>
    private double GetToolbarWidth()
    {
        //default baseTranslateX
        double toolbarWidth = IsCollapsed ? 389 : 941;

        if (CheckToolbarControlReady())
        {
            toolbarWidth = _toolbarTabControl!.GetToolbarWidth(IsCollapsed, ShowMoveableIcon == Visibility.Visible, MaxItemCount);

        }
        LogInfo($"get toolbar width: {toolbarWidth}, {nameof(IsCollapsed)}:{IsCollapsed}, {nameof(MaxItemCount)}:{MaxItemCount}, {nameof(ShowMoveableIcon)}:{ShowMoveableIcon}");
        return toolbarWidth;
    }

    /// <summary>
    /// Runs once the template parts exist (see OnApplyTemplate): the items get the view model and
    /// their defaults, the global mouse hooks restart auto-hide, and the bar shows.
    /// </summary>
    protected override void OnInitialize(LogTransInfo logTransInfo)
    {
        base.OnInitialize(logTransInfo);
        _viewModel.Init();
        _toolbarTabControl?.Init();
        // Global hooks see presses outside this window. A hook mouse-down cancels a pending hide,
        // and the mouse-up may re-arm it.
        ServiceCenter.InputDeviceMonitorService.MouseHookHelper.MouseDown += OnMouseHookHelperMouseDown;
        ServiceCenter.InputDeviceMonitorService.MouseHookHelper.MouseUp += OnMouseHookHelperMouseUp;
        RegisterMouseDownHandler();
        isInited = true;
        SetDefaultDisableOrEnableViewLayout();
        // Defaults load after the view model and the items are initialized, and the audio/video
        // mute state is reapplied on top of them.
        LoadAllItemsDefaultValues();
        Show(true);
    }

    /// <summary>
    /// Sets the load flag and, if the template has already been applied, starts initialization.
    /// </summary>
    protected override void OnViewFirstLoaded(LogTransInfo logTransInfo)
    {
        base.OnViewFirstLoaded(logTransInfo);
        this.isStarted = true;
        if (this.isStarted && this.isTemplateApply)
        {
            Initialize(logTransInfo);
        }
    }

    /// <summary>
    /// Clears the static instance first, then detaches every event source that was attached in the
    /// constructor and in OnInitialize, disposes the tab control, cancels any pending hide, and
    /// finally releases the view model.
    /// </summary>
    protected override void OnClean(LogTransInfo logTransInfo)
    {
        Instance = null;
        CloseNoInternetDialog();
        RoomsEventManager.RemoveHandler(this);
        ServiceCenter.InputDeviceMonitorService.MouseHookHelper.MouseDown -= OnMouseHookHelperMouseDown;
        ServiceCenter.InputDeviceMonitorService.MouseHookHelper.MouseUp -= OnMouseHookHelperMouseUp;
        ReleaseMouseDownHandler();

        _toolbarTabControl?.Dispose();

        if (_viewModel is not null)
        {
            _viewModel.OnNetworkConnectedStatusUpdated -= OnNetworkConnectedStatusUpdated;
            _viewModel.OnViewLayoutShowStatusUpdated -= onViewLayoutShowStatusUpdated;
            _viewModel.OnShareScreenButtonShowStatusUpdate -=
                OnShareScreenButtonShowStatusUpdate;
            _viewModel.OnLDOfWhiteboardChanged -= ViewModel_OnLDOfWhiteboardChanged;
            _viewModel.OnWhiteboardSharingResult -= ViewModel_OnWhiteboardSharingResult;
        }
        if (_whiteboardStatusManager is not null)
        {
            _whiteboardStatusManager.OnButtonStatusUpdated -= OnWhitebordButtonStatusUpdated;
            _whiteboardStatusManager = null;
        }
        StopRateLimiter();
        _viewModel?.Clean();
        _viewModel?.Dispose();
        // Later handlers that still fire use null-conditional access on this field.
        _viewModel = null!;
        DataContext = null;
        RoomsEventManager.RemoveHandler(this);
        base.OnClean(logTransInfo);
    }

    /// <summary>
    /// Any global press cancels the pending auto-hide, so the bar does not vanish mid-interaction.
    /// </summary>
    private void OnMouseHookHelperMouseDown(object? sender, MouseHookEventArgs e)
    {
        Logger.Log.Instance.Info("GlobalMouseDownEventCapturer");
        StopRateLimiter();
        _isGlobalMouseDown = true;
    }

    private void OnMouseHookHelperMouseUp(object? sender, MouseHookEventArgs e)
    {
        Logger.Log.Instance.Info("GlobalMouseUpEventCapturer");
        // The check must run before the flag is cleared, because ShowAutoHideIfPreviewMouseDown
        // reads it.
        ShowAutoHideIfPreviewMouseDown();
        _isGlobalMouseDown = false;
    }


    /// <summary>
    /// If the container is not yet found, the request is dropped without changing the flag, so a
    /// call before the template is applied has no later effect.
    /// </summary>
    public void EnableMoveable()
    {
        if (_toolbarMoveableContainer is null)
        {
            Logger.Log.Instance.Error($"{nameof(_toolbarMoveableContainer)}=null");
            return;
        }
        focusDisableMoveable = false;
        UpdateToolbarMoveableStatus();
        LogInfo($"{nameof(EnableMoveable)},Success");
    }

    public void DisableMoveable()
    {
        if (_toolbarMoveableContainer is null)
        {
            Logger.Log.Instance.Error($"{nameof(_toolbarMoveableContainer)}=null");
            return;
        }
        focusDisableMoveable = true;
        UpdateToolbarMoveableStatus();
        LogInfo($"{nameof(DisableMoveable)},Success");
    }

    /// <summary>
    /// With autoHide false the bar just becomes visible and any pending hide keeps running. With
    /// true, the collapse is scheduled again unless DisableDebounce is in effect.
    /// </summary>
    private void Show(bool autoHide = true)
    {
        if (_isPresentationMode)
        {
            return;
        }
        Visibility = Visibility.Visible;
        // A hidden move icon means whiteboard mode, where the bar is recentered on every show
        // using the current width and bottom margin.
        if (ShowMoveableIcon != Visibility.Visible && CheckToolbarContainerReady())
        {

            var toolbarWidth = GetToolbarWidth();
            _toolbarMoveableContainer!.SetToolBarToCenter(toolbarWidth, GetToolbarMarginBottom());
            LogInfo($"show set position, toolbarWidth:{toolbarWidth}, margin-bottom:{GetToolbarMarginBottom()}");
        }
        LogInfo($"{nameof(Show)} autohide:{autoHide}, isWhiteboard:{IsWhiteboard}");
        if (!autoHide)
        {
            LogInfo($"{nameof(Show)} autohide:{autoHide}, isWhiteboard:{IsWhiteboard}, {nameof(isDisableDebounce)}:{isDisableDebounce}");
            return;
        }
        if (isDisableDebounce)
        {
            LogInfo($"{nameof(Show)} autohide:{autoHide}, isWhiteboard:{IsWhiteboard}, {nameof(isDisableDebounce)}:{isDisableDebounce}");
            return;
        }
        _rateLimiter.Debounce(10000, () =>
        {
            // The collapse is run through the control's Dispatcher, so the Visibility change
            // happens on the UI thread.
            Dispatcher.Invoke(() =>
            {
                LogInfo($"{nameof(Show)} {nameof(_rateLimiter.Debounce)}");
                Visibility = Visibility.Collapsed;
            });
        });
    }

    /// <summary>
    /// 请注意 DisableDebounce调用次数必须与EnableDebounce调用次数一致
    /// 实质解决bug37238问题，因为share部分存在多处自身hide相关的调用
    /// 大改会影响现在的产品稳定性故而暂时处理
    /// </summary> 
    public void DisableDebounce([CallerMemberName] string callerMemberName = "Unknow", [CallerFilePath] string callerFilePath = "Unknow")
    {
        var caller = Logger.Log.GetCallerMethodName(callerFilePath, callerMemberName);
        LogInfo($"Start,caller={caller}");
        // Only the outermost call takes effect: it shows the bar, blocks auto-hide and cancels the
        // pending hide. Nested calls only raise the count.
        if (_disableDebounceCount == 0)
        {
            LogInfo("End,DisableDebounce");
            Visibility = Visibility.Visible;
            isDisableDebounce = true;
            StopRateLimiter();
        }
        else
        {
            LogInfo($"Return,DisableDebounce _disableDebounceCount:{_disableDebounceCount}");
        }
        _disableDebounceCount += 1;
    }
    /// <summary>
    /// Passes a zero delay with no action, replacing any pending collapse so that it does not fire.
    /// </summary>
    public void StopRateLimiter()
    {

        LogInfo($"{nameof(StopRateLimiter)}");
        _rateLimiter.Debounce(0, null);
    }

    /// <summary>
    /// 请注意 DisableDebounce调用次数必须与EnableDebounce调用次数一致
    /// 实质解决bug37238问题，因为share部分存在多处自身hide相关的调用
    /// 大改会影响现在的产品稳定性故而暂时处理
    /// </summary>
    public void EnableDebounce([CallerMemberName] string callerMemberName = "Unknow", [CallerFilePath] string callerFilePath = "Unknow")
    {
        var caller = Logger.Log.GetCallerMethodName(callerFilePath, callerMemberName);
        LogInfo($"Start,caller={caller}");
        // For example, two DisableDebounce calls give a count of 2. The first EnableDebounce
        // brings it to 1 and the bar stays pinned; the second brings it to 0, clears the flag and
        // calls Show, which re-arms auto-hide. An extra call at 0 stays at 0 and calls Show again.
        _disableDebounceCount -= 1;
        if (_disableDebounceCount < 0)
        {
            _disableDebounceCount = 0;
        }
        if (_disableDebounceCount == 0)
        {
            LogInfo(($"End,EnableDebounce"));
            isDisableDebounce = false;
            Show();
        }
        else
        {
            LogInfo($"Return,EnableDebounce _disableDebounceCount:{_disableDebounceCount}");
        }
    }
    /// <summary>
    /// Dispatches the shared RoomsEventManager subscription by event type; unlisted types fall
    /// through without action.
    /// </summary>
    private void ShowOrHideViewHandler(object sender, RoomsEvent e)
    {
        if (e.EventType == RoomsEventType.ShowButtonView)
        {
            onViewLayoutShowStatusUpdated(true);
        }
        else if (e.EventType == RoomsEventType.HideButtonView)
        {
            onViewLayoutShowStatusUpdated(false);
        }
        else if (e.EventType == RoomsEventType.TouchShareGuide_Open)
        {
            SetShareGuideStatus(true);
        }
        else if (e.EventType == RoomsEventType.TouchShareGuide_Close)
        {
            SetShareGuideStatus(false);
        }
        else if (e.EventType == RoomsEventType.TouchShareGuide_HidePanel)
        {
            HidePanel();
        }
        else if (e.EventType == RoomsEventType.Toolbar_ChangeAudioStatus)
        {
            // Audio and video events are applied only when they carry exactly one argument and
            // that argument is a bool; anything else is ignored.
            if (e.Arguments.Length == 1)
            {
                var param = e.Arguments[0];
                if (param is bool isMute)
                {
                    ChangeToolbarAudioStatus(isMute);
                }
            }
        }
        else if (e.EventType == RoomsEventType.Toolbar_ChangeVideoStatus)
        {
            if (e.Arguments.Length == 1)
            {
                var param = e.Arguments[0];
                if (param is bool isMute)
                {
                    ChangeToolbarVideoStatus(isMute);
                }
            }
        }
    }
    /// <summary>
    /// Updates only the first ItemAudio found, and does nothing before the tab control is cached.
    /// </summary>
    private void ChangeToolbarAudioStatus(bool isMute)
    {
        if (_toolbarTabControl is null)
        {
            return;
        }
        foreach (var item in _toolbarTabControl.Items)
        {
            if (item is ItemAudio itemAudio)
            {
                itemAudio.ChangeStatus(isMute);
                break;
            }
        }
    }
    private void ChangeToolbarVideoStatus(bool isMute)
    {
        if (_toolbarTabControl is null)
        {
            return;
        }
        foreach (var item in _toolbarTabControl.Items)
        {
            if (item is ItemVideo itemVideo)
            {
                itemVideo.ChangeStatus(isMute);
                break;
            }
        }
    }
    /// <summary>
    /// Unlike HidePanel, this loop updates every ItemShare, not just the first.
    /// </summary>
    private void SetShareGuideStatus(bool isOpened)
    {
        if (_toolbarTabControl is null)
        {
            return;
        }
        if (isOpened)
        {
            // Clearing the selected panel index closes any open panel when the guide opens.
            _toolbarTabControl.PanelSelectedIndex = -1;
        }

        foreach (var item in _toolbarTabControl.Items)
        {
            if (item is ItemShare share)
            {
                share.ChangeButtonStatus(isOpened);
            }
        }
    }
    /// <summary>
    /// Stores the view model's value before refreshing, because UpdateShareEntrance reads the
    /// stored field rather than only its argument.
    /// </summary>
    private void SetDefaultDisableOrEnableShareButton(bool visible)
    {
        LogInfo($"{nameof(SetDefaultDisableOrEnableShareButton)},enable={visible}, old mgrShareStatus:{_mgrShowShare}, Start");
        _mgrShowShare = visible;
        UpdateShareEntrance(visible);
        LogInfo($"{nameof(SetDefaultDisableOrEnableShareButton)},enable={visible}, new mgrShareStatus:{_mgrShowShare}, End");

    }

    /// <summary>
    /// Applies the rules in order of precedence. A false _mgrShowShare hides the share item
    /// whatever is passed in. Otherwise, a whiteboard manager reporting ShowShareEntrance false
    /// forces a hide, and failing both the argument decides. For example, passing true while the
    /// manager says false hides the item. The share guide is closed whenever the item is hidden.
    /// </summary>
    private void UpdateShareEntrance(bool showShare, [CallerMemberName] string caller = "unknow")
    {
        LogInfo($"showShare={showShare}, mgrShowShare:{_mgrShowShare}, caller:{caller}, Start");
        var itemShare = GetToolbarItem<ItemShare>();
        if (itemShare is not null)
        {
            if (_mgrShowShare == false)
            {
                itemShare.HideShareGuide();
                itemShare.IsVisibled = false;
                LogWarn($"showShare={showShare}, mgrShowShare:{_mgrShowShare}, caller:{caller}. IsWhiteboard:{IsWhiteboard}");
            }
            else
            {
                if (_whiteboardStatusManager is not null && _whiteboardStatusManager.ShowShareEntrance == false)
                {
                    LogWarn($"showShare source:{showShare}, new value:false, mgrShowShare:{_mgrShowShare}, caller:{caller}. IsWhiteboard:{IsWhiteboard}");
                    showShare = false;
                }
                if (showShare == false)
                {
                    itemShare.HideShareGuide();
                }
                itemShare.IsVisibled = showShare;
            }

        }
        LogInfo($"showShare={showShare}, itemShare.IsVisibled:{itemShare?.IsVisibled}, caller:{caller}, end");
    }

    /// <summary>
    /// Returns the first item assignable to T, or default when the tab control is not cached or no
    /// item matches.
    /// </summary>
    private T? GetToolbarItem<T>()
    {
        LogInfo($"GetToolbarItem:{nameof(T)}");
        if (_toolbarTabControl is not null)
        {
            foreach (var item in _toolbarTabControl.Items)
            {
                if (item is T toolItem)
                {
                    LogInfo($"GetToolbarItem:{nameof(T)}, hashcode:{toolItem?.GetHashCode()}");
                    return toolItem;
                }
            }
        }
        LogInfo($"GetToolbarItem:{nameof(T)}, not found!");
        return default;
    }
    private void OnShareScreenButtonShowStatusUpdate(bool isShow)
    {
        LogInfo($"[TouchShareGuide] OnShareScreenButtonShowStatusUpdate, isShow: {isShow}");
        SetDefaultDisableOrEnableShareButton(isShow);
    }
    /// <summary>
    /// Closes the first share item's guide and clears the selected panel index.
    /// </summary>
    private void HidePanel()
    {
        if (_toolbarTabControl is not null)
        {
            foreach (var item in _toolbarTabControl.Items)
            {
                if (item is ItemShare share)
                {
                    share.HideShareGuide();
                    break;
                }
            }
            _toolbarTabControl.PanelSelectedIndex = -1;
        }
    }
    /// <summary>
    /// Before initialization only the flag is set; the collapse is left to Show, which stays
    /// blocked while the flag is set.
    /// </summary>
    public void EnterPresentationMode()
    {
        _isPresentationMode = true;
        if (isInited)
        {
            this.Visibility = Visibility.Collapsed;
        }
        LogInfo($"");
    }
    /// <summary>
    /// The flag must be cleared first, because Show does nothing while it is set. Items are
    /// re-enabled and reset through SetMeetingStateJoined before the bar is shown.
    /// </summary>
    public void LeavePresentationMode()
    {
        _isPresentationMode = false;
        this.SetMeetingStateJoined();
        Show(true);
        LogInfo($"");
    }

    #region Whiteboard
    /// <summary>
    /// Handles the manager's button-status event: it refreshes the whiteboard item from the
    /// manager's state and then recomputes the share entrance from the manager's ShowShareEntrance.
    /// </summary>
    private void OnWhitebordButtonStatusUpdated(object? sender, EventArgs e)
    {
        LogInfo($"<Whiteboard> OnWhitebordButtonStatusUpdated:{sender}");
        if (CheckWhiteboardStatusManager())
        {
            UpdateWhiteboardButtonStatus(_whiteboardStatusManager!.WhiteboardButtonStatus, _whiteboardStatusManager.IsWhiteboard);
            UpdateShareEntrance(_whiteboardStatusManager.ShowShareEntrance);
        }

    }
    private bool CheckWhiteboardStatusManager()
    {
        if (this._whiteboardStatusManager is null)
        {
            LogError("<Whiteboard> _whiteboardStatusManager is dispose!");
            return false;
        }
        return true;
    }
    /// <summary>
    /// Status events from the UI feed the same manager as the view model results, tagged as
    /// UICallback so the two sources can be told apart.
    /// </summary>
    private void UI_OnWhiteBoardStatusUpdated(object sender, RoomsEventMessage<WhiteBoardStatusArgs> message)
    {
        var source = message.Message;
        LogInfo($"<Whiteboard> update whiteboard status! source:{source.WhiteBoardStatus}, start!");
        if (source.WhiteBoardStatus == EWhiteboardSharingResult.CLOSE_WHITEBOARD_SUCCESS)
        {
            // The event of the UI destruction already exists in the viewmodel, this event does not need to be handled
            LogWarn($"<Whiteboard> no need hanel UI CLOSE_WHITEBOARD_SUCCESS message! source:{source.WhiteBoardStatus}!");
            return;
        }
        if (CheckWhiteboardStatusManager())
        {
            this._whiteboardStatusManager!.UpdateStatus(source.WhiteBoardStatus, CallerType.UICallback);
        }
        LogWarn($"<Whiteboard> update whiteboard status! source:{source.WhiteBoardStatus}, end!");
    }
    /// <summary>
    /// Forwards the view model's sharing result to the manager, tagged as MgrCallback.
    /// </summary>
    private void ViewModel_OnWhiteboardSharingResult(EWhiteboardSharingResult result)
    {
        LogInfo($"<Whiteboard> update status! source:{result}, start!");
        if (CheckWhiteboardStatusManager())
        {
            this._whiteboardStatusManager!.UpdateStatus(result, CallerType.MgrCallback);
        }
        LogWarn($"<Whiteboard> update status! source:{result}, end!");

    }
    /// <summary>
    /// Forwards the flag to the manager's UpdateLD; nothing changes if the manager has already been
    /// released.
    /// </summary>
    private void ViewModel_OnLDOfWhiteboardChanged(bool isEnable)
    {
        LogInfo($"<Whiteboard>,OnLDOfWhiteboardChanged,isEnable={isEnable}, Start");
        if (CheckWhiteboardStatusManager())
        {
            this._whiteboardStatusManager!.UpdateLD(isEnable);
        }
        LogInfo($"<Whiteboard>,OnLDOfWhiteboardChanged,isEnable={isEnable}, end");
    }

    /// <summary>
    /// Sets only the whiteboard item's visibility, and does nothing if the item is not present.
    /// </summary>
    private void UpdateWhiteboardEntrance(bool isShow)
    {

        LogInfo($"<Whiteboard> update entrance! isShow:{isShow}, start!");
        var itemWhiteboard = GetToolbarItem<ItemWhiteboard>();
        if (itemWhiteboard is not null)
        {
            itemWhiteboard.IsVisibled = isShow;
        }
        LogInfo($"<Whiteboard> update entrance! isShow:{isShow}, itemWhiteboard.IsVisibled:{itemWhiteboard?.IsVisibled}, end!");
    }
    /// <summary>
    /// Each status maps to a fixed visible/checked/enabled combination and sets the view model's
    /// started flag. Hidden takes the started flag from the isWhiteboard argument instead.
    /// </summary>
    private void UpdateWhiteboardButtonStatus(ButtonStatusEnum buttonStatus, bool isWhiteboard)
    {
        LogInfo($"<Whiteboard> update button status:{buttonStatus}, start!");
        var itemWhiteboard = GetToolbarItem<ItemWhiteboard>();
        if (itemWhiteboard is not null)
        {
            switch (buttonStatus)
            {
                case ButtonStatusEnum.UncheckedEnable:
                    itemWhiteboard.IsVisibled = true;
                    itemWhiteboard.IsChecked = false;
                    itemWhiteboard.IsEnabled = true;
                    _viewModel?.UpdateIsWhiteboardStarted(false);
                    break;
                case ButtonStatusEnum.UncheckedDisable:
                    itemWhiteboard.IsVisibled = true;
                    itemWhiteboard.IsChecked = false;
                    itemWhiteboard.IsEnabled = false;
                    _viewModel?.UpdateIsWhiteboardStarted(false);
                    break;
                case ButtonStatusEnum.CheckedEnable:
                    itemWhiteboard.IsVisibled = true;
                    itemWhiteboard.IsChecked = true;
                    itemWhiteboard.IsEnabled = true;
                    _viewModel?.UpdateIsWhiteboardStarted(true);
                    break;
                case ButtonStatusEnum.CheckedDisable:
                    itemWhiteboard.IsVisibled = true;
                    itemWhiteboard.IsChecked = true;
                    itemWhiteboard.IsEnabled = false;
                    _viewModel?.UpdateIsWhiteboardStarted(true);
                    break;
                case ButtonStatusEnum.Hidden:
                    itemWhiteboard.IsVisibled = false;
                    //isWhiteboard StatusEventHandler REMOTE_GIVE_PERMISION_REQUEST 设置为true,但 IsWhiteboardStarted是false
                    if (isWhiteboard)
                    {
                        _viewModel?.UpdateIsWhiteboardStarted(true);
                    }
                    else
                    {
                        _viewModel?.UpdateIsWhiteboardStarted(false);
                    }
                    break;
                default:
                    break;
            }
            // The item text follows the view model's started flag rather than the button status,
            // so Hidden with isWhiteboard true shows the started text.
            itemWhiteboard.UpdateItemText(_viewModel?.IsWhiteboardStarted);
        }
        if (buttonStatus is ButtonStatusEnum.UncheckedEnable or ButtonStatusEnum.UncheckedDisable)
        {
            LogInfo($"<Whiteboard> raise close whiteboard event! WhiteboarButton:{buttonStatus}");
        }
        else
        {
            LogInfo($"<Whiteboard> raise open whiteboard event! WhiteboarButton:{buttonStatus}");
        }
        // The resize runs even when the whiteboard item was not found, as long as the view model
        // is still present.
        if (_viewModel is not null)
        {
            this.UpdateWhiteboardToolbarSizeAndPosition(_viewModel.IsWhiteboardStarted);
        }
        LogInfo($"<Whiteboard> update button status:{buttonStatus}, IsChecked:{itemWhiteboard?.IsChecked}, IsEnabled:{itemWhiteboard?.IsEnabled}, end!");

    }

    /// <summary>
    /// IsWhiteboard is set first, so the move icon and item count are updated before IsCollapsed
    /// changes. Entering whiteboard from expanded sets IsCollapsed true, which sets MaxItemCount to
    /// 3 and centers the bar. Both branches then center again with the bottom margin and update the
    /// drag state.
    /// </summary>
    private void UpdateWhiteboardToolbarSizeAndPosition(bool isWhiteboard)
    {
        LogInfo($"<Whiteboard> update Toolbar:{isWhiteboard}, oldValue:{this.IsWhiteboard}, start!");
        this.IsWhiteboard = isWhiteboard;
        double toolbarWidth = 941;
        var toolbarMarginBottom = TOOLBAR_DEFAULT_MARGIN_BOTTOM;
        if (this.IsWhiteboard)
        {
            IsCollapsed = true;
            if (CheckToolbarContainerReady())
            {
                toolbarWidth = GetToolbarWidth();
                toolbarMarginBottom = GetToolbarMarginBottom();
                _toolbarMoveableContainer!.SetToolBarToCenter(toolbarWidth, toolbarMarginBottom);
                UpdateToolbarMoveableStatus();
            }
        }
        else
        {
            IsCollapsed = false;
            if (CheckToolbarContainerReady())
            {
                toolbarWidth = GetToolbarWidth();
                toolbarMarginBottom = GetToolbarMarginBottom();
                _toolbarMoveableContainer!.SetToolBarToCenter(toolbarWidth, toolbarMarginBottom);
                UpdateToolbarMoveableStatus();
            }
        }

        LogInfo($"<Whiteboard> update Toolbar:{this.IsWhiteboard}, toolbarWidth:{toolbarWidth}, toolbarMarginBottom:{toolbarMarginBottom}, end!");
    }
    /// <summary>
    /// Returns 232 only for whiteboard mode in filmstrip layout; every other case returns 40.
    /// </summary>
    private double GetToolbarMarginBottom()
    {
        if (this.IsWhiteboard && this._isFilmstripView)
        {
            return TOOLBAR_WHITEBOARD_FILMSTRIP_MARGIN_BOTTOM;
        }
        return TOOLBAR_DEFAULT_MARGIN_BOTTOM;
    }

    /// <summary>
    /// Only whiteboard mode repositions right away, because Show recenters the bar when the move
    /// icon is hidden, which picks up the new margin.
    /// </summary>
    public void UpdateMeetingLayout(bool isFilmstrip)
    {
        _isFilmstripView = isFilmstrip;
        if (IsWhiteboard)
        {
            Show(true);
        }
        LogInfo($"<Whiteboard> isFilmstrip:{_isFilmstripView}, toolbar marginbottom:{GetToolbarMarginBottom()}");
    }

    /// <summary>
    /// Returns true only in whiteboard mode when no other participant is sharing; for example,
    /// whiteboard true and another participant sharing gives false.
    /// </summary>
    private bool HideShareEntrance(bool iswhiteboar, bool isOtherParticipantSharing)
    {
        bool hide = iswhiteboar && !isOtherParticipantSharing;
        LogInfo($"<Whiteboard> hide share entrance:{hide}, iswhiteboar:{iswhiteboar}, isOtherParticipantSharing:{isOtherParticipantSharing}");
        return hide;
    }
    #endregion
    /// <summary>
    /// Enables the items and then reloads their defaults, including the current mute states.
    /// </summary>
    public void SetMeetingStateJoined()
    {
        _isMeetingStateJoined = true;
        ChangeToolbarEnableStatus(true);
        LoadAllItemsDefaultValues();
    }
    /// <summary>
    /// The loop skips ItemEndCall, so that item keeps its current enabled state; only ItemAbstract
    /// items are changed.
    /// </summary>
    private void ChangeToolbarEnableStatus(bool isEnable)
    {
        if (_toolbarTabControl is null)
        {
            return;
        }
        foreach (var item in _toolbarTabControl.Items)
        {
            if (item is ItemEndCall)
            {
                continue;
            }
            if (item is ItemAbstract itemAbstract)
            {
                itemAbstract.IsEnabled = isEnable;
            }
        }
    }
    /// <summary>
    /// Resets each item and then reapplies the view model's audio and video mute states, so the
    /// reset does not hide the real mute state.
    /// </summary>
    private void LoadAllItemsDefaultValues()
    {
        if (_toolbarTabControl is not null)
        {
            foreach (var item in _toolbarTabControl.Items)
            {
                if (item is ItemAbstract itemAbstract)
                {
                    itemAbstract.LoadDefaultValues();
                }
            }
        }
        if (_viewModel is not null)
        {
            this.ChangeToolbarAudioStatus(_viewModel.getAudioMuteStatus());
            this.ChangeToolbarVideoStatus(_viewModel.getVideoMuteStatus());
        }
    }
}
