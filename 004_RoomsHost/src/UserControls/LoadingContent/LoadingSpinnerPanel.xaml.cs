using RoomsHost.UserControls.Base;
using RoomsHost.Utils.Logger;
using System.Windows;
using System.Windows.Controls;
using RoomsHost.I18N;
using RoomsHost.Views.Bases;

namespace RoomsHost.UserControls.LoadingContent
{
    /// <summary>
    /// LoadingSpinnerPanel.xaml 的交互逻辑
    /// </summary>
    public partial class LoadingSpinnerPanel : RoomsUserControlBase
    {
        /// <summary>
        /// Read only once, inside the constructor, so a value set afterwards, even in an object
        /// initializer, never reaches the spinner.
        /// </summary>
        public bool LoadingSpinnerBackgroundVisible { get; set; } = true;

        public LoadingSpinnerPanel()
        {
            InitializeComponent();

            var logTransInfo = new LogTransInfo();
            var loadingSpinner = CreateControl(logTransInfo);
            // The spinner is built in code rather than XAML and becomes the only child of Root.
            Root.Children.Add(loadingSpinner);
        }

        private LoadingSpinner CreateControl(LogTransInfo logTransInfo)
        {
            logTransInfo = new LogTransInfo(logTransInfo);

            LogInfo($"Start", logTransInfo);

            var control = new LoadingSpinner();
            control.SetTips(I18N.I18NKeys.LoadingSpinnerText);
            control.BackgroundVisible = LoadingSpinnerBackgroundVisible;

            LogInfo($"End", logTransInfo);

            return control;
        }
    }
}
