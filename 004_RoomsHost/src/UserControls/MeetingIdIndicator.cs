using System.Windows;
using System.Windows.Controls;

namespace RoomsHost.UserControls;

/// <summary>
/// Shows the meeting ID in the meeting-info corner; hidden while no ID is set.
/// </summary>
public class MeetingIdIndicator : UserControl
{
    public static readonly DependencyProperty MeetingIdProperty =
        DependencyProperty.Register(nameof(MeetingId), typeof(string), typeof(MeetingIdIndicator),
            new PropertyMetadata(string.Empty, OnMeetingIdChanged));

    private readonly TextBlock _meetingIdText = new TextBlock { VerticalAlignment = VerticalAlignment.Center };

    public MeetingIdIndicator()
    {
        Content = _meetingIdText;
        // Starts collapsed because the default value is empty and a property's default raises no
        // change callback, so OnMeetingIdChanged would never hide it.
        Visibility = Visibility.Collapsed;
    }

    public string MeetingId
    {
        get => (string)GetValue(MeetingIdProperty);
        set => SetValue(MeetingIdProperty, value);
    }

    private static void OnMeetingIdChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
    {
        if (sender is MeetingIdIndicator indicator)
        {
            var meetingId = args.NewValue as string;
            // Null shows as empty text and, like empty, collapses the control.
            indicator._meetingIdText.Text = meetingId ?? string.Empty;
            indicator.Visibility = string.IsNullOrEmpty(meetingId) ? Visibility.Collapsed : Visibility.Visible;
        }
    }
}

/// <summary>
/// The V2 meeting-info layout's meeting ID.
/// </summary>
public class MeetingIdIndicatorV2 : MeetingIdIndicator
{
}
