using System.Windows;
using RoomsHost.Views.Bases;

// ReSharper disable once CheckNamespace
namespace RoomsHost.UserControls;

/// <summary>
/// Interaction logic for BreakoutRoomMeetingInfoIndicator.xaml
/// </summary>
public partial class BreakoutRoomMeetingInfoIndicator : RoomsUserControl
{
    /// <summary>
    /// Layout lives in the XAML; this control has no behaviour beyond its corner panel.
    /// </summary>
    public BreakoutRoomMeetingInfoIndicator()
    {
        InitializeComponent();
    }

    /// <summary>
    /// Exposes the bottom-right StackPanel so other code can place elements in that corner.
    /// </summary>
    public FrameworkElement BottomRightIndicator => CornerIndicator;
}
