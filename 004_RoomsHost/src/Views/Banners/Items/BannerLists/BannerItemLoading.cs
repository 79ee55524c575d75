/*
 * Defines the info-level loading banner. Unlike the other items here, it derives from
 * BannerItemAbstractColorText with the BannerItemTemplateLoading template and overrides no icon.
 * Its nested attribute builds a static event map once, linking join, pairing, sign-in, reboot,
 * restart, screen-share preparation, encryption and network-diagnosis events to fixed localized
 * texts with no parameters.
 */
using RoomsHost.Common.Enums;
using RoomsHost.Event;
using RoomsHost.I18N;
using DranoNex;
using System.Windows.Controls;
using RoomsHost.Utils;
using RoomsHost.Common.Utils;
using RoomsHost.Views.Banners.Templates;

namespace RoomsHost.Views.Banners.Items.BannerLists
{
    [BannerItemMatchLoading]
    public class BannerItemLoading : BannerItemAbstractColorText<BannerItemLoading, BannerItemTemplateLoading>
    {
        public override BannerLevelEnum Level => BannerLevelEnum.Info;

        public class BannerItemMatchLoadingAttribute : BannerItemMatchAttribute
        {
            /// <summary>
            /// The field is static and readonly, so all instances of the attribute share the single
            /// map that the static constructor fills.
            /// </summary>
            private static readonly RoomsUiEventMap roomsEventMap;
            public override RoomsUiEventMap EventMap => roomsEventMap;

            static BannerItemMatchLoadingAttribute()
            {
                roomsEventMap = new RoomsUiEventMap();
                roomsEventMap.AddKey(BeldavoEventName.JoinLoading.ToString()).SetBannerContent(I18NKeys.BannerConnecting);
                roomsEventMap.AddKey(BeldavoEventName.PairingWithController.ToString()).SetBannerContent(I18NKeys.BannerPairingWithController);
                roomsEventMap.AddKey(BeldavoEventName.RebootHostSystem.ToString()).SetBannerContent(I18NKeys.BannerRebootHostSystem);
                roomsEventMap.AddKey(BeldavoEventName.SignInLoading.ToString()).SetBannerContent(I18NKeys.BannerSignInInProcess);

                roomsEventMap.AddKey(BeldavoEventName.SystemRestart.ToString()).SetBannerContent(I18NKeys.BannerSystemRestart);
                roomsEventMap.AddKey(BeldavoEventName.ScheduledRestart.ToString()).SetBannerContent(I18NKeys.BannerSystemScheduledRestart);
                // The HDMI preparation and external-sharing loading events are registered
                // separately but show the same HDMIPreparingScreenShare text.
                roomsEventMap.AddKey(BeldavoEventName.HDMIPreparingScreenShare.ToString()).SetBannerContent(I18NKeys.HDMIPreparingScreenShare);
                roomsEventMap.AddKey(BeldavoEventName.StartExternalSharingLoading.ToString()).SetBannerContent(I18NKeys.HDMIPreparingScreenShare);
                roomsEventMap.AddKey(BeldavoEventName.E2eeBKOSDisconnect.ToString()).SetBannerContent(I18NKeys.BannerE2eeBKOSDisconnect);
                // This is a CustomEventName key rather than a BeldavoEventName one, and the member
                // name is used as it stands.
                roomsEventMap.AddKey(CustomEventName.Emuluation.ToString()).SetBannerContent(I18NKeys.BannerNetworkDiagnosInProgress);
            }
        }
    }
}
