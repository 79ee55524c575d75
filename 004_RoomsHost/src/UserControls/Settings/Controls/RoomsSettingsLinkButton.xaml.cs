/*
 * Turns a press on the settings link button into a Click call on its
 * RoomsSettingsLinkButtonEntity; the control keeps no state of its own and relies on
 * RoomsSettingsPanel to set its DataContext.
 */
using RoomsHost.Common.Helpers;
using RoomsHost.UserControls.Settings.Entity;
using RoomsHost.Utils.Logger;
using System.Windows.Controls;

namespace RoomsHost.UserControls.Settings.Controls
{
    /// <summary>
    /// 设置控件LinkButton
    /// </summary>
    public partial class RoomsSettingsLinkButton : UserControl
    {
        public RoomsSettingsLinkButton()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 点击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Button_InputDeviceClick(object sender, InputDeviceEventArgs e)
        {
            // A DataContext of any other type, or null, is only logged and the press is dropped.
            if (DataContext is RoomsSettingsLinkButtonEntity entity)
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
