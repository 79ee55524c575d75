using System.Windows;
using RoomsHost.Common.Interfaces;
using RoomsHost.Utils.Logger;
using RoomsHost.ViewModels.Meeting;
using RoomsHost.Views.Bases;

namespace RoomsHost.UserControls.ShareGuide
{
    /// <summary>
    /// The share guide shown in the guide panel: title, tabs and the page of the current guide
    /// type from a ShareGuideViewModel (DataContext), and the front camera preview on request.
    /// </summary>
    public partial class ShareGuidePanel : RoomsUserControl, IAnimationAction
    {
        private LocalPreviewViewModel _localPreviewViewModel;

        public ShareGuidePanel()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Starts the local camera and shows its preview over the guide page until the guide hides.
        /// </summary>
        public void ShowCameraPreview(LogTransInfo logTransInfo)
        {
            var transInfo = new LogTransInfo(logTransInfo);
            LogInfo("Start", transInfo);
            // The view model is created, started and bound only once until OnClean; later calls
            // only show the preview and restart it.
            if (_localPreviewViewModel == null)
            {
                _localPreviewViewModel = new LocalPreviewViewModel();
                _localPreviewViewModel.Init(transInfo);
                _localPreviewViewModel.Start(transInfo);
                cameraPreview.DataContext = _localPreviewViewModel;
                cameraPreview.localPreviewLocator?.Initialize(transInfo);
            }
            cameraPreview.Visibility = Visibility.Visible;
            _localPreviewViewModel.StartLocalCammerPreview(transInfo);
            LogInfo("End", transInfo);
        }

        private void StopCameraPreview(LogTransInfo logTransInfo)
        {
            // Hiding or cleaning before any preview was shown does nothing.
            if (_localPreviewViewModel == null)
            {
                return;
            }
            _localPreviewViewModel.StopLocalCameraPreview(logTransInfo);
            cameraPreview.Visibility = Visibility.Collapsed;
        }

        private void GuideButton_Click(object sender, RoutedEventArgs e)
        {
            (DataContext as GuidePanelViewModel)?.ButtonClick();
        }

        protected override void OnClean(LogTransInfo logTransInfo)
        {
            // The preview stops before its view model is cleaned. The DataContext is cleared
            // afterwards, so the next ShowCameraPreview builds a new view model.
            StopCameraPreview(logTransInfo);
            _localPreviewViewModel?.Clean(logTransInfo);
            _localPreviewViewModel = null;
            cameraPreview.DataContext = null;
            shareGuideContent.Clean(logTransInfo);
            shareGuideTab.Clean();
            base.OnClean(logTransInfo);
        }

        public void BeforeHideAnimationAction(LogTransInfo logTransInfo)
        {
            // The camera stops as the hide animation begins, not after it.
            StopCameraPreview(logTransInfo);
        }

        public void AfterHideAnimationAction(LogTransInfo logTransInfo)
        {
        }

        public void BeforeShowAnimationAction(LogTransInfo logTransInfo)
        {
        }

        public void AfterShowAAnimationAction(LogTransInfo logTransInfo)
        {
        }
    }
}
