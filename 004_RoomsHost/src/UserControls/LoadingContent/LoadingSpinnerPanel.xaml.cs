/*
 * Hosts a single LoadingSpinner, which the constructor builds with the localized loading tip and
 * adds as the only child of Root. The background-visibility flag defaults to true. Its value is
 * copied into the spinner when the spinner is created. Later sets push the new value onto Root's
 * first child when that child is a LoadingSpinner.
 */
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
        private bool _loadingSpinnerBackgroundVisible = true;

        /// <summary>
        /// Read inside the constructor, and applied to the spinner whenever it is set afterwards.
        /// </summary>
        public bool LoadingSpinnerBackgroundVisible
        {
            get { return _loadingSpinnerBackgroundVisible; }
            set
            {
                _loadingSpinnerBackgroundVisible = value;
                // If Root has no children or its first child is another type, only the field is
                // stored.
                if (Root != null && Root.Children.Count > 0 && Root.Children[0] is LoadingSpinner spinner)
                {
                    spinner.BackgroundVisible = value;
                }
            }
        }

        public LoadingSpinnerPanel()
        {
            InitializeComponent();

            var logTransInfo = new LogTransInfo();
            var loadingSpinner = CreateControl(logTransInfo);
            Root.Children.Add(loadingSpinner);
        }

        private LoadingSpinner CreateControl(LogTransInfo logTransInfo)
        {
            // Replaces the parameter with a new LogTransInfo built from the caller's, so the Start
            // and End lines below are logged under it.
            logTransInfo = new LogTransInfo(logTransInfo);

            LogInfo($"Start", logTransInfo);

            var control = new LoadingSpinner();
            control.SetTips(I18N.I18NKeys.LoadingSpinnerText);
            // When called from the constructor this is always the default true, because a property
            // set cannot run before construction finishes.
            control.BackgroundVisible = LoadingSpinnerBackgroundVisible;

            LogInfo($"End", logTransInfo);

            return control;
        }
    }
}
