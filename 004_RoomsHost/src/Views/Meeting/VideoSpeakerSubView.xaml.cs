/*
 * Code-behind for a speaker view that only drives its Locator: the view type is set in the
 * constructor, the bounds handler in OnInitialize, initialization on first load, and cleanup
 * before the base clean.
 */
using RoomsHost.Utils.Logger;
using RoomsHost.UserControls;
using RoomsHost.ViewModels.Meeting;
using RoomsHost.Views.Bases;
using System.Windows.Controls;
using static RoomsHost.Tracking.DataTracking;
using DranoNex;
using RoomsHost.Utils;

namespace RoomsHost.Views.Meeting
{
    public partial class VideoSpeakerSubView
    {
        public VideoSpeakerSubView(RoomsHost.Utils.Render.RenderElements.ViewType viewType)
        {
            this.InitializeComponent();
            this.Locator.UpdateViewType(viewType);
        }

        protected override void OnInitialize(LogTransInfo logTransInfo)
        {
            base.OnInitialize(logTransInfo);
            this.Locator?.SetBoundsHandler(this.ViewModel);
        }

        protected override void OnViewFirstLoaded(LogTransInfo logTransInfo)
        {
            base.OnViewFirstLoaded(logTransInfo);
            Locator?.Initialize(logTransInfo);
        }

        protected override void OnClean(LogTransInfo logTransInfo)
        {
            Locator?.Clean(logTransInfo);
            base.OnClean(logTransInfo);
        }
    }
}
