/*
 * Forwards the button's input-device click in this "more" toggle item template to the bound
 * object: an IButtonItem DataContext gets OnClick, and any other DataContext only writes an error
 * log. The template holds no state, so the behaviour lives in that object.
 */
using System.Windows.Controls;

using RoomsHost.Common.Helpers;

namespace RoomsHost.Views.Toolbar.Items
{
    /// <summary>
    /// <see cref="TemplateMoreItemIconTextToggleButton"/>.xaml อ฿≈า
    /// </summary>
    public partial class TemplateMoreItemIconTextToggleButton : UserControl
    {
        /// <summary>
        /// <see cref="TemplateMoreItemIconTextToggleButton"/>ตแ
        /// </summary>
        public TemplateMoreItemIconTextToggleButton()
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
