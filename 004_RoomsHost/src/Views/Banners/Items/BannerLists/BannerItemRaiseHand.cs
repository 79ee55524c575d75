/*
 * Defines the raise-hand banner, an info-level banner whose nested match attribute maps a single
 * raise-hand message event to localized text with one formatted, uncolored parameter. It does this
 * through a static map built once and shared by all attribute instances.
 */
using System.Windows.Media;
using DranoNex;
using RoomsHost.Common.Services;
using RoomsHost.I18N;

namespace RoomsHost.Views.Banners.Items.BannerLists
{
    [BannerItemMatchRaiseHand]
    public class BannerItemRaiseHand : BannerItemAbstractIconColorText<BannerItemRaiseHand, Templates.BannerItemTemplateIconColorText>
    {
        /// <summary>
        /// Expression-bodied, so the feature flag is read on every get and the icon follows its
        /// current value; the V2 resource is used only when the flag is true.
        /// </summary>
        public override ImageSource SvgImageSource => CommonServiceCenter.FeatureCompatibleService.IsSupportNextGenEmoji.Value
                                                        ? FindBannerResource<ImageSource>(nameof(BannerIconResource.BannerIconRaiseHandV2))
                                                        : FindBannerResource<ImageSource>(nameof(BannerIconResource.BannerIconRaiseHand));

        public override BannerLevelEnum Level => BannerLevelEnum.Info;

        public class BannerItemMatchRaiseHandAttribute : BannerItemMatchAttribute
        {
            static BannerItemMatchRaiseHandAttribute()
            {
                roomsEventMap = new RoomsUiEventMap();
                roomsEventMap.AddKey(BeldavoEventName.BeldavoReceiveRaiseHandMsg.ToString())
                    .SetBannerContent(I18NKeys.BannerRaiseHand)
                    .SetEventParameter(kParam1, IFormatProvider.BannerUserNameDisplayNameTruncation);
            }
            private static readonly RoomsUiEventMap roomsEventMap;
            public override RoomsUiEventMap EventMap => roomsEventMap;
        }
    }
}
