using System.Windows.Controls;

namespace RoomsHost.UserControls;

/// <summary>
/// Interaction logic for RoomMuteIndicator.xaml
/// </summary>
public partial class RoomMuteIndicator : UserControl
{
    /// <summary>
    /// The room mute indicator has no code-behind logic. Everything is in the markup.
    /// </summary>
    public RoomMuteIndicator()
    {
        InitializeComponent();
    }
}
