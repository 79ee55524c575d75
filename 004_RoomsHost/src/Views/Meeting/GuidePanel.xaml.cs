/*
 * Handles the end of the show and hide storyboards for a share guide. After a visible front-camera
 * guide finishes showing, it queues the camera preview on the guide panel. After a guide finishes
 * hiding, it clears the guide type and tells the view model the hide animation is done.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using RoomsHost.Common.Models;
using RoomsHost.Utils.Logger;
using RoomsHost.UserControls.ShareGuide;
using RoomsHost.ViewModels.Meeting;
using RoomsHost.Views.Bases;

namespace RoomsHost.Views.Meeting
{
    public partial class GuidePanel : RoomsViewLifecycle<GuidePanelViewModel>
    {
        public GuidePanel()
        {
            InitializeComponent();
            Visibility = Visibility.Hidden;
        }

        private void Show_Storyboard_Completed(object sender, EventArgs e)
        {
            if (DataContext is ShareGuideViewModel viewModel
                && viewModel.Visibility
                && viewModel.ShareGuideType == UIShareGuideType.FrontCamera)
            {
                var logTransInfo = new LogTransInfo();
                if (viewModel.IsRoomsAllowSharing)
                {
                    // Queued at Loaded priority so the preview starts only after pending load work
                    // on the dispatcher; the Content type check runs at that later time.
                    Dispatcher.InvokeAsync(() =>
                    {
                        if (Content is ShareGuidePanel guide)
                        {
                            guide.ShowCameraPreview(logTransInfo);
                        }
                    }, DispatcherPriority.Loaded);
                }
                LogInfo($"[ShareCamera] Hashcode:{viewModel.GetHashCode()}, start camera preview manaully.", logTransInfo);
            }
        }

        private void Hide_Storyboard_Completed(object sender, EventArgs e)
        {   
            // The Visibility check skips the reset if the guide was made visible again before the
            // hide animation finished.
            if (DataContext is ShareGuideViewModel viewModel && !viewModel.Visibility)
            {
                // The type is cleared before the hide-completed notification, so anything reacting
                // to it sees the guide as Empty.
                viewModel.ShareGuideType = UIShareGuideType.Empty;
                viewModel.RaiseOnHideAnimationCompleted();
                Log.Instance.Warn($"[shareguide] Hashcode:{viewModel.GetHashCode()}, set ShareGuideType to empty after hidden.");
            }
        }
    }
}
