/*
 * SIP participant view model that reuses the base participant behaviour but reports Bad for every
 * network quality status passed to ConvertNqi.
 */
using RoomsHost.ViewModels.Meeting;
using RoomsHost.Common.Enums;
using DranoNex;

using RoomsHost.Utils.Logger;

namespace RoomsHost.ViewModels.Sip
{
    internal class SipParticipantViewModel : ParticipantViewModel
    {
        public SipParticipantViewModel(IParticipantViewModel viewModel) : base(viewModel)
        {
        }

        public override NqiStatus ConvertNqi(ENqiStatus status)
        {
            return NqiStatus.Bad;
        }
    }
}
