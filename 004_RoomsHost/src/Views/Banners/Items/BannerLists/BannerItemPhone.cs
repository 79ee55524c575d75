/*
 * Defines the phone banner, a success-level banner with the phone icon. Its nested match
 * attribute, applied to the class, holds one static event map entry: an incoming call event shown
 * with localized text and one colored, formatted parameter. The map is built once in the static
 * constructor and EventMap returns it for every attribute instance.
 */
using DranoNex;
using System.Windows.Media;
using RoomsHost.Common.Enums;
using RoomsHost.I18N;
using RoomsHost.Utils;
using RoomsHost.Views.Banners.Templates;

namespace RoomsHost.Views.Banners.Items.BannerLists
{
    [BannerItemMatchPhone]
    public class BannerItemPhone : BannerItemAbstractIconColorText<BannerItemPhone, BannerItemTemplateIconColorText>
    {
        public override ImageSource SvgImageSource => FindBannerResource<ImageSource>(nameof(BannerIconResource.BannerIconPhone));
        public override BannerLevelEnum Level => BannerLevelEnum.Success;

        public class BannerItemMatchPhoneAttribute : BannerItemMatchAttribute
        {
            static BannerItemMatchPhoneAttribute()
            {
                roomsEventMap = new RoomsUiEventMap();
                roomsEventMap.AddKey(BeldavoEventName.BeldavoE164IncomingCallNotificationTitle.ToString())
                    .SetBannerContent(I18NKeys.BannerIncomingPhoneCall)
                    .SetEventParameter(kParam1, SolidColorBrushResourceKey.BannerTextTextColor, IFormatProvider.BannerUserNameDisplayNameTruncation);
            }
            private static readonly RoomsUiEventMap roomsEventMap;
            public override RoomsUiEventMap EventMap => roomsEventMap;
        }
    }
}
