/*
 * Defines the success-level end-to-end encryption banner with the BannerIconE2ee icon. Its nested
 * attribute builds a static event map once, mapping four encryption events to fixed localized
 * texts that take no parameters.
 */
using DranoNex;
using RoomsHost.Common.Enums;
using RoomsHost.Common.Services;
using RoomsHost.Event;
using RoomsHost.I18N;
using RoomsHost.Utils;
using System.Windows.Controls;
using System.Windows.Media;
using RoomsHost.Views.Banners.Templates;

namespace RoomsHost.Views.Banners.Items.BannerLists
{
    [BannerItemMatchE2ee]
    public class BannerItemE2ee : BannerItemAbstractIconColorText<BannerItemE2ee, BannerItemTemplateIconColorText>
    {
        public override ImageSource SvgImageSource => this.FindBannerResource<ImageSource>("BannerIconE2ee");
        public override BannerLevelEnum Level => BannerLevelEnum.Success;

        public class BannerItemMatchE2eeAttribute : BannerItemMatchAttribute
        {
            private static readonly RoomsUiEventMap roomsEventMap;
            public override RoomsUiEventMap EventMap => roomsEventMap;

            static BannerItemMatchE2eeAttribute()
            {
                roomsEventMap = new RoomsUiEventMap();
                // The start-success and stop-success events get the enable and disable texts.
                roomsEventMap.AddKey(BeldavoEventName.StartE2eeSuccess.ToString())
                    .SetBannerContent(I18NKeys.BannerEnableE2ee);
                roomsEventMap.AddKey(BeldavoEventName.StopE2eeSuccess.ToString())
                    .SetBannerContent(I18NKeys.BannerDisableE2ee);
                // The plain StartE2ee and StopE2ee events get the TurningOn and TurningOff texts.
                // These are separate from the success texts above, so one banner type covers both
                // kinds of event.
                roomsEventMap.AddKey(BeldavoEventName.StartE2ee.ToString())
                    .SetBannerContent(I18NKeys.BannerTurningOnE2ee);
                roomsEventMap.AddKey(BeldavoEventName.StopE2ee.ToString())
                    .SetBannerContent(I18NKeys.BannerTurningOffE2ee);
            }
        }
    }
}
