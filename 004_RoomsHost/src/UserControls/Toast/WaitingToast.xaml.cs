/*
 * Wraps a WaitingControl and binds the given localized key to its Tips once, in the constructor.
 */
using RoomsHost.I18N;
using RoomsHost.Views.Bases;

namespace RoomsHost.UserControls.Toast
{
    /// <summary>
    /// Interaction logic for WaitingToast.xaml
    /// </summary>
    public partial class WaitingToast : RoomsUserControl
    {
        public WaitingToast(I18NKeys i18NKey)
        {
            InitializeComponent();
            i18NKey.BindingExpression(waitingControl, x => x.Tips);
        }
    }
}
