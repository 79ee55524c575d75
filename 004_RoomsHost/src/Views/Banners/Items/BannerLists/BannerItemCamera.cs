/*
 * Defines the camera-switch banner. It is a success-level banner whose icon is the
 * BannerIconCamera resource. Its nested attribute builds a static event map once, in the static
 * constructor. The map links the camera failover and camera-switched events to their localized
 * texts and registers the event parameters to insert. Each parameter is drawn in the accent brush
 * and passed through BannerDeviceNameTruncation.
 */
using System;
using System.Windows.Media;
using DranoNex;
using RoomsHost.Common.Enums;
using RoomsHost.Common.Services;
using RoomsHost.I18N;
using RoomsHost.Tracking;
using RoomsHost.Utils;
using RoomsHost.Views.Banners.Templates;

namespace RoomsHost.Views.Banners.Items.BannerLists
{
    // Device switch
    [BannerItemMatchCamera]
    public class BannerItemCamera : BannerItemAbstractIconColorText<BannerItemCamera, BannerItemTemplateIconColorText>
    {
        public override ImageSource SvgImageSource => this.FindBannerResource<ImageSource>("BannerIconCamera");

        public override BannerLevelEnum Level => BannerLevelEnum.Success;

        public class BannerItemMatchCameraAttribute : BannerItemMatchAttribute
        {
            private static readonly RoomsUiEventMap roomsEventMap;
            public override RoomsUiEventMap EventMap => roomsEventMap;

            static BannerItemMatchCameraAttribute()
            {
                roomsEventMap = new RoomsUiEventMap();
                roomsEventMap.AddKey(BeldavoEventName.CameraFailover.ToString())
                    .SetBannerContent(I18NKeys.BannerSwitchingToCamera)
                    .SetEventParameter(kParam1, SolidColorBrushResourceKey.AccentSolidColorBrush, IFormatProvider.BannerDeviceNameTruncation);
                // The switched-done text takes two parameters, kParam2 and then kParam1, while
                // failover takes only kParam1. Both use the same brush and formatter.
                roomsEventMap.AddKey(BeldavoEventName.CameraSwitchedDone.ToString())
                    .SetBannerContent(I18NKeys.BannerSwitchCamera)
                    .SetEventParameter(kParam2, SolidColorBrushResourceKey.AccentSolidColorBrush, IFormatProvider.BannerDeviceNameTruncation)
                    .SetEventParameter(kParam1, SolidColorBrushResourceKey.AccentSolidColorBrush, IFormatProvider.BannerDeviceNameTruncation);
            }
        }
    }
}
