/*
 * Thumbnail view port fed through the frame-sink base rather than a render engine; its
 * participants are ThumbnailParticipantViewModel, so presenter thumbnails report PresenterView.
 */
using DranoNex;
using RoomsHost.Utils.Render;
using RoomsHost.Utils.Render.RenderElements;
using RoomsHost.ViewModels.Meeting;

namespace RoomsHost.ViewModels.ViewPortViewModel
{
    public class ThumbnailViewPortViewModel : ViewPortViewModelFrameSink
    {
        public ThumbnailViewPortViewModel(IViewPortViewModel viewModel, ViewType viewType) : base(viewModel, viewType)
        {

        }

        protected override ParticipantViewModel CreateParticipantViewModel(IParticipantViewModel participantViewModelSource)
        {
            return new ThumbnailParticipantViewModel(participantViewModelSource);
        }
    }
}
