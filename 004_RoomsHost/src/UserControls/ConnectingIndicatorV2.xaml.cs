/*
 * Plays a "connecting" animation by running a Storyboard resource over four bar elements. It uses
 * the same gating as ConnectingIndicator: it animates only while IsActive is true and the control
 * is loaded, decided in UpdateVisualState from the constructor, Loaded and the IsActive callback.
 * Each start snaps the bars to their rest geometry before beginning the storyboard. Each stop
 * halts the storyboard and restores that rest geometry.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace RoomsHost.UserControls
{
    /// <summary>
    /// Interaction logic for ConnectingIndicatorV2.xaml
    /// </summary>
    public partial class ConnectingIndicatorV2 : UserControl
    {
        public static readonly DependencyProperty IsActiveProperty =
            DependencyProperty.Register("IsActive",
                                        typeof(bool),
                                        typeof(ConnectingIndicatorV2),
                                        new FrameworkPropertyMetadata(false,
                                            FrameworkPropertyMetadataOptions.AffectsRender |
                                            FrameworkPropertyMetadataOptions.AffectsMeasure,
                                            OnIsActiveChanged));

        public bool IsActive
        {
            get { return (bool)GetValue(IsActiveProperty); }
            set { SetValue(IsActiveProperty, value); }
        }

        private Storyboard? connectingStoryboard;
        private bool isLoaded;
        private bool isAnimationStarted;

        public ConnectingIndicatorV2()
        {
            InitializeComponent();
            // The storyboard is looked up once and reused for every start and stop on this
            // instance.
            connectingStoryboard = (Storyboard)FindResource("ConnectingIndicatorV2Storyboard");
            Loaded += ConnectingIndicatorV2Loaded;
            Unloaded += ConnectingIndicatorV2Unloaded;
            UpdateVisualState(IsActive);
        }

        private void ConnectingIndicatorV2Loaded(object sender, RoutedEventArgs e)
        {
            isLoaded = true;
            UpdateVisualState(IsActive);
        }

        private void ConnectingIndicatorV2Unloaded(object sender, RoutedEventArgs e)
        {
            isLoaded = false;
            StopAnimation();
        }

        private static void OnIsActiveChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is ConnectingIndicatorV2 connectingIndicator &&
                e.NewValue is bool isActive)
            {
                connectingIndicator.UpdateVisualState(isActive);
            }
        }

        private void UpdateVisualState(bool isActive)
        {
            Visibility = isActive ? Visibility.Visible : Visibility.Hidden;

            if (isActive && isLoaded)
            {
                StartAnimation();
                return;
            }

            StopAnimation();
        }

        private void StartAnimation()
        {
            if (isAnimationStarted || connectingStoryboard is null)
            {
                return;
            }

            // Resetting before Begin makes each run start from the rest shape, wherever a previous
            // run left the bars.
            ResetBarsToRest();
            // Passing true makes the storyboard controllable on this element, which the later
            // Stop(this) call needs in order to take effect.
            connectingStoryboard.Begin(this, true);
            isAnimationStarted = true;
        }

        private void StopAnimation()
        {
            if (connectingStoryboard is not null)
            {
                // Stop removes the storyboard's animated values from the bars, and ResetBarsToRest
                // below then sets their rest geometry explicitly.
                connectingStoryboard.Stop(this);
            }

            // Unlike StartAnimation, this path has no started check, so every stop, including the
            // one from the constructor, puts the bars back at rest.
            ResetBarsToRest();
            isAnimationStarted = false;
        }

        /// <summary>
        /// In the rest shape every bar is 4 units tall with its top at 10, so each spans 10 to 14
        /// on its canvas.
        /// </summary>
        private void ResetBarsToRest()
        {
            SetBarGeometry(Bar1, 4, 10);
            SetBarGeometry(Bar2, 4, 10);
            SetBarGeometry(Bar3, 4, 10);
            SetBarGeometry(Bar4, 4, 10);
        }

        /// <summary>
        /// Canvas.SetTop positions the bar only when its parent is a Canvas.
        /// </summary>
        private static void SetBarGeometry(FrameworkElement bar, double height, double top)
        {
            bar.Height = height;
            Canvas.SetTop(bar, top);
        }
    }
}
