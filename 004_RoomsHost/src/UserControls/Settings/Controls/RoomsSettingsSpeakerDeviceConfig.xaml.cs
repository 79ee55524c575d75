/*
 * Turns a press on the speaker test button into a TestSpeaker call on the SettingsSpeakerConfig in
 * its DataContext; the control keeps no state itself.
 */
using RoomsHost.Common.Helpers;
using RoomsHost.UserControls.Settings.Entity;
using RoomsHost.Utils.Logger;
using RoomsHost.ViewModels.Settings.Audio;
using System.Windows.Controls;

namespace RoomsHost.UserControls.Settings.Controls
{
    /// <summary>
    /// RoomsSettingsSpeakerDeviceConfig.xaml 的交互逻辑
    /// </summary>
    public partial class RoomsSettingsSpeakerDeviceConfig : UserControl
    {
        public RoomsSettingsSpeakerDeviceConfig()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 测试扬声器
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Button_InputDeviceClick(object sender, InputDeviceEventArgs e)
        {
            // Only a SettingsSpeakerConfig works here; anything else, null included, is logged at
            // info level and no test runs.
            if (DataContext is SettingsSpeakerConfig entity)
            {
                entity.TestSpeaker();
            }
            else
            {
                Log.Instance.Info("Error,DataContext Type Error");
            }
        }
    }
}
