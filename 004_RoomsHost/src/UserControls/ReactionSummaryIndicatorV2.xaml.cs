using System.Windows.Controls;

namespace RoomsHost.UserControls;

/// <summary>
/// Interaction logic for ReactionSummaryIndicatorV2.xaml
/// </summary>
public partial class ReactionSummaryIndicatorV2 : ReactionSummaryIndicatorBase
{
    /// <summary>
    /// All reaction-summary behaviour lives in ReactionSummaryIndicatorBase.
    /// </summary>
    public ReactionSummaryIndicatorV2()
    {
        InitializeComponent();
    }
}
