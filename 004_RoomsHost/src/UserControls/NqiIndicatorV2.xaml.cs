/*
 * Shows itself only for the ZHIDING_SPEAK and BEING_SPEAK statuses and writes a debug log line
 * each time its visual state changes. Changes to Status or ShowBorder, construction and Loaded all
 * call UpdateVisualState, which sets Visibility and then calls LogVisualStateChanged. A key built
 * from Status, ShowBorder and visibility suppresses repeated log lines for an unchanged state.
 * GlyphSize runs no code here: it only triggers measure and render.
 */
using RoomsHost.Common.Enums;
using RoomsHost.Utils.Logger;
using System.Windows;
using System.Windows.Controls;

namespace RoomsHost.UserControls
{
    /// <summary>
    /// Interaction logic for NqiIndicatorV2.xaml
    /// </summary>
    public partial class NqiIndicatorV2 : UserControl
    {
        /// <summary>
        /// This prefix starts every log message from this class, so its lines can be filtered.
        /// </summary>
        private const string LogTag = "[NqiIndicatorV2]";

        public static readonly DependencyProperty StatusProperty =
            DependencyProperty.Register("Status",
                                        typeof(NqiStatus),
                                        typeof(NqiIndicatorV2),
                                        new FrameworkPropertyMetadata(NqiStatus.NANQI,
                                            FrameworkPropertyMetadataOptions.AffectsRender |
                                            FrameworkPropertyMetadataOptions.AffectsMeasure,
                                            new PropertyChangedCallback((s, e) =>
                                            {
                                                if (s is NqiIndicatorV2 nqiIndicator)
                                                {
                                                    nqiIndicator.UpdateVisualState();
                                                }
                                            })));

        /// <summary>
        /// Visibility does not depend on ShowBorder, but a change still reruns UpdateVisualState so
        /// the log records the new background name from GetBackgroundLogValue.
        /// </summary>
        public static readonly DependencyProperty ShowBorderProperty =
            DependencyProperty.Register(nameof(ShowBorder),
                                        typeof(bool),
                                        typeof(NqiIndicatorV2),
                                        new FrameworkPropertyMetadata(true,
                                            FrameworkPropertyMetadataOptions.AffectsRender |
                                            FrameworkPropertyMetadataOptions.AffectsMeasure,
                                            new PropertyChangedCallback((s, e) =>
                                            {
                                                if (s is NqiIndicatorV2 nqiIndicator)
                                                {
                                                    nqiIndicator.UpdateVisualState();
                                                }
                                            })));

        /// <summary>
        /// The default is 16. With no change callback, a new value only invalidates measure and
        /// render.
        /// </summary>
        public static readonly DependencyProperty GlyphSizeProperty =
            DependencyProperty.Register(nameof(GlyphSize),
                                        typeof(double),
                                        typeof(NqiIndicatorV2),
                                        new FrameworkPropertyMetadata(16d,
                                            FrameworkPropertyMetadataOptions.AffectsRender |
                                            FrameworkPropertyMetadataOptions.AffectsMeasure));

        /// <summary>
        /// Holds the key of the last logged state, so an update with unchanged values writes
        /// nothing.
        /// </summary>
        private string lastLoggedVisualStateKey = string.Empty;

        public NqiStatus Status
        {
            get { return (NqiStatus)GetValue(StatusProperty); }
            set { SetValue(StatusProperty, value); }
        }

        public bool ShowBorder
        {
            get { return (bool)GetValue(ShowBorderProperty); }
            set { SetValue(ShowBorderProperty, value); }
        }

        public double GlyphSize
        {
            get { return (double)GetValue(GlyphSizeProperty); }
            set { SetValue(GlyphSizeProperty, value); }
        }

        public NqiIndicatorV2()
        {
            InitializeComponent();
            Loaded += OnLoaded;
            // The default NANQI raises no change callback, so this call applies the initial Hidden
            // state and logs it once.
            UpdateVisualState();
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            // Re-running on Loaded picks up values set before the control entered the tree. If
            // nothing changed, the dedupe key keeps it from logging again.
            UpdateVisualState();
        }

        private static bool IsVisibleStatus(NqiStatus status)
        {
            // Every other status, including NANQI, leaves the control hidden.
            return status == NqiStatus.ZHIDING_SPEAK || status == NqiStatus.BEING_SPEAK;
        }

        private void UpdateVisualState()
        {
            var isVisible = IsVisibleStatus(Status);
            Visibility = isVisible ? Visibility.Visible : Visibility.Hidden;
            LogVisualStateChanged(isVisible);
        }

        private void LogVisualStateChanged(bool isVisible)
        {
            // Example: BEING_SPEAK with the border shown gives "BEING_SPEAK|True|True". Switching
            // to ZHIDING_SPEAK changes the key and logs a new line, while a Loaded re-run with the
            // same values returns early.
            var visualStateKey = $"{Status}|{ShowBorder}|{isVisible}";

            if (lastLoggedVisualStateKey == visualStateKey)
            {
                return;
            }

            // The key is stored even when Log.Instance is null, so a state skipped for lack of a
            // logger is not logged later unless it changes.
            lastLoggedVisualStateKey = visualStateKey;
            // GetHashCode tells apart several indicator instances that write to the same log.
            Log.Instance?.Debug($"{LogTag} VisualStateChanged" +
                                $",ControlHash={GetHashCode()},Status={Status},ShowBorder={ShowBorder}" +
                                $",IsVisible={isVisible},Background={GetBackgroundLogValue()}");
        }

        /// <summary>
        /// Only builds text for the log and sets no brush. With ShowBorder false it returns "None"
        /// for every status, and NANQI and other non-speaking statuses also return "None".
        /// </summary>
        private string GetBackgroundLogValue()
        {
            if (!ShowBorder)
            {
                return "None";
            }

            return Status switch
            {
                NqiStatus.BEING_SPEAK => "IndicatorV2DangerBrush",
                NqiStatus.ZHIDING_SPEAK => "IndicatorV2TranslucentBackground",
                _ => "None",
            };
        }
    }
}
