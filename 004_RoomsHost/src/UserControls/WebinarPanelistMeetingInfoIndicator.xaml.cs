using System.Windows;
using RoomsHost.Views.Bases;

// ReSharper disable once CheckNamespace
namespace RoomsHost.UserControls;

/// <summary>
/// Interaction logic for WebinarPanelistMeetingInfoIndicator.xaml
/// </summary>
public partial class WebinarPanelistMeetingInfoIndicator : RoomsUserControl
{
    /// <summary>
    /// Unlike the other legacy indicators, its corner panel is not exposed.
    /// </summary>
    public WebinarPanelistMeetingInfoIndicator()
    {
        InitializeComponent();
    }
}
