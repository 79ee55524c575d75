/*
 * Adds nothing to SipBaseViewPortViewModel; it is a distinct type built from the same SIP entity
 * and view type.
 */
using RoomsHost.Common.Models;
using RoomsHost.Utils;
using RoomsHost.Utils.Logger;
using RoomsHost.Utils.Render;
using RoomsHost.Utils.Render.RenderElements;
using RoomsHost.Utils.Render.VideoViewPorts;

namespace RoomsHost.ViewModels.ViewPortViewModel
{
    public class SipActiveViewPortViewModel : SipBaseViewPortViewModel
    {
        public SipActiveViewPortViewModel(SipViewPortEntity sipViewPortEntity, ViewType viewType) : base(sipViewPortEntity, viewType)
        {
        }
    }
}
