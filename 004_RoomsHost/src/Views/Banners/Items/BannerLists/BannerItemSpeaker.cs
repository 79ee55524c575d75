/*
 * Defines the speaker banner, the output-side counterpart of the microphone banner, with success
 * level and a speaker icon. Its nested match attribute, applied to the class by its full name,
 * holds a static map that pairs two audio output events with localized text and colored, formatted
 * parameters. EventMap returns that single map for every instance.
 */
using System.Windows.Media;
using DranoNex;
using RoomsHost.Common.Enums;
using RoomsHost.I18N;
using RoomsHost.Utils;
using RoomsHost.Views.Banners.Templates;

namespace RoomsHost.Views.Banners.Items.BannerLists
{
    [BannerItemSpeakerAttribute]
    public class BannerItemSpeaker : BannerItemAbstractIconColorText<BannerItemSpeaker, BannerItemTemplateIconColorText>
    {
        public override ImageSource SvgImageSource => FindBannerResource<ImageSource>(nameof(BannerIconResource.BannerIconSpeaker));
        public override BannerLevelEnum Level => BannerLevelEnum.Success;

        public class BannerItemSpeakerAttribute : BannerItemMatchAttribute
        {
            /// <summary>
            /// Runs once per attribute type before the first instance exists, so the two entries
            /// are added once.
            /// </summary>
            static BannerItemSpeakerAttribute()
            {
                roomsEventMap = new RoomsUiEventMap();
                // The Speaker banner keys on audio output events, the reverse of the Mic banner,
                // which keys on input events.
                roomsEventMap.AddKey(BeldavoEventName.BeldavoEventLocalDeviceAudioOutputNotifyIsChanged.ToString())
                   .SetBannerContent(I18NKeys.BannerSwitchingToSpeaker)
                   .SetEventParameter(kParam1, SolidColorBrushResourceKey.BannerTextTextColor, IFormatProvider.BannerDeviceNameTruncation);
                // As in the microphone switch entry, two parameters are registered, kParam2 first,
                // with identical color and formatter.
                roomsEventMap.AddKey(BeldavoEventName.BeldavoEventLocalDeviceAudioOutputChanged.ToString())
                    .SetBannerContent(I18NKeys.BannerSwitchSpeaker)
                    .SetEventParameter(kParam2, SolidColorBrushResourceKey.BannerTextTextColor, IFormatProvider.BannerDeviceNameTruncation)
                    .SetEventParameter(kParam1, SolidColorBrushResourceKey.BannerTextTextColor, IFormatProvider.BannerDeviceNameTruncation);
            }
            private static readonly RoomsUiEventMap roomsEventMap;
            public override RoomsUiEventMap EventMap => roomsEventMap;
        }
    }
}
