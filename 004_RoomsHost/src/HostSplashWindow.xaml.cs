/*
 * Splash window whose show, hide and close calls each log a start and an end entry tied to one
 * LogTransInfo built from the caller's; the watermark image can be hidden at construction.
 */
using System.Windows;
using RoomsHost.Utils.Logger;
using RoomsHost.Views.Bases;

namespace RoomsHost
{
    /// <summary>
    /// Interaction logic for HostSplashWindow.xaml
    /// </summary>
    public partial class HostSplashWindow : RoomsWindow
    {
        public HostSplashWindow(bool showWatermark = true)
        {
            Name = nameof(HostSplashWindow);

            InitializeComponent();

            if (!showWatermark)
            {
                // Hidden, unlike Collapsed, keeps the watermark's layout space, so the rest of the
                // splash layout does not shift.
                imageWatermark.Visibility = Visibility.Hidden;
            }
        }

        /// <summary>
        /// 显示窗口
        /// </summary>
        public void ShowWindow(LogTransInfo logTransInfo)
        {
            LogTransInfo transInfo = new LogTransInfo(logTransInfo);
            LogInfo($"Start", transInfo);
            Show();
            LogInfo($"End", transInfo);
        }

        /// <summary>
        /// 关闭窗口
        /// </summary>
        public void CloseWindow(LogTransInfo logTransInfo)
        {
            LogTransInfo transInfo = new LogTransInfo(logTransInfo);
            LogInfo($"Start", transInfo);
            // Once closed, a WPF window cannot be shown again; use HideWindow when the splash is
            // needed later.
            Close();
            LogInfo($"End", transInfo);
        }


        /// <summary>
        /// 隐藏窗口
        /// </summary>
        /// <param name="logTransInfo"></param>
        public void HideWindow(LogTransInfo logTransInfo)
        {
            LogTransInfo transInfo = new LogTransInfo(logTransInfo);
            LogInfo($"Start", transInfo);
            Hide();
            LogInfo($"End", transInfo);
        }
    }
}
