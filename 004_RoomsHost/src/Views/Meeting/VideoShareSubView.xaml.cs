/*
 * Code-behind for a shared-content view whose render view type is fixed at construction.
 * OnInitialize links the Locator's bounds to the view model, subscribes to sharing frame-size
 * changes and initializes the child views. The Locator itself is initialized on first load.
 * OnClean undoes these steps before calling the base clean, and frame sizes flow straight to the
 * annotation view.
 */
using DranoNex;
using RoomsHost.I18N;
using static RoomsHost.Tracking.DataTracking;
using RoomsHost.UserControls.Annotations;
using RoomsHost.ViewModels;
using RoomsHost.ViewModels.Meeting;
using RoomsHost.Views.Bases;
using System.Windows.Automation;
using System.Windows.Controls;
using RoomsHost.Utils;
using RoomsHost.Utils.Logger;
using RoomsHost.Utils.Render;

namespace RoomsHost.Views.Meeting
{
    public partial class VideoShareSubView
    {
        public VideoShareSubView(RoomsHost.Utils.Render.RenderElements.ViewType viewType)
        {
            InitializeComponent();
            this.Locator.UpdateViewType(viewType);
            AutomationProperties.SetAutomationId(this, "SC_View");
        }

        protected override void OnInitialize(LogTransInfo logTransInfo)
        {
            base.OnInitialize(logTransInfo);
            this.Locator?.SetBoundsHandler(this.ViewModel);
            // Paired with RemoveSharingFrameSizeChanged in OnClean; both use the same method
            // group, so the removal matches this delegate.
            this.ViewModel.AddSharingFrameSizeChanged(this.ViewModel_FrameSizeChanged);
            this.ShareContentParticipantViewInfo.Initialize(logTransInfo);
            this.SharingAnnotationsView.Initialize(logTransInfo);
            this.ShareContentLoadingMask.Initialize(logTransInfo);
        }

        protected override void OnViewFirstLoaded(LogTransInfo logTransInfo)
        {
            base.OnViewFirstLoaded(logTransInfo);
            // Runs after OnInitialize has set the bounds handler.
            Locator?.Initialize(logTransInfo);
        }

        protected override void OnClean(LogTransInfo logTransInfo)
        {
            this.Locator?.Clean(logTransInfo);
            this.SharingAnnotationsView.Clean(logTransInfo);
            this.ViewModel.RemoveSharingFrameSizeChanged(this.ViewModel_FrameSizeChanged);
            this.ShareContentParticipantViewInfo.Clean(logTransInfo);
            this.ShareContentLoadingMask.Clean(logTransInfo);
            // Base clean runs last, after the child views are released.
            base.OnClean(logTransInfo);
        }

        private void ViewModel_FrameSizeChanged(uint width, uint height)
        {
            SharingAnnotationsView.UpdateStreamSize(width, height);
        }
    }
}
