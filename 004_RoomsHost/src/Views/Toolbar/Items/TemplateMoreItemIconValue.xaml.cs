using System.Windows.Controls;

namespace RoomsHost.Views.Toolbar.Items
{
    /// <summary>
    /// <see cref="TemplateMoreItemIconValue"/>.xaml P
    /// </summary>
    public partial class TemplateMoreItemIconValue : UserControl
    {
        /// <summary>
        /// <see cref="TemplateMoreItemIconValue"/>ตแ
        /// </summary>
        public TemplateMoreItemIconValue()
        {
            // This template has no press handler, so it only displays its bound item and forwards
            // no clicks.
            InitializeComponent();
        }
    }
}
