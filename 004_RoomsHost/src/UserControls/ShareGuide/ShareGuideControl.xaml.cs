/*
 * Hosts the share guide panel inside guidePanelRoot and forwards lifecycle and animation calls to
 * it. Each DataContext change on this control is copied to guidePanelRoot. OnInitialize
 * initializes the hosted ShareGuidePanel before the root and rebinds the DataContext, and OnClean
 * tears them down in the same content-then-root order before clearing references. Only the
 * before-hide animation step is passed on to the content; the other animation hooks log or do
 * nothing.
 */
using RoomsHost.Common.Enums;
using RoomsHost.Common.Interfaces;
using RoomsHost.Utils.Logger;
using RoomsHost.ViewModels.Meeting;
using RoomsHost.Views.Bases;
using System.Net.Http;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using Timer = System.Timers.Timer;

namespace RoomsHost.UserControls.ShareGuide {
    /// <summary>
    /// ShareGuideControl.xaml 的交互逻辑
    /// </summary>
    public partial class ShareGuideControl : RoomsUserControl, IAnimationAction {
        public ShareGuideControl() {
            InitializeComponent();

            // Forwards the new DataContext so the panel root binds to the same view model as this
            // control.
            this.DataContextChanged += (sender, args) => {
                this.guidePanelRoot.DataContext = this.DataContext;
                return;
            };
        }
      
        #region override
        protected override void OnClean(LogTransInfo logTransInfo) {
            if(this.guidePanelRoot.Content is ShareGuidePanel guidePanel) {
                LogInfo($"clean guidePanel content:{guidePanel.GetHashCode()}");
                guidePanel.Clean(logTransInfo);
                guidePanel = null;
                this.guidePanelRoot.Content = null;
            }
            // The root is cleaned after its content, then this control's own DataContext and the
            // root field are cleared before the base clean runs.
            this.guidePanelRoot.DataContext = null;
            this.guidePanelRoot.Clean(logTransInfo);
            this.DataContext = null;
            this.guidePanelRoot = null;
            base.OnClean(logTransInfo);
        }

        protected override void OnInitialize(LogTransInfo logTransInfo) {
            base.OnInitialize(logTransInfo);
            if (this.guidePanelRoot.Content is ShareGuidePanel guidePanel) {
                guidePanel.Initialize(logTransInfo);
                LogInfo($"Initialize guidepanel content:{guidePanel.GetHashCode()}");
            }
            this.guidePanelRoot.Initialize(logTransInfo);
            // Reapplies this control's DataContext to the root after the root has been
            // initialized.
            this.guidePanelRoot.DataContext = this.DataContext;

        }

        #endregion override

        public void BeforeHideAnimationAction(LogTransInfo logTransInfo) {
            var actionLogTransInfo = new LogTransInfo(logTransInfo);
            // A new LogTransInfo built from the caller's is passed on; nothing happens if the
            // content does not implement IAnimationAction.
            if (this.guidePanelRoot.Content is IAnimationAction animationAction) {
                animationAction.BeforeHideAnimationAction(actionLogTransInfo);
            }
        }

        public void AfterHideAnimationAction(LogTransInfo logTransInfo) {
            LogInfo("", logTransInfo);
        }

        public void BeforeShowAnimationAction(LogTransInfo logTransInfo) {
        }

        public void AfterShowAAnimationAction(LogTransInfo logTransInfo) {
        }
    }
}
