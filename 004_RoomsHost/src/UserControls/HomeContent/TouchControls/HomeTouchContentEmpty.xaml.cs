/*
 * Touch empty-home placeholder whose code-behind only loads its XAML layout and adds no logic.
 */
using RoomsHost.ViewModels.Meeting;
using RoomsHost.Views.Bases;

namespace RoomsHost.UserControls.HomeContent.TouchControls;

/// <summary>
/// HomeTouchContentEmpty.xaml 的交互逻辑
/// </summary>
public partial class HomeTouchContentEmpty : RoomsUserControl
{
    public HomeTouchContentEmpty()
    {
        InitializeComponent();
    }
}
