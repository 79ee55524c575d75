/*
 * A WPF user control that hosts a native window (NativeHost) into which a VideoRenderEngine draws
 * video. On load it creates the engine once, subscribes to its rendered event and raises
 * OnEngineReady. On unload it turns video off, unsubscribes, and shows the loading panel again
 * until the next rendered frame. Size and DPI changes are forwarded to the engine, with DPI taken
 * from the window manager's current video view layer. The preview name is kept in a field so it
 * can be reapplied after rendering starts, and Clean tears down both the engine and the native
 * host.
 */
using System;
using RoomsHost.Common.Enums;
using RoomsHost.UserControls.Base;
using RoomsHost.Utils;
using RoomsHost.Utils.Extension;
using RoomsHost.Utils.Render;
using RoomsHost.Utils.Logger;
using RoomsHost.Utils.Render.VideoViewPorts;
using System.Windows;
using System.Windows.Media;
using static DranoNex.IVideoFrameNativeSink;

namespace RoomsHost.UserControls
{
    /// <summary>
    /// VideoHostRenderControl.xaml 的交互逻辑
    /// </summary>
    public partial class VideoHostRenderControl : RoomsUserControlBase, IVideoHost
    {
        /// <summary>
        /// The default value is a solid brush parsed from a fixed hex color string.
        /// </summary>
        public static readonly DependencyProperty BackgroundBrushProperty =
            DependencyProperty.Register(nameof(BackgroundBrush), typeof(SolidColorBrush), typeof(VideoHostRenderControl),
                new PropertyMetadata(new SolidColorBrush((Color)ColorConverter.ConvertFromString("#2f2f2f"))));

        /// <summary>
        /// Raised on every NativeHost load, after the engine exists, with that load's log token so
        /// handlers can correlate their logs.
        /// </summary>
        public event EventHandler<LogTransInfo>? OnEngineReady;

        public SolidColorBrush BackgroundBrush
        {
            get { return (SolidColorBrush)GetValue(BackgroundBrushProperty); }
            set { SetValue(BackgroundBrushProperty, value); }
        }

        /// <summary>
        /// Null until the first NativeHost load, and null again after Clean.
        /// </summary>
        public VideoRenderEngine? RenderEngine { get; private set; }

        public DranoNex.IVideoFrameNativeSink? VideoFrameNativeSink => RenderEngine?.getVideoFrameNativeSink();

        /// <summary>
        /// Appends the native handle in hex to the base text, e.g. handle 0x1A2B gives
        /// "&lt;H:1A2B&gt;", and "&lt;H:0&gt;" once Clean has nulled the host.
        /// </summary>
        public override string KeyWord => base.ToString() + "<H:" + Handle.ToString("X") + ">";

        public string AutomationId { get; }

        public int? BgColor
        {
            get => _bgColor;
            // Assigning null is ignored and the previous color is kept.
            set => _bgColor = value ?? _bgColor;
        }

        public nint Handle => NativeHost?.Handle ?? nint.Zero;
        /// <summary>
        /// Remembered so OnVideoRendered can reapply the name once the engine starts rendering.
        /// </summary>
        string _previewName = string.Empty;
        int _bgColor = ResourceUtil.GetSolidColorBrushResource(SolidColorBrushResourceKey.VideoBackground).Color.ToInt();

        public VideoHostRenderControl()
        {
            InitializeComponent();
        }

        private void NativeHost_Loaded(object sender, RoutedEventArgs e)
        {
            var transToken = new LogTransInfo();
            LogInfo("Start!", transToken);

            // The engine is created only once, so a later reload reuses the same instance and only
            // resubscribes to its event.
            if (RenderEngine == null)
            {
                RenderEngine = new VideoRenderEngine(this);
                LogInfo($"Create RenderEngine:{RenderEngine.HashCode}", transToken);
            }

            // Paired with the unsubscribe in NativeHost_Unloaded, so each load/unload cycle leaves
            // a single subscription.
            RenderEngine.OnVideoRendered += OnVideoRendered;

            OnEngineReady?.Invoke(this, transToken);
            LogInfo($"End! RenderEngine:{RenderEngine.HashCode}", transToken);
        }

