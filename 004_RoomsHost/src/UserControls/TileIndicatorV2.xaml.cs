/*
 * Shows a participant's name, webinar-speaker label and status text in one row, and splits the
 * row's width between the name and the status. The control binds Participant one way to the
 * ViewPortParticipant path of its data context and takes BottomInset from a resource. It copies
 * the audio-state-improvement feature flag into IsAudioStateImprovementEnabled, and listens for
 * changes to that flag only between Loaded and Unloaded. The width split is recomputed from
 * size-change and binding-update handlers, some of them deferred through the dispatcher. Font size
 * follows VideoTileViewModel.FontSize only while UseVideoTileFontSize is true.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using RoomsHost.Common.Services;
using RoomsHost.ViewModels.Meeting;

namespace RoomsHost.UserControls
{
    public partial class TileIndicatorV2 : UserControl
    {
        /// <summary>
        /// Width the display name keeps, or its full natural width if shorter, before the status
        /// text gets any space when the row is too narrow for both.
        /// </summary>
        private const double DisplayNameMinVisibleWidth = 60d;

        public static readonly DependencyProperty ParticipantProperty = DependencyProperty.Register(
            nameof(Participant),
            typeof(ParticipantViewModel),
            typeof(TileIndicatorV2));

        /// <summary>
        /// Defaults to "P" when nothing sets it.
        /// </summary>
        public static readonly DependencyProperty AutomationIdPrefixProperty = DependencyProperty.Register(
            nameof(AutomationIdPrefix),
            typeof(string),
            typeof(TileIndicatorV2),
            new PropertyMetadata("P"));

        /// <summary>
        /// Changing this re-runs UpdateTextFontSizeBindings, so the three text blocks switch
        /// between the bound video-tile size and their own font size.
        /// </summary>
        public static readonly DependencyProperty UseVideoTileFontSizeProperty = DependencyProperty.Register(
            nameof(UseVideoTileFontSize),
            typeof(bool),
            typeof(TileIndicatorV2),
            new PropertyMetadata(false, OnUseVideoTileFontSizeChanged));

        public static readonly DependencyProperty IsAudioStateImprovementEnabledProperty = DependencyProperty.Register(
            nameof(IsAudioStateImprovementEnabled),
            typeof(bool),
            typeof(TileIndicatorV2),
            new PropertyMetadata(false));

        public static readonly DependencyProperty BottomInsetProperty = DependencyProperty.Register(
            nameof(BottomInset),
            typeof(double),
            typeof(TileIndicatorV2),
            new PropertyMetadata(0d));

        /// <summary>
        /// True while OnAudioStateImprovementFfsChanged is attached to the flag's OnValueChanged.
        /// It stops a second Loaded from adding the handler twice and a stray Unloaded from
        /// removing it when it isn't attached.
        /// </summary>
        private bool subscribedAudioStateImprovementFfs;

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

        public bool UseVideoTileFontSize
        {
            get => (bool)GetValue(UseVideoTileFontSizeProperty);
            set => SetValue(UseVideoTileFontSizeProperty, value);
        }

        public bool IsAudioStateImprovementEnabled
        {
            get => (bool)GetValue(IsAudioStateImprovementEnabledProperty);
            private set => SetValue(IsAudioStateImprovementEnabledProperty, value);
        }

        public double BottomInset
        {
            get => (double)GetValue(BottomInsetProperty);
            set => SetValue(BottomInsetProperty, value);
        }

        public TileIndicatorV2()
        {
            InitializeComponent();
            // A resource reference rather than a fixed value, so the inset follows the resource if
            // it is replaced at runtime.
            SetResourceReference(BottomInsetProperty, "TileIndicatorV2DefaultBottomInset");
            SetBinding(ParticipantProperty, new Binding("ViewPortParticipant") { Mode = BindingMode.OneWay });
            Loaded += OnLoaded;
            Unloaded += OnUnloaded;
            // Runs after InitializeComponent because it uses the named text blocks that method
            // creates.
            UpdateTextFontSizeBindings();
            // Reads the flag once so the property is correct even before the control is loaded.
            UpdateDisplayState();
        }

        private static void OnUseVideoTileFontSizeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is TileIndicatorV2 indicator)
            {
                indicator.UpdateTextFontSizeBindings();
            }
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            SubscribeAudioStateImprovementFfs();
            UpdateDisplayState();
            // Queued on the dispatcher rather than called directly, so the split is computed after
            // the current work item, when the loaded layout's ActualWidth values are available.
            Dispatcher.BeginInvoke(new Action(UpdateDisplayNameMaxWidth));
        }

        private void OnUnloaded(object sender, RoutedEventArgs e)
        {
            UnsubscribeAudioStateImprovementFfs();
        }

        private void SubscribeAudioStateImprovementFfs()
        {
            if (subscribedAudioStateImprovementFfs)
            {
                return;
            }

            CommonServiceCenter.RoomsFeatureFlagService.IsEnableAudioStateImprovement.OnValueChanged += OnAudioStateImprovementFfsChanged;
            subscribedAudioStateImprovementFfs = true;
        }

        private void UnsubscribeAudioStateImprovementFfs()
        {
            if (!subscribedAudioStateImprovementFfs)
            {
                return;
            }

            CommonServiceCenter.RoomsFeatureFlagService.IsEnableAudioStateImprovement.OnValueChanged -= OnAudioStateImprovementFfsChanged;
            subscribedAudioStateImprovementFfs = false;
        }

        /// <summary>
        /// The handler ignores the enabled argument and re-reads the flag's current value. If the
        /// event arrives off the UI thread, the update is posted to the dispatcher, because setting
        /// a dependency property requires the owning thread.
        /// </summary>
        private void OnAudioStateImprovementFfsChanged(object sender, bool enabled)
        {
            if (!Dispatcher.CheckAccess())
            {
                Dispatcher.BeginInvoke(new Action(UpdateDisplayState));
                return;
            }

            UpdateDisplayState();
        }

        private void OnNameStatusContainerSizeChanged(object sender, SizeChangedEventArgs e)
        {
            UpdateDisplayNameMaxWidth();
        }

        private void OnNameStatusTextPanelSizeChanged(object sender, SizeChangedEventArgs e)
        {
            UpdateDisplayNameMaxWidth();
        }

        private void OnStatusTextBlockSizeChanged(object sender, SizeChangedEventArgs e)
        {
            UpdateDisplayNameMaxWidth();
        }

        private void OnTextBlockTargetUpdated(object sender, DataTransferEventArgs e)
        {
            // Deferred so the width is measured after the bound text change has been applied, not
            // partway through the transfer.
            Dispatcher.BeginInvoke(new Action(UpdateDisplayNameMaxWidth));
        }

        private void UpdateDisplayState()
        {
            IsAudioStateImprovementEnabled = CommonServiceCenter.RoomsFeatureFlagService.IsEnableAudioStateImprovement.Value;
        }

        /// <summary>
        /// Splits the row width between the name and the status. For example, with a 200 wide
        /// container, no speaker label and a status margin of 4, the status can use 196. If the
        /// name measures 150 and the status 80, the name gets its reserved min(60, 150) = 60.
        /// Because 60 + 80 fits in 196, the status gets 80 and the name gets 116. With a 120 wide
        /// container the panel is 116, so the name is capped at 60 and the status at 56. With a 50
        /// wide panel the name gets 50 and the status gets 0.
        /// </summary>
        private void UpdateDisplayNameMaxWidth()
        {
            var availableWidth = NameStatusContainer.ActualWidth;
            if (WebinarSpeakerTextBlock.Visibility == Visibility.Visible)
            {
                availableWidth -= WebinarSpeakerTextBlock.ActualWidth;
            }

            // A zero or negative width, as before the first layout pass, removes both limits
            // instead of applying a useless cap.
            if (availableWidth <= 0)
            {
                DisplayNameTextBlock.ClearValue(FrameworkElement.MaxWidthProperty);
                StatusTextBlock.ClearValue(FrameworkElement.MaxWidthProperty);
                return;
            }

            // When the status is hidden, the name can use the whole remaining width.
            if (StatusTextBlock.Visibility != Visibility.Visible)
            {
                DisplayNameTextBlock.MaxWidth = availableWidth;
                StatusTextBlock.ClearValue(FrameworkElement.MaxWidthProperty);
                return;
            }

            var statusMarginWidth = StatusTextBlock.Margin.Left + StatusTextBlock.Margin.Right;
            var statusPanelAvailableWidth = Math.Max(0d, availableWidth - statusMarginWidth);
            // These are natural text widths, measured without any current MaxWidth, so a limit set
            // on an earlier pass does not shrink them.
            var displayNameTextWidth = MeasureTextWidth(DisplayNameTextBlock);
            var statusTextWidth = MeasureTextWidth(StatusTextBlock);
            var displayNameVisibleWidth = Math.Min(DisplayNameMinVisibleWidth, displayNameTextWidth);

            // The row is too narrow even for the reserved name width, so the name takes everything
            // and the status collapses to zero.
            if (statusPanelAvailableWidth <= displayNameVisibleWidth)
            {
                DisplayNameTextBlock.MaxWidth = statusPanelAvailableWidth;
                StatusTextBlock.MaxWidth = 0;
                return;
            }

            if (displayNameVisibleWidth + statusTextWidth <= statusPanelAvailableWidth)
            {
                StatusTextBlock.MaxWidth = statusTextWidth;
                DisplayNameTextBlock.MaxWidth = statusPanelAvailableWidth - statusTextWidth;
                return;
            }

            DisplayNameTextBlock.MaxWidth = displayNameVisibleWidth;
            StatusTextBlock.MaxWidth = Math.Max(0d, statusPanelAvailableWidth - displayNameVisibleWidth);
        }

        /// <summary>
        /// Measures the text block's current text with its own font family, style, weight, stretch
        /// and size at the element's DPI. Trailing spaces are counted, and null or empty text
        /// measures 0.
        /// </summary>
        private static double MeasureTextWidth(TextBlock textBlock)
        {
            var text = textBlock.Text;
            if (string.IsNullOrEmpty(text))
            {
                return 0d;
            }

            var dpi = VisualTreeHelper.GetDpi(textBlock);
            var typeface = new Typeface(
                textBlock.FontFamily,
                textBlock.FontStyle,
                textBlock.FontWeight,
                textBlock.FontStretch);

            var formattedText = new FormattedText(
                text,
                CultureInfo.CurrentUICulture,
                textBlock.FlowDirection,
                typeface,
                textBlock.FontSize,
                textBlock.Foreground,
                dpi.PixelsPerDip);

            return formattedText.WidthIncludingTrailingWhitespace;
        }

        /// <summary>
        /// When UseVideoTileFontSize is set, each text block binds its font size to
        /// VideoTileViewModel.FontSize. Otherwise the local value is cleared, so the size falls
        /// back to styles or inheritance.
        /// </summary>
        private void UpdateTextFontSizeBindings()
        {
            foreach (var textBlock in new[] { WebinarSpeakerTextBlock, DisplayNameTextBlock, StatusTextBlock })
            {
                if (UseVideoTileFontSize)
                {
                    textBlock.SetBinding(TextBlock.FontSizeProperty, new Binding("VideoTileViewModel.FontSize") { Mode = BindingMode.OneWay });
                }
                else
                {
                    textBlock.ClearValue(TextBlock.FontSizeProperty);
                }
            }
        }
    }
}
