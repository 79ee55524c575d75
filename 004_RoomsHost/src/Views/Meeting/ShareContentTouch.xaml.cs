/*
 * Runs the touch version of the shared-content view. Initialize sets up the participant info and
 * the loading mask. First load sizes the view to its BeldavoContentControl ancestor, initializes
 * the locator and local share toolbar, tags the view for UI automation, and reads presentation
 * mode from the view model controller. That one reading sets both IsShowToolbar and the shared
 * toolbar's presentation state, and the stored flag lets OnClean leave presentation mode only when
 * the flag is set.
 */
using RoomsHost.Common.Enums;
using RoomsHost.Common.Constants;
using RoomsHost.Common.Services;
using RoomsHost.Utils.Extension;
using RoomsHost.Utils.Logger;
using RoomsHost.Views.Bases;
using System.Windows;
using System.Windows.Media.Animation;
using System.Windows.Automation;
using RoomsHost.Utils;
using RoomsHost.ViewModels.Meeting;
using RoomsHost.Utils.Render.RenderElements;
using System.Windows.Controls;
using RoomsHost.Event;
using CommunityToolkit.Mvvm.Messaging;
using RoomsHost.Views.Toolbar;
using RoomsHost.UserControls;

namespace RoomsHost.Views.Meeting
{
    /// <summary>
    /// ShareContentTouch.xaml 的交互逻辑
    /// </summary>
    public partial class ShareContentTouch : RoomsViewLifecycle<ShareContentViewModel>
    {
        public ShareContentTouch()
        {
            InitializeComponent();
        }

        #region override lifecycle method

        protected override void OnViewFirstLoaded(LogTransInfo logTransInfo)
        {
            base.OnViewFirstLoaded(logTransInfo);

            // Matches the size of the nearest BeldavoContentControl ancestor, as in the desktop
            // view.
            this.SyncWithParentSize<BeldavoContentControl>();
            this.ShareContentLocator?.Initialize(logTransInfo);

            // Gives UI automation a fixed id for this view.
            AutomationProperties.SetAutomationId(this, AutomationKey.SC_View);

            localShareToolbar?.Initialize(logTransInfo);

            if (ViewModel != null && ViewModel.ViewModelController != null)
            {
                // One read of the controller feeds both toolbar visibility and the flag that
                // OnClean checks later.
                var presentation = ViewModel.ViewModelController.isPresentationMode();
                this.IsShowToolbar = presentation;
                this.isPresentationMode = presentation;
                LogInfo($"isPresentationMode:{presentation}");

                if (presentation && RoomsToolbar.Instance != null)
                {
                    RoomsToolbar.Instance.EnterPresentationMode();
                }
            }
            else
            {
                // With no view model or controller, isPresentationMode stays false, so OnClean
                // will not call LeavePresentationMode.
                LogWarn($"ViewModel = null || ViewModel.ViewModelSource = null");
            }
        }

        protected override void OnInitialize(LogTransInfo logTransInfo)
        {
            base.OnInitialize(logTransInfo);
            this.shareContentParticipantViewInfo.Initialize(logTransInfo);
            this.ShareContentLoadingMask.Initialize(logTransInfo);
        }

        protected override void OnClean(LogTransInfo logTransInfo)
        {

            // Leaves presentation mode only when the flag recorded in OnViewFirstLoaded is set.
            if (isPresentationMode && RoomsToolbar.Instance != null)
            {
                RoomsToolbar.Instance.LeavePresentationMode();
            }

            // Null-conditional, as in OnViewFirstLoaded; the participant info and loading mask are
            // cleaned without a check, matching their unchecked use in OnInitialize.
            this.localShareToolbar?.Clean(logTransInfo);
            this.shareContentParticipantViewInfo.Clean(logTransInfo);
            this.ShareContentLoadingMask.Clean(logTransInfo);

            base.OnClean(logTransInfo);
        }

        #endregion override lifecycle method

        #region private field

        /// <summary>
        /// Holds the mode read in OnViewFirstLoaded.
        /// </summary>
        private bool isPresentationMode;
        /// <summary>
        /// Starts false and is set from presentation mode on first load.
        /// </summary>
        private bool isShowToolbar = false;
        public bool IsShowToolbar
        {
            get => isShowToolbar;
            // Set through OnPropertyChanged with the backing field passed by ref, not by a plain
            // assignment.
            set => OnPropertyChanged(ref this.isShowToolbar, value);
        }

        #endregion private field
    }
}