        private void NativeHost_Unloaded(object sender, RoutedEventArgs e)
        {
            var transToken = new LogTransInfo();
            LogInfo("Start!", transToken);

            if (RenderEngine == null)
            {
                LogInfo("Return, RenderEngine is null!", transToken);
                return;
            }

            // Only stops video; the engine instance is kept for the next load, and only Clean
            // releases it.
            SetEngineVideoState(false);
            RenderEngine.OnVideoRendered -= OnVideoRendered;

            // Hides the native surface behind the loading panel until OnVideoRendered swaps them
            // back.
            NativeHost.Visibility = Visibility.Hidden;
            LoadingPanel.Visibility = Visibility.Visible;

            LogInfo("End! set RenderEngine null ", transToken);
        }

        private void NativeHost_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            var transToken = new LogTransInfo();
            LogInfo("Start!", transToken);

            UpdateSizeAndDPI(transToken);

            LogInfo("End!", transToken);
        }

        private void NativeHost_DpiChanged(object sender, DpiChangedEventArgs e)
        {
            var transToken = new LogTransInfo();
            LogInfo("Start!", transToken);

            UpdateSizeAndDPI(transToken);

            LogInfo("End!", transToken);
        }

        private void UpdateSizeAndDPI(LogTransInfo logTransInfo)
        {
            var transToken = new LogTransInfo(logTransInfo);
            LogInfo("Start!", transToken);

            // The engine is notified before the layer lookup, so it still learns of the size
            // change when no layer is found and the DPI update is skipped.
            RenderEngine?.OnWndSizeChanged();

            var layer = Utils.Windows.WindowManager.Instance.GetCurrentVideoViewLayer(this);
            if (layer == null)
            {
                LogInfo($"Return, layer is null!", transToken);
                return;
            }

            RenderEngine?.SetDPIValue(layer.DpiValue);
            LogInfo($"End! Size:{GetPositionInfo()};DPI:{layer.DpiValue}, RenderEngine:{RenderEngine?.GetHashCode()}", transToken);
        }

        private void OnVideoRendered(object? sender, LogTransInfo e)
        {
            var transToken = new LogTransInfo(e);
            LogInfo("Start!", transToken);

            // Both steps go through the main dispatcher because they touch UI elements.
            Common.Managers.RoomsDispatcherManager.MainDispatcher.DispatchToInvokeAsync(() =>
            {
                LoadingPanel.Visibility = Visibility.Collapsed;
                NativeHost.Visibility = Visibility.Visible;
                LogInfo("update state!", transToken);
            }, System.Windows.Threading.DispatcherPriority.Normal);

            // Runs at Background priority, below the Normal-priority visibility swap above, so the
            // name is set after the surface becomes visible.
            Common.Managers.RoomsDispatcherManager.MainDispatcher.DispatchToInvokeAsync(() =>
            {
                RenderEngine?.SetName(_previewName, transToken);
                LogInfo("End!", transToken);
            }, System.Windows.Threading.DispatcherPriority.Background);
        }

        public string GetPositionInfo() => $"{ActualWidth},{ActualHeight}";

        /// <summary>
        /// After this call Handle reports zero and the engine-forwarding methods do nothing,
        /// because RenderEngine is null.
        /// </summary>
        public void Clean(LogTransInfo logTransInfo)
        {
            var transToken = new LogTransInfo(logTransInfo);
            LogInfo("Start!", transToken);
            RenderEngine?.Exit();
            RenderEngine = null;
            NativeHost.Dispose();
            NativeHost = null;
            LogInfo("End!", transToken);
        }

        public void SetEngineVideoState(bool isVideoOn)
        {
            var transToken = new LogTransInfo();
            LogInfo($"Start! isVideoOn:{isVideoOn}", transToken);

            RenderEngine?.SetVideoState(transToken, isVideoOn);

            LogInfo($"End! isVideoOn:{isVideoOn}, RenderEngine:{RenderEngine?.HashCode}", transToken);
        }

        public void SetPreviewName(LogTransInfo logTransInfo, string previewName)
        {
            var transToken = new LogTransInfo(logTransInfo);
            LogInfo("Start! previewName:" + previewName);
            // Stored even when no engine exists yet, so OnVideoRendered applies it after the first
            // render.
            _previewName = previewName;
            RenderEngine?.SetName(previewName, transToken);
            LogInfo("End!");
        }

        public void SetFlip(LogTransInfo logTransInfo, bool needFlip)
        {
            var transToken = new LogTransInfo(logTransInfo);
            LogInfo($"Start! video flip:{needFlip}");

            // Does nothing before the first load or after Clean.
            RenderEngine?.FlipHorizontally(needFlip);

            LogInfo($"End! video flip:{needFlip}");
        }
    }
}
