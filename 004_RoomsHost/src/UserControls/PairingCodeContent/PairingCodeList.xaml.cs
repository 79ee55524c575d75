using System.Runtime.CompilerServices;
using System.Text.Json;
using System.Windows;
using System.Windows.Controls;

namespace RoomsHost.UserControls.PairingCodeContent
{
    /// <summary>
    /// PairingCodeList.xaml 的交互逻辑
    /// </summary>
    public partial class PairingCodeList : UserControl
    {
        /// <summary>
        /// Builds the control from its XAML, which shows the bound PairingCodes in a row.
        /// </summary>
        public PairingCodeList()
        {
            InitializeComponent();
        }
        
    }
}
