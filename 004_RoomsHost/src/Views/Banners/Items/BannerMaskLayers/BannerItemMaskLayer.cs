/*
 * Declares a centered, info-level banner item rendered with BannerItemTemplateMaskLayer and picked
 * up by the mask-layer provider. Its match attribute maps three events to localized texts: the
 * enter-password notice, waiting for the host to let you in, and waiting for the host to start.
 */
using DranoNex;
using RoomsHost.I18N;
using RoomsHost.Views.Banners.Templates;
using System.Windows;

namespace RoomsHost.Views.Banners.Items.BannerMaskLayers
{
    // BannerItemMaskLayer
    [BannerItemMaskLayer.BannerItemMaskLayerMatch]
    public class BannerItemMaskLayer : BannerItemAbstractColorText<BannerItemMaskLayer, BannerItemTemplateMaskLayer>
    {
        public override TextAlignment TextAlignment => TextAlignment.Center;
        public override BannerLevelEnum Level => BannerLevelEnum.Info;

        public class BannerItemMaskLayerMatchAttribute : BannerItemMatchAttribute
        {
            static readonly RoomsUiEventMap roomsEventMap;

            static BannerItemMaskLayerMatchAttribute()
            {
                // Keys are the enum member names produced by ToString; each AddKey is followed by
                // the localized content that the banner shows.
                roomsEventMap = new RoomsUiEventMap();
                roomsEventMap.AddKey(DranoNex.BeldavoEventName.RCVE_SP_ENTER_PASSWORD_NOTI.ToString()).SetBannerContent(I18NKeys.BannerEnterPwd);
                roomsEventMap.AddKey(DranoNex.BeldavoEventName.RCVE_SP_WAIT_HOST_UNLOCK_BAR_NOTI.ToString()).SetBannerContent(I18NKeys.BannerWaitForHostLetYouInto);
                roomsEventMap.AddKey(DranoNex.BeldavoEventName.RCVE_SP_WAIT_HOST_START.ToString()).SetBannerContent(I18NKeys.BannerWaitForHostStart);
            }

            public override RoomsUiEventMap EventMap => roomsEventMap;
        }
    }
}
