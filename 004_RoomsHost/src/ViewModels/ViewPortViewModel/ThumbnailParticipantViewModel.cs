/*
 * Participant model for thumbnails whose NQI status is always PresenterView while the participant
 * is the presenter; otherwise it returns the base's nqiStatus field.
 */
using DranoNex;
using RoomsHost.Common.Enums;
using RoomsHost.ViewModels.Meeting;

namespace RoomsHost.ViewModels.ViewPortViewModel
{
    internal class ThumbnailParticipantViewModel : ParticipantViewModel
    {
        private readonly NqiStatus _defaultValue = NqiStatus.PresenterView;
        public ThumbnailParticipantViewModel(IParticipantViewModel viewModel) : base(viewModel)
        {
        }

        public override NqiStatus NqiStatus
        {
            get
            {
                if (IsPresenter())
                    return _defaultValue;
                else
                    return nqiStatus;
            }
        }
    }
}
