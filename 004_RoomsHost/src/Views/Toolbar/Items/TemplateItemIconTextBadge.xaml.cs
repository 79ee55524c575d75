/*
 * Forwards the button's input-device click in this badge item template to the bound object: an
 * IButtonItem DataContext gets OnClick, and any other DataContext is only logged. The behaviour
 * depends wholly on that bound object.
 */
using System.Windows.Controls;

using RoomsHost.Common.Helpers;

namespace RoomsHost.Views.Toolbar.Items
{
    /// <summary>
    /// <see cref="TemplateItemIconTextBadge"/>.xaml อ฿≈า
    /// </summary>
    public partial class TemplateItemIconTextBadge : UserControl
    {
        /// <summary>
        /// <see cref="TemplateItemIconTextBadge"/>ตแ
        /// </summary>
        public TemplateItemIconTextBadge()
        {
            InitializeComponent();
        }

        /// <summary>
        /// ปะีถ฿≈าติกฐ
        /// </summary>
        /// <param name="sender">ป</param>
        /// <param name="e">ฮฐ</param>
        private void Button_InputDeviceClick(object sender, InputDeviceEventArgs e)
        {
            if (DataContext is IButtonItem data)
            {
                data.OnClick();
            }
            else
            {
                // A null DataContext also ends up here, because a type pattern never matches null.
                RoomsHost.Utils.Logger.Log.Instance.Info("Error,DataContext Type Error");
            }
        }
    }
}
