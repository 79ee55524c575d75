/*
 * Holds a recording status, a duration, a meeting-info mode and a flag for showing the duration as
 * dependency properties of an indicator control. Only RecordStatus reacts to changes, by rewriting
 * the control's automation id. The other three just store values, with the defaults "00:00",
 * MeetingInfoMode.Hidden and true.
 */
using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls;

using RoomsHost.ViewModels.Meeting;

namespace RoomsHost.UserControls;

/// <summary>
/// Interaction logic for RecordStatusIndicatorV2.xaml
/// </summary>
public partial class RecordStatusIndicatorV2 : UserControl
{
    public RecordStatusIndicatorV2()
    {
        InitializeComponent();
    }

    public static readonly DependencyProperty RecordStatusProperty =
        DependencyProperty.Register(nameof(RecordStatus), typeof(string), typeof(RecordStatusIndicatorV2),
            new PropertyMetadata(string.Empty, OnRecordStatusChanged));

    public static readonly DependencyProperty RecordingDurationProperty =
        DependencyProperty.Register(nameof(RecordingDuration), typeof(string), typeof(RecordStatusIndicatorV2),
            new PropertyMetadata("00:00"));

    public static readonly DependencyProperty MeetingInfoModeProperty =
        DependencyProperty.Register(nameof(MeetingInfoMode), typeof(MeetingInfoMode), typeof(RecordStatusIndicatorV2),
            new PropertyMetadata(MeetingInfoMode.Hidden));

    public static readonly DependencyProperty ShowRecordingDurationProperty =
        DependencyProperty.Register(nameof(ShowRecordingDuration), typeof(bool), typeof(RecordStatusIndicatorV2),
            new PropertyMetadata(true));

    public string RecordStatus
    {
        get => (string)GetValue(RecordStatusProperty);
        set => SetValue(RecordStatusProperty, value);
    }

    public string RecordingDuration
    {
        get => (string)GetValue(RecordingDurationProperty);
        set => SetValue(RecordingDurationProperty, value);
    }

    public MeetingInfoMode MeetingInfoMode
    {
        get => (MeetingInfoMode)GetValue(MeetingInfoModeProperty);
        set => SetValue(MeetingInfoModeProperty, value);
    }

    public bool ShowRecordingDuration
    {
        get => (bool)GetValue(ShowRecordingDurationProperty);
        set => SetValue(ShowRecordingDurationProperty, value);
    }

    /// <summary>
    /// Builds the id from the raw value, e.g. "ON" gives "RSI_ON" and null gives "RSI_". The empty
    /// default never passes through here because no callback is raised for a default value.
    /// </summary>
    private static void OnRecordStatusChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
    {
        AutomationProperties.SetAutomationId(sender, $"RSI_{args.NewValue}");
    }
}
