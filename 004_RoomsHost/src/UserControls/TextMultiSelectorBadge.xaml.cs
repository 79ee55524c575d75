/*
 * Code-behind for a badge user control whose content comes entirely from its XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace RoomsHost.UserControls
{
    /// <summary>
    /// TextMultiSelectorBadge.xaml 的交互逻辑
    /// </summary>
    public partial class TextMultiSelectorBadge : UserControl
    {
        public TextMultiSelectorBadge()
        {
            InitializeComponent();
        }
    }
}
