/*
 * Represents the remote dominant-speaker thumbnail in a SIP call. It reuses the base SIP thumbnail
 * behaviour, and on init it sets itself to large size in the top-right corner.
 */
using DranoNex;

using RoomsHost.Service;
using RoomsHost.Common.Enums;
using RoomsHost.ViewModels.Meeting;
using RoomsHost.Utils.Render.RenderElements;
using System.Windows;

using RoomsHost.Utils.Logger;

namespace RoomsHost.ViewModels.Sip
{
    public class RemoteSipThumbnailViewModel : BaseSipThumbnailViewModel
    {
        public RemoteSipThumbnailViewModel(IThumbnailViewModel thumbnailViewModelSource) : base(thumbnailViewModelSource)
        {
        }

        public override ESipVideoViewType SipVideoViewType => ESipVideoViewType.RemoteDominantSpeaker;

        protected override void OnInit(LogTransInfo logTransInfo)
        {
            base.OnInit(logTransInfo);
            UpdateSize(logTransInfo, EIconSize.Large);
            UpdatePosition(logTransInfo, EIconPosition.TopRight);
        }

        /// <summary>
        /// The displayId argument is never read, so this returns true for every display, including
        /// a null or empty id.
        /// </summary>
        protected override bool GetSupportThumbnailVisibleByDisplay(LogTransInfo logTransInfo, string displayId)
        {
            return true;
        }

        public override ViewType ViewName => ViewType.SipRemthumb;
    }
}
