/*
 * Defines the microphone banner: a success-level banner with a resource icon, plus a nested match
 * attribute applied to the class. The attribute's EventMap returns a static map that pairs two
 * audio input events with localized text and colored, formatted parameters. The map is built once
 * in the attribute's static constructor and every attribute instance shares it.
 */
using System.Windows.Media;
using DranoNex;
using RoomsHost.Common.Enums;
using RoomsHost.Common.Services;
using RoomsHost.I18N;
using RoomsHost.Utils;
using RoomsHost.Views.Banners.Templates;

namespace RoomsHost.Views.Banners.Items.BannerLists
{
    [BannerItemMatchMic]
    public class BannerItemMic : BannerItemAbstractIconColorText<BannerItemMic, BannerItemTemplateIconColorText>
    {
        public override ImageSource SvgImageSource => FindBannerResource<ImageSource>(nameof(BannerIconResource.BannerIconMic));
        public override BannerLevelEnum Level => BannerLevelEnum.Success;

        public class BannerItemMatchMicAttribute : BannerItemMatchAttribute
        {
            static BannerItemMatchMicAttribute()
            {
                // The runtime runs this constructor once, before the first attribute instance
                // exists, so each entry is added a single time.
                roomsEventMap = new RoomsUiEventMap();
                // The Mic banner keys on audio input events and the Speaker banner keys on audio
                // output events; keep the two files in step if either mapping changes.
                roomsEventMap.AddKey(BeldavoEventName.BeldavoEventLocalDeviceAudioInputNotifyIsChanged.ToString())
                    .SetBannerContent(I18NKeys.BannerSwitchingToMic)
                    .SetEventParameter(kParam1, SolidColorBrushResourceKey.BannerTextTextColor, IFormatProvider.BannerDeviceNameTruncation);
                // The switch entry takes two parameters, registered kParam2 first, both colored
                // and formatted alike.
                roomsEventMap.AddKey(BeldavoEventName.BeldavoEventLocalDeviceAudioInputChanged.ToString())
                    .SetBannerContent(I18NKeys.BannerSwitchMic)
                    .SetEventParameter(kParam2, SolidColorBrushResourceKey.BannerTextTextColor, IFormatProvider.BannerDeviceNameTruncation)
                    .SetEventParameter(kParam1, SolidColorBrushResourceKey.BannerTextTextColor, IFormatProvider.BannerDeviceNameTruncation);
            }
            private static readonly RoomsUiEventMap roomsEventMap;
            public override RoomsUiEventMap EventMap => roomsEventMap;
        }
    }
}
