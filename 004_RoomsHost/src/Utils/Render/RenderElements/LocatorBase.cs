/*
 * Turns a WPF canvas's on-screen position into native bounds for a video layer form and reports
 * changes to a controller. Initialize subscribes to visibility, size and layout changes and to the
 * layer's DisplayChanged event. Each of these feeds TriggerBoundsUpdate, which measures the native
 * bounds and lets ReCalcBounds adjust them. When the result differs from ContentBounds, or an
 * update is forced, it stores the result, passes it to Controller.SetHostBounds and calls
 * OnBoundsChanged. Clean undoes the subscriptions and then defers Release, and clearing the cached
 * layer, until after rendering; it assumes Initialize ran first.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using RoomsHost.Common.Base;
using RoomsHost.Common.Enums;
using RoomsHost.Common.Managers;
using RoomsHost.Common.Models;
using RoomsHost.Utils.Extension;
using RoomsHost.Utils.Logger;
using RoomsHost.Utils.Render.Layers;
using RoomsHost.Utils.Windows;
using RoomsHost.Views.Bases;
using Point = System.Drawing.Point;
using Rectangle = System.Drawing.Rectangle;
using Size = System.Windows.Size;

namespace RoomsHost.Utils.Render.RenderElements;

public abstract partial class LocatorBase : RoomsBaseCanvas, IRoomsViewLifecycle
{
    private RoomsHost.Utils.Render.Layers.VideoRenderLayerForm? _videoViewLayer;

    public static readonly DependencyProperty IsAlwaysTopProperty =
        DependencyProperty.Register(
            "IsAlwaysTop",
            typeof(bool),
            typeof(LocatorBase),
            new FrameworkPropertyMetadata(
                false,
                FrameworkPropertyMetadataOptions.AffectsRender));

    /// <summary>
    /// HideWpfControl applies these fixed bounds to an element in place of bounds computed from
    /// ContentBounds.
    /// </summary>
    private readonly WpfBounds _hideBounds = new WpfBounds(-10.0, -10.0, 10.0, 10.0); // something significant, not too big, not too small
    /// <summary>
    /// The last bounds pushed to the controller; it is the reference for change detection and the
    /// origin used by SetWpfControlBouns. Empty means nothing is pushed yet.
    /// </summary>
    public WinformsBounds ContentBounds { get; private set; } = WinformsBounds.Empty;


    /// <summary>
    /// Get the dpi of the window this locator is bound to.
    /// </summary>
    public double DpiValue => VideoViewLayer?.DpiValue ?? 1;

    /// <summary>
    /// Get the video layer this locator is rendered on.
    /// </summary>
    public VideoRenderLayerForm? VideoViewLayer
    {
        get
        {
            // Only a non-null lookup is cached; while no layer is found, every access asks
            // WindowManager again.
            if (_videoViewLayer == null)
            {
                _videoViewLayer = WindowManager.Instance.GetCurrentVideoViewLayer(this);
            }

            return _videoViewLayer;
        }
    }

    protected abstract IController Controller { get; }

    /// <summary>
    /// The layer's bounds from the last DisplayChanged, used to tell a moved or resized layer from
    /// a redundant event.
    /// </summary>
    private WinformsBounds _currentVideoViewLayeBounds = WinformsBounds.Empty;

    private void OnVideoViewLayerDisplayChanged(object? sender, EventArgs e)
    {
        var transToken = new LogTransInfo();
        LogInfo("Start", transToken);
        var boundsChanged = false;

        if (VideoViewLayer != null)
        {
            var curBounds = VideoViewLayer.GetWinformsBounds();
            // It starts as Empty, so the first call from Initialize forces an update unless the
            // layer's own bounds are empty.
            boundsChanged = !_currentVideoViewLayeBounds.Equals(curBounds);
            _currentVideoViewLayeBounds = curBounds;
        }

        // A changed layer forces the push even when this locator's own native bounds compare equal
        // to ContentBounds.
        TriggerBoundsUpdate(transToken, boundsChanged);
        LogInfo("End", transToken);
    }

    protected virtual void OnInitialize(LogTransInfo logTransInfo)
    {
    }

    public void Initialize(LogTransInfo logTransInfo)
    {
        var transToken = new LogTransInfo(logTransInfo);
        LogInfo("Start", transToken);

        if (VideoViewLayer != null)
        {
            // Run once by hand before subscribing, so the initial bounds are pushed without
            // waiting for the first DisplayChanged.
            OnVideoViewLayerDisplayChanged(VideoViewLayer, EventArgs.Empty);
            VideoViewLayer.DisplayChanged += OnVideoViewLayerDisplayChanged;
        }
        else
        {
            LogInfo("ViewLifeCycle OnStarted VideoViewLayer==null", transToken);
        }

        IsVisibleChanged += VideoRenderLocator_IsVisibleChanged;
        SizeChanged += VideoRenderLocator_SizeChanged;
        LayoutUpdated += VideoRenderLocator_LayoutUpdated;

        // Controller init runs after the event hookups and before the subclass's OnInitialize.
        Controller?.Init();
        OnInitialize(transToken);
        LogInfo("End", transToken);
    }

    protected abstract void Release(LogTransInfo logTransInfo);

    protected virtual void OnClean(LogTransInfo logTransInfo)
    {
    }

    public void Clean(LogTransInfo logTransInfo)
    {
        var transToken = new LogTransInfo(logTransInfo);
        LogInfo("Start", transToken);

        // The subclass cleans up first, while events, layer and controller are still attached.
        OnClean(transToken);

        IsVisibleChanged -= VideoRenderLocator_IsVisibleChanged;
        SizeChanged -= VideoRenderLocator_SizeChanged;
        LayoutUpdated -= VideoRenderLocator_LayoutUpdated;

        if (VideoViewLayer != null)
        {
            VideoViewLayer.DisplayChanged -= OnVideoViewLayerDisplayChanged;
        }

        Controller?.Clean();

        // Not awaited: Clean returns and logs End before Release runs on the main dispatcher.
        CleanAsync(logTransInfo);

        LogInfo("End", transToken);
    }

    private async Task CleanAsync(LogTransInfo logTransInfo)
    {
        var transToken = new LogTransInfo(logTransInfo);

        await RoomsDispatcherManager.MainDispatcher.DispatchAfterRendering(() =>
        {
            LogInfo("DispatchAfterRendering Enter", transToken);

            Release(transToken);
            // Dropping the cached layer makes a later Initialize look up the current layer again.
            _videoViewLayer = null;

            LogInfo("DispatchAfterRendering Leave", transToken);
        });
    }

    private void VideoRenderLocator_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
    {
        var transToken = new LogTransInfo();
        // Uses the event's IsVisible value, so a hidden ancestor also counts as hidden here.
        var isVisable = (bool)e.NewValue;
        LogInfo($"Start,IsVisable={isVisable}", transToken);

        if (isVisable)
        {
            TriggerBoundsUpdate(transToken);
        }
        else
        {
            // Emptying ContentBounds makes the next update after becoming visible compare unequal,
            // so it always pushes bounds again.
            ResetLastBounds(transToken);
        }

        OnVisibleChanged(transToken, isVisable);
        LogInfo("End", transToken);
    }

    protected abstract void OnVisibleChanged(LogTransInfo logTransInfo, bool isVisible);

    private void VideoRenderLocator_SizeChanged(object sender, SizeChangedEventArgs e)
    {
        var transToken = new LogTransInfo();
        LogInfo("Start", transToken);

        TriggerBoundsUpdate(transToken);
        LogInfo("End", transToken);
    }

    private void VideoRenderLocator_LayoutUpdated(object? sender, EventArgs e)
    {
        var transToken = new LogTransInfo();
        // Runs on every layout pass; it logs nothing until the bounds actually differ, because
        // TriggerBoundsUpdate checks equality before its Start log.
        TriggerBoundsUpdate(transToken);
    }

    public static readonly DependencyProperty ViewNameProperty = DependencyProperty.Register("ViewName", typeof(ViewType), typeof(LocatorBase), new FrameworkPropertyMetadata(ViewType.Unknown, FrameworkPropertyMetadataOptions.AffectsRender));

    public ViewType ViewName
    {
        get => (ViewType)GetValue(ViewNameProperty);
        set => SetValue(ViewNameProperty, value);
    }

    public bool IsAlwaysTop
    {
        get => (bool)GetValue(IsAlwaysTopProperty);
        set => SetValue(IsAlwaysTopProperty, value);
    }

    protected void ResetLastBounds(LogTransInfo logTransInfo)
    {
        var transToken = new LogTransInfo(logTransInfo);
        LogInfo("Start", transToken);

        ContentBounds = WinformsBounds.Empty;

        LogInfo("End", transToken);
    }

    protected void TriggerBoundsUpdate(LogTransInfo logTransInfo, bool focusUpdate = false)
    {
        var transToken = new LogTransInfo(logTransInfo);

        // DpiValue falls back to 1 without a layer, so this stops only when a layer reports zero
        // DPI.
        if (DpiValue.Equals(0))
        {
            return;
        }

        var bounds = VisualTreeUtil.GetNativeControlBounds(this, DpiValue);

        // Empty measured bounds leave ContentBounds and the controller untouched.
        if (bounds.IsEmpty)
        {
            return;
        }

        // The comparison uses the adjusted bounds, so a subclass that widens bounds for captions
        // is compared against its own earlier widened result.
        var newBounds = ReCalcBounds(transToken, bounds);

        // For example, if the layout yields the same adjusted rectangle twice, the second call
        // returns here unless focusUpdate is true.
        if (ContentBounds.Equals(newBounds) && !focusUpdate)
        {
            return;
        }

        LogInfo($"Start,focusUpdate={focusUpdate}", transToken);

        // ContentBounds is stored before OnBoundsChanged runs, so overrides that position child
        // elements see the new origin.
        ContentBounds = newBounds;
        var rect = ContentBounds.ToRectangle();
        Controller?.SetHostBounds(rect.X, rect.Y, rect.Width, rect.Height);

        OnBoundsChanged(transToken, ContentBounds);
        LogInfo($"End,bounds:{ContentBounds}", transToken);
    }

    protected virtual void OnBoundsChanged(LogTransInfo logTransInfo, WinformsBounds bounds)
    {
    }

    /// <summary>
    /// 修订bounds - parent level of bounds can desied here to adjust the layout properly.
    /// </summary>
    protected virtual WinformsBounds ReCalcBounds(LogTransInfo logTransInfo, WinformsBounds bounds)
    {
        return bounds;
    }

    // set size and position on wpf control based on a winforms bounds
    // a typical case is in the video pod - the name tag, video display, etc are winforms that needs to 
    // locate on wpf's canvas object.
    // this function can also be used in layoutUpdatedhandler, because the value of this locator's width and height can be 0 at that time,
    // in which case controlBounds is wrong and the winforms controls will not be shown.
    public WpfBounds SetWpfControlBouns(LogTransInfo logTransInfo, FrameworkElement element, WinformsBounds controlBounds)
    {
        // The result depends on ContentBounds and DpiValue, so children placed before the first
        // bounds update are positioned against Empty.
        var wpfBounds = controlBounds.GetWpfBoundsByOffset(ContentBounds, DpiValue);

        SetFrameworkElementBouns(logTransInfo, element, wpfBounds);

        return wpfBounds;
    }

    private void SetFrameworkElementBouns(LogTransInfo logTransInfo, FrameworkElement element, WpfBounds wpfBounds)
    {
        element.Width = wpfBounds.Width;
        element.Height = wpfBounds.Height;
        Canvas.SetLeft(element, wpfBounds.X);
        Canvas.SetTop(element, wpfBounds.Y);
    }

    public void HideWpfControl(LogTransInfo logTransInfo, FrameworkElement element)
    {
        SetFrameworkElementBouns(logTransInfo, element, _hideBounds);
    }
}
