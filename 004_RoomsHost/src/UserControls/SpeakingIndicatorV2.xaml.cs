/*
 * Shows who is currently speaking. TextualSpeakingIndicator drives both a truncated
 * DisplayedSpeakingIndicator and the control's visibility, which is Visible only while that text
 * is non-empty. A localized suffix is written into SpeakingIndicatorSuffix on Loaded. Every
 * visibility update passes through LogVisibilityChanged, which writes a debug line only when the
 * visible state actually changes, so repeated updates with the same text do not flood the log.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

using RoomsHost.I18N;
using RoomsHost.Utils.Logger;
using RoomsHost.Views.Banners;
using IFormatProvider = RoomsHost.Views.Banners.IFormatProvider;

namespace RoomsHost.UserControls;

/// <summary>
/// Interaction logic for SpeakingIndicatorV2.xaml
/// </summary>
public partial class SpeakingIndicatorV2 : UserControl
{
    private const string LogTag = "[SpeakingIndicatorV2]";

    public static readonly DependencyProperty TextualSpeakingIndicatorProperty =
        DependencyProperty.Register(nameof(TextualSpeakingIndicator), typeof(string), typeof(SpeakingIndicatorV2),
            new PropertyMetadata(string.Empty, OnTextualSpeakingIndicatorChanged));

    public static readonly DependencyProperty SpeakingIndicatorSuffixProperty =
        DependencyProperty.Register(nameof(SpeakingIndicatorSuffix), typeof(string), typeof(SpeakingIndicatorV2),
            new PropertyMetadata(string.Empty));

    /// <summary>
    /// Binds to the textual speaking indicator (e.g., display name).
    /// </summary>
    public string TextualSpeakingIndicator
    {
        get => (string)GetValue(TextualSpeakingIndicatorProperty);
        set => SetValue(TextualSpeakingIndicatorProperty, value);
    }

    /// <summary>
    /// Trailing label that follows the dynamic name part. Set to localized "speaking" when loaded.
    /// </summary>
    public string SpeakingIndicatorSuffix
    {
        get => (string)GetValue(SpeakingIndicatorSuffixProperty);
        set => SetValue(SpeakingIndicatorSuffixProperty, value);
    }

    /// <summary>
    /// Has a private setter; within this class it is written only by
    /// UpdateDisplayedSpeakingIndicator, which derives it from TextualSpeakingIndicator.
    /// </summary>
    public static readonly DependencyProperty DisplayedSpeakingIndicatorProperty =
        DependencyProperty.Register(nameof(DisplayedSpeakingIndicator), typeof(string), typeof(SpeakingIndicatorV2),
            new PropertyMetadata(string.Empty));

    /// <summary>
    /// Truncated text that is displayed.
    /// </summary>
    public string DisplayedSpeakingIndicator
    {
        get => (string)GetValue(DisplayedSpeakingIndicatorProperty);
        private set => SetValue(DisplayedSpeakingIndicatorProperty, value);
    }

    /// <summary>
    /// Holds the last logged "flag|Visibility" pair. Because it starts empty, the first update,
    /// made from the constructor, is always logged.
    /// </summary>
    private string _lastLoggedVisibilityKey = string.Empty;

    public SpeakingIndicatorV2()
    {
        InitializeComponent();
        Loaded += OnLoaded;
        UpdateVisibility(); // ensure hidden at startup
    }

    private static void OnTextualSpeakingIndicatorChanged(DependencyObject sender,
        DependencyPropertyChangedEventArgs e)
    {
        if (sender is SpeakingIndicatorV2 control)
        {
            // Update the truncated version that is displayed
            control.UpdateDisplayedSpeakingIndicator(e.NewValue as string);
            control.UpdateVisibility();
        }
    }

    /// <summary>
    /// SetCurrentValue keeps any binding on SpeakingIndicatorSuffix in place while the localized
    /// text is applied. The suffix is read once per load, and this class does not refresh it on
    /// culture changes.
    /// </summary>
    private void OnLoaded(object sender, RoutedEventArgs e)
    {
        // Initialize label before any UpdateVisibility triggers
        SetCurrentValue(SpeakingIndicatorSuffixProperty,
            I18NKeys.SpeakingIndicatorSpeaking.GetLocalizationString());
        UpdateVisibility();
    }

    private void UpdateVisibility()
    {
        var hasTextualSpeakingIndicator = !string.IsNullOrEmpty(TextualSpeakingIndicator);
        // Collapsed rather than Hidden, so an empty indicator takes no layout space.
        Visibility = hasTextualSpeakingIndicator ? Visibility.Visible : Visibility.Collapsed;
        LogVisibilityChanged(hasTextualSpeakingIndicator);
    }

    private void UpdateDisplayedSpeakingIndicator(string? speakingIndicator)
    {
        // An empty result sequence or a null first entry falls back to an empty string.
        DisplayedSpeakingIndicator = IFormatProvider.BannerUserNameDisplayNameTruncation
                                         .Format(speakingIndicator)
                                         .FirstOrDefault() ??
                                     string.Empty;
    }

    private void LogVisibilityChanged(bool hasTextualSpeakingIndicator)
    {
        // Since Visibility is derived from the flag, the key takes only the values "True|Visible"
        // and "False|Collapsed". A log line is written only when the key differs from the previous
        // one.
        var visibilityKey = $"{hasTextualSpeakingIndicator}|{Visibility}";
        if (_lastLoggedVisibilityKey == visibilityKey)
        {
            return;
        }

        _lastLoggedVisibilityKey = visibilityKey;
        Log.Instance?.Debug(
            $"{LogTag} VisibilityChanged,ControlHash={GetHashCode()},HasTextualSpeakingIndicator={hasTextualSpeakingIndicator},Visibility={Visibility}");
    }
}
