/*
 * Shows a waiting indicator whose Tips text is a string dependency property. The control is its
 * own DataContext, and SetTips binds a localized key to Tips.
 */
using RoomsHost.I18N;
using RoomsHost.Utils.Logger;
using System.Windows;
using System.Windows.Controls;

namespace RoomsHost.UserControls.Toast
{
    /// <summary>
    /// Interaction logic for WaitingControl.xaml
    /// </summary>
    public partial class WaitingControl : UserControl
    {
        public static readonly DependencyProperty TipsProperty =
          DependencyProperty.Register("Tips", typeof(string), typeof(WaitingControl), new PropertyMetadata(string.Empty));

        public string Tips
        {
            get
            {
                return (string)GetValue(TipsProperty);
            }
            set
            {
                SetValue(TipsProperty, value);
            }
        }

        public WaitingControl()
        {
            InitializeComponent();
            // Bindings in the markup that have no explicit source therefore resolve against this
            // control's own properties, such as Tips.
            DataContext = this;
        }

        public void SetTips(I18NKeys tips)
        {
            // Targets the Tips dependency property, so the DataContext-based bindings pick up the
            // new text.
            tips.BindingExpression(this, x => x.Tips);
        }
    }
}
