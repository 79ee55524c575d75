/*
 * Forwards the button's input-device click in this toggle-button item template to the bound
 * object: an IButtonItem DataContext gets OnClick, and any other DataContext only writes an error
 * log. The template holds no state, so the behaviour lives in that object.
 */
using System.Windows.Controls;

using RoomsHost.Common.Helpers;

namespace RoomsHost.Views.Toolbar.Items
{
    /// <summary>
    /// <see cref="TemplateItemIconTextToggleButtonBlue"/>.xaml ïΩปЊะҐ฿≈า
    /// </summary>
    public partial class TemplateItemIconTextToggleButtonBlue : UserControl
    {
        /// <summary>
        /// <see cref="TemplateItemIconTextToggleButtonBlue"/>ตแ
        /// </summary>
        public TemplateItemIconTextToggleButtonBlue()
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
