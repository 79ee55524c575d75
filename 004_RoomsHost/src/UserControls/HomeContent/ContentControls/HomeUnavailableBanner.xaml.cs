using System.Windows;
using System.Windows.Controls;
using RoomsHost.Utils.Logger;
using RoomsHost.ViewModels.Meeting;
using RoomsHost.Views.Bases;

namespace RoomsHost.UserControls.HomeContent.ContentControls;

/// <summary>
/// Interaction logic for HomeUnavailableBanner.xaml
/// </summary>
public partial class HomeUnavailableBanner : RoomsUserControl
{
    public HomeUnavailableBanner()
    {
        InitializeComponent();
    }

    /// <summary>
    /// Forwards the display binding to the sign-out panel so it picks up the same device id and log
    /// context as the banner.
    /// </summary>
    protected override void OnBindDisplayInfo(LogTransInfo logTransInfo, string deviceId)
    {
        base.OnBindDisplayInfo(logTransInfo, deviceId);
        // Called after the base so the banner's own display info is set before the child is bound.
        ExitPanel.BindDisplayInfo(logTransInfo, deviceId);
    }

    /// <summary>
    /// The banner has no view model of its own; it inherits the home view's as DataContext.
    /// </summary>
    private void ExitPanel_SignOutClick(object sender, RoutedEventArgs e)
    {
        (DataContext as HomeBaseViewModel)?.SignOut();
    }

    private void ExitPanel_ExitClick(object sender, RoutedEventArgs e)
    {
        (DataContext as HomeBaseViewModel)?.Exit();
    }
}
