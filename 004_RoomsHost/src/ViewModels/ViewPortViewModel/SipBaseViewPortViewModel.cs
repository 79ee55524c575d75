/*
 * Base for SIP view ports, built from a SipViewPortEntity whose ViewPortViewModelSource feeds the
 * render-engine base. It keeps the entity for callers, reports VideoStream, never mirrors, uses
 * the simple has-video manager and wraps participants as SipParticipantViewModel.
 */
using DranoNex;
using RoomsHost.Common.Models;
using RoomsHost.Utils.Logger;
using RoomsHost.Utils.Render;
using RoomsHost.Utils.Render.RenderElements;
using RoomsHost.Utils.ViewPortHasVideoManager;
using RoomsHost.ViewModels.Meeting;
using RoomsHost.ViewModels.Sip;

namespace RoomsHost.ViewModels.ViewPortViewModel
{
    public class SipBaseViewPortViewModel : ViewPortViewModelRenderEngine
    {
        public SipViewPortEntity SipViewPortEntity { get; }

        /// <summary>
        /// sipViewPortEntity must not be null, because its source is read in the base call before
        /// the property is set.
        /// </summary>
        public SipBaseViewPortViewModel(SipViewPortEntity sipViewPortEntity, ViewType viewType) : base(sipViewPortEntity.ViewPortViewModelSource, viewType)
        {
            SipViewPortEntity = sipViewPortEntity;
        }

        public override ViewPortType ViewPortType
        {
            get { return ViewPortType.VideoStream; }
        }

        protected override void SetFlipHorizontally()
        {
            RenderEngine?.FlipHorizontally(false);
        }

        protected override IViewPortHasVideoManager CreateViewPortHasVideoManager()
        {
            return new ViewPortHasVideoManager4RenderEngineSimple(this);
        }

        protected override ParticipantViewModel CreateParticipantViewModel(IParticipantViewModel participantViewModelSource)
        {
            return new SipParticipantViewModel(participantViewModelSource);
        }
    }
}
