/*
 * Plays a frame-swap "connecting" animation by cycling seven image resources through
 * ConnectingImage on a 150 ms DispatcherTimer. The animation runs only while IsActive is true and
 * the control is loaded. The constructor, the Loaded handler and the IsActive callback all route
 * through UpdateVisualState to decide whether it runs, and Unloaded stops it. The
 * _isAnimationStarted flag keeps StartAnimation from restarting a running timer, and every
 * StopAnimation call clears the shown image.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;

namespace RoomsHost.UserControls
{
    /// <summary>
    /// Interaction logic for ConnectingIndicator.xaml
    /// </summary>
    public partial class ConnectingIndicator : UserControl
    {
        /// <summary>
        /// The frame count must match the resources NqiConnectingImage1 to NqiConnectingImage7.
        /// FindResource throws for a missing key, so a mismatch fails in the constructor.
        /// </summary>
        private const int ConnectingFrameCount = 7;
        private static readonly TimeSpan ConnectingFrameInterval = TimeSpan.FromMilliseconds(150);
        /// <summary>
        /// The timer is created on this control's Dispatcher at Render priority, so Tick runs on
        /// the UI thread and can set ConnectingImage.Source directly.
        /// </summary>
        private readonly DispatcherTimer _connectingFrameTimer;
        private readonly ImageSource[] _connectingFrames;
        private int _connectingFrameIndex;
        /// <summary>
        /// Loaded and Unloaded can fire more than once as the control leaves and re-enters the
        /// visual tree, so the current tree state is tracked here.
        /// </summary>
        private bool _isLoaded;
        private bool _isAnimationStarted;
        public static readonly DependencyProperty IsActiveProperty =
            DependencyProperty.Register("IsActive",
                                        typeof(bool),
                                        typeof(ConnectingIndicator),
                                        new FrameworkPropertyMetadata(false,
                                            FrameworkPropertyMetadataOptions.AffectsRender |
                                            FrameworkPropertyMetadataOptions.AffectsMeasure,
                                            OnIsActiveChanged));

        public bool IsActive
        {
            get { return (bool)GetValue(IsActiveProperty); }
            set { SetValue(IsActiveProperty, value); }
        }

        public ConnectingIndicator()
        {
            InitializeComponent();

            _connectingFrameTimer = new DispatcherTimer(DispatcherPriority.Render, Dispatcher)
            {
                Interval = ConnectingFrameInterval
            };
            _connectingFrameTimer.Tick += ConnectingFrameTimerTick;
            // The frames are loaded after InitializeComponent, so the control's own resources are
            // available to FindResource.
            _connectingFrames = LoadConnectingFrames();

            Loaded += ConnectingIndicatorLoaded;
            Unloaded += ConnectingIndicatorUnloaded;
            // The control is not loaded yet, so this call only sets Visibility and clears the
            // image. The animation itself starts from the Loaded handler.
            UpdateVisualState(IsActive);
        }

        private ImageSource[] LoadConnectingFrames()
        {
            var frames = new ImageSource[ConnectingFrameCount];
            for (var i = 0; i < ConnectingFrameCount; i++)
            {
                frames[i] = (ImageSource)FindResource($"NqiConnectingImage{i + 1}");
            }

            return frames;
        }

        private void ConnectingFrameTimerTick(object? sender, EventArgs e)
        {
            // Guards the modulo below against division by zero.
            if (_connectingFrames.Length == 0)
            {
                return;
            }

            // Example: with 7 frames, index 6 becomes (6+1)%7 = 0 and wraps to the first frame, so
            // one full cycle takes 7 × 150 = 1050 ms.
            _connectingFrameIndex = (_connectingFrameIndex + 1) % _connectingFrames.Length;
            ConnectingImage.Source = _connectingFrames[_connectingFrameIndex];
        }

        private void ConnectingIndicatorLoaded(object sender, RoutedEventArgs e)
        {
            _isLoaded = true;
            UpdateVisualState(IsActive);
        }

        private void ConnectingIndicatorUnloaded(object sender, RoutedEventArgs e)
        {
            _isLoaded = false;
            // A running DispatcherTimer stays referenced by its dispatcher, so stopping it here
            // keeps a detached control from ticking on.
            StopAnimation();
        }

        private static void OnIsActiveChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is ConnectingIndicator connectingIndicator &&
                e.NewValue is bool isActive)
            {
                connectingIndicator.UpdateVisualState(isActive);
            }
        }

        private void UpdateVisualState(bool isActive)
        {
            Visibility = isActive ? Visibility.Visible : Visibility.Hidden;

            // Both conditions must hold. An IsActive set before loading only makes the control
            // visible, and the Loaded handler later starts the animation.
            if (isActive && _isLoaded)
            {
                StartAnimation();
                return;
            }

            StopAnimation();
        }

        private void StartAnimation()
        {
            // When Loaded fires again while the animation is already running, the current cycle
            // continues instead of jumping back to frame 0.
            if (_isAnimationStarted)
            {
                return;
            }

            _connectingFrameIndex = 0;
            ConnectingImage.Source = _connectingFrames.Length == 0 ? null : _connectingFrames[_connectingFrameIndex];
            _connectingFrameTimer.Start();
            _isAnimationStarted = true;
        }

        private void StopAnimation()
        {
            if (!_isAnimationStarted)
            {
                ConnectingImage.Source = null;
                return;
            }

            _connectingFrameTimer.Stop();
            ConnectingImage.Source = null;
            _isAnimationStarted = false;
        }
    }
}
