using System.Windows;
using RoomsHost.Views.Bases;

// ReSharper disable once CheckNamespace
namespace RoomsHost.UserControls;

/// <summary>
/// Interaction logic for MainRoomMeetingInfoIndicator.xaml
/// </summary>
public partial class MainRoomMeetingInfoIndicator : RoomsUserControl
{
    public MainRoomMeetingInfoIndicator()
    {
        InitializeComponent();
    }
    
    /// <summary>
    /// Same contract as the breakout room indicator: the bottom-right StackPanel is exposed for
    /// placing corner elements.
    /// </summary>
    public FrameworkElement BottomRightIndicator => CornerIndicator;
}
