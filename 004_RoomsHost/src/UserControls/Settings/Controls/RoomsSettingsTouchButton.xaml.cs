/*
 * Turns a press on the touch button settings row into a Click call on its
 * RoomsSettingsTouchButtonEntity; RoomsSettingsPanel supplies that entity as DataContext.
 */
using RoomsHost.Common.Helpers;
using RoomsHost.UserControls.Settings.Entity;
using RoomsHost.Utils.Logger;
using System.Windows.Controls;

namespace RoomsHost.UserControls.Settings.Controls
{
    /// <summary>
    /// 设置控件TouchButton
    /// </summary>
    public partial class RoomsSettingsTouchButton : UserControl
    {
        public RoomsSettingsTouchButton()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 按钮点击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Button_InputDeviceClick(object sender, InputDeviceEventArgs e)
        {
            // A DataContext of any other type, or null, is only logged and the press does nothing.
            if (DataContext is RoomsSettingsTouchButtonEntity entity)
            {
                entity.Click();
            }
            else
            {
                Log.Instance.Info("Error,DataContext Type Error");
            }
        }
    }
}
