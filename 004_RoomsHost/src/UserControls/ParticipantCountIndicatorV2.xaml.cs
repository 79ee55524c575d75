/*
 * Shows a participant count string and hides the control when there is nothing to show. A change
 * to ParticipantCount collapses the control for null, empty or "0" and makes it visible otherwise,
 * so "00" or "3" stays visible.
 */
using System.Windows;
using System.Windows.Controls;

namespace RoomsHost.UserControls;

/// <summary>
/// Interaction logic for ParticipantCountIndicatorV2.xaml
/// </summary>
public partial class ParticipantCountIndicatorV2 : UserControl
{
    public ParticipantCountIndicatorV2()
    {
        InitializeComponent();
    }

    /// <summary>
    /// Registered with AffectsMeasure and AffectsRender so layout is redone when the text changes.
    /// The callback is not raised for the empty default, so visibility follows the count only after
    /// a value is first set.
    /// </summary>
    public static readonly DependencyProperty ParticipantCountProperty =
        DependencyProperty.Register(nameof(ParticipantCount), typeof(string), typeof(ParticipantCountIndicatorV2),
            new FrameworkPropertyMetadata(string.Empty,
                FrameworkPropertyMetadataOptions.AffectsMeasure | FrameworkPropertyMetadataOptions.AffectsRender,
                OnParticipantCountChanged));

    public string ParticipantCount
    {
        get { return (string)GetValue(ParticipantCountProperty); }
        set { SetValue(ParticipantCountProperty, value); }
    }

    private static void OnParticipantCountChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
    {
        if (sender is ParticipantCountIndicatorV2 participantCountIndicatorV2)
        {
            var participantCount = args.NewValue as string;
            participantCountIndicatorV2.Visibility =
                (string.IsNullOrEmpty(participantCount) || participantCount == "0")
                    ? Visibility.Collapsed
                    : Visibility.Visible;
        }
    }
}
