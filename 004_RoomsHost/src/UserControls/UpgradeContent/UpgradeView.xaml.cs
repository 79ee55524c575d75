using RoomsHost.UserControls.Base;

namespace RoomsHost.UserControls.UpgradeContent;

/// <summary>
/// Interaction logic for UpgradeView.xaml
/// </summary>
public partial class UpgradeView : RoomsUserControlBase
{
    /// <summary>
    /// Holds no logic of its own; it only fills the container.
    /// </summary>
    public UpgradeView()
    {
        InitializeComponent();
    }
}
