/*
 * Holds the newer meeting info indicator, exposing only a Mode dependency property that defaults
 * to Hidden and that MeetingInfoHost sets on creation and changes in place.
 */
using System.Windows;
using System.Windows.Controls;
using RoomsHost.ViewModels.Meeting;

// ReSharper disable once CheckNamespace
namespace RoomsHost.UserControls;

public partial class MeetingInfoIndicatorV2 : UserControl
{
    /// <summary>
    /// No callback is registered here, so a Mode change runs no code-behind.
    /// </summary>
    public static readonly DependencyProperty ModeProperty = DependencyProperty.Register(
        nameof(Mode),
        typeof(MeetingInfoMode),
        typeof(MeetingInfoIndicatorV2),
        new PropertyMetadata(MeetingInfoMode.Hidden));

    public MeetingInfoIndicatorV2()
    {
        InitializeComponent();
    }

    public MeetingInfoMode Mode
    {
        get => (MeetingInfoMode)GetValue(ModeProperty);
        set => SetValue(ModeProperty, value);
    }
}
