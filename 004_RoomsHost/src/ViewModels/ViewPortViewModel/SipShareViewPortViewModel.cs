/*
 * Share view port for SIP calls, built from a SipViewPortEntity whose ViewPortViewModelSource goes
 * to BaseShareViewPortViewModel. Like ShareViewPortViewModel, it reports VideoStream, never
 * mirrors and uses the simple has-video manager. It also wraps participants as
 * SipParticipantViewModel.
 */
using DranoNex;
using RoomsHost.Common.Models;
using RoomsHost.Utils.Render;
using RoomsHost.Utils.Render.RenderElements;
using RoomsHost.Utils.ViewPortHasVideoManager;
using RoomsHost.ViewModels.Meeting;
using RoomsHost.ViewModels.Sip;

namespace RoomsHost.ViewModels.ViewPortViewModel
{
    public class SipShareViewPortViewModel : BaseShareViewPortViewModel
    {
        public SipViewPortEntity SipViewPortEntity { get; }

        /// <summary>
        /// The entity is dereferenced in the base call, so a null entity throws before this body
        /// runs.
        /// </summary>
        public SipShareViewPortViewModel(SipViewPortEntity sipViewPortEntity, ViewType viewType) : base(sipViewPortEntity.ViewPortViewModelSource, viewType)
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

        /// <summary>
        /// Same participant type as SipBaseViewPortViewModel, so SIP participants look the same in
        /// share and video view ports.
        /// </summary>
        protected override ParticipantViewModel CreateParticipantViewModel(IParticipantViewModel participantViewModelSource)
        {
            return new SipParticipantViewModel(participantViewModelSource);
        }
    }
}
