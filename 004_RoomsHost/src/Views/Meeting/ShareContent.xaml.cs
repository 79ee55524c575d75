/*
 * Hosts shared content in the desktop layout. Initialize builds an ActiveViewPortManager over
 * MainContent and the view model, first load sizes the view to its BeldavoContentControl ancestor,
 * and clean releases the manager before the base.
 */
using System.Windows;
using System.Windows.Controls;
using RoomsHost.Common.Enums;
using RoomsHost.Common.Services;
using RoomsHost.UserControls;
using RoomsHost.Utils;
using RoomsHost.Utils.Extension;
using RoomsHost.Utils.Logger;
using RoomsHost.Utils.Render;
using RoomsHost.Views.Bases;
using RoomsHost.Views.Toolbar;
using System.Windows.Automation;
using RoomsHost.ViewModels.Meeting;

namespace RoomsHost.Views.Meeting
{
    /// <summary>
    /// ShareContent.xaml 的交互逻辑
    /// </summary>
    public partial class ShareContent : RoomsViewLifecycle<ShareContentViewModel>
    {
        /// <summary>
        /// Null until OnInitialize; OnClean uses it without a null check, so clean must follow
        /// initialize.
        /// </summary>
        private ActiveViewPortManager _activeViewPortManager = null;

        public ShareContent()
        {
            InitializeComponent();
        }


        #region override lifecycle method

        protected override void OnViewFirstLoaded(LogTransInfo logTransInfo)
        {
            base.OnViewFirstLoaded(logTransInfo);

            // Sizing is tied to the nearest BeldavoContentControl ancestor, which exists only once
            // the view is in the tree.
            this.SyncWithParentSize<BeldavoContentControl>();
        }

        protected override void OnInitialize(LogTransInfo logTransInfo)
        {
            base.OnInitialize(logTransInfo);

            // Created after base.OnInitialize has run. Init prepares the manager for use, and
            // Clean in OnClean releases it.
            _activeViewPortManager = new ActiveViewPortManager(this.MainContent, ViewModel);
            _activeViewPortManager.Init();
        }

        protected override void OnClean(LogTransInfo logTransInfo)
        {
            _activeViewPortManager.Clean();
            base.OnClean(logTransInfo);
        }
        #endregion
    }
}
