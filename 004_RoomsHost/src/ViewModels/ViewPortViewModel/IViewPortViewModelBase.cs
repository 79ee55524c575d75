using RoomsHost.Common.Enums;
using RoomsHost.Common.Interfaces;
using RoomsHost.Utils.Logger;
using RoomsHost.Utils.Render;
using RoomsHost.Utils.Render.VideoViewPorts;
using RoomsHost.Utils.ViewPortHasVideoManager;
using RoomsHost.ViewModels.Meeting;
using RoomsHost.ViewModels.WebinarAttendee;
using DranoNex.ViewModels;
using System;

namespace RoomsHost.ViewModels.ViewPortViewModel
{
    /// <summary>
    /// A view-model for a single video tile. Index is its position in the layout and can be
    /// changed.
    /// </summary>
    public interface IViewPortViewModelBase : IViewModelInteroper, IViewModelBase, IRoomsBase
    {
        public IViewPortHasVideoManager ViewPortHasVideoManager { get; }

        int Index { get; set; }

        string DebugText { get; }

        /// <summary>
        /// Can be set to a different control when tiles are reused for other participants.
        /// </summary>
        BaseRenderControl WebViewRenderControl { get; set; }

        ParticipantViewModel ViewPortParticipant { get; }
    }
}
