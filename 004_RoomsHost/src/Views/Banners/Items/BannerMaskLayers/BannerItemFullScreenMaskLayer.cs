/*
 * Declares a left-aligned, info-level banner item rendered with BannerItemTemplateMaskBannerLayer;
 * its namespace places it among the mask-layer provider's candidates. Its nested match attribute
 * maps one custom event, the SIP Google Meet joining event, to its localized banner text.
 */
using DranoNex;
using RoomsHost.I18N;
using RoomsHost.Views.Banners.Templates;
using System.Windows;

namespace RoomsHost.Views.Banners.Items.BannerMaskLayers
{
    // BannerItemFullScreenMaskLayer
    [BannerItemFullScreenMaskLayer.BannerItemFullScreenMaskLayerMatch]
    public class BannerItemFullScreenMaskLayer : BannerItemAbstractColorText<BannerItemFullScreenMaskLayer, BannerItemTemplateMaskBannerLayer>
    {
        public override TextAlignment TextAlignment => TextAlignment.Left;
        public override BannerLevelEnum Level => BannerLevelEnum.Info;

        public class BannerItemFullScreenMaskLayerMatchAttribute : BannerItemMatchAttribute
        {
            /// <summary>
            /// Built once in the static constructor and shared by every instance of the attribute.
            /// </summary>
            static readonly RoomsUiEventMap roomsEventMap;

            static BannerItemFullScreenMaskLayerMatchAttribute()
            {
                roomsEventMap = new RoomsUiEventMap();
                roomsEventMap.AddKey(CustomEventName.CUSTOM_EVENT_SIP_GOOGLE_MEET_JOINING.ToString()).SetBannerContent(I18NKeys.BannerFullScreenSipGoogleMeetJoining);
            }

            public override RoomsUiEventMap EventMap => roomsEventMap;
        }
    }
}
