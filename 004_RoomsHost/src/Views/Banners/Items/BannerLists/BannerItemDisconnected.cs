/*
 * Defines the error-level presenter-disconnected banner, which uses the BannerIconDisconnect
 * resource. Its nested attribute builds a one-entry event map once, in its static constructor.
 */
using DranoNex;
using RoomsHost.Common.Enums;
using RoomsHost.Event;
using RoomsHost.I18N;
using RoomsHost.Utils;
using System.Text.Json;
using System.Windows.Media;
using RoomsHost.Tracking;
using RoomsHost.Views.Banners.Templates;

namespace RoomsHost.Views.Banners.Items.BannerLists
{
    [BannerItemDisconnected]
    public class BannerItemDisconnected : BannerItemAbstractIconColorText<BannerItemDisconnected, BannerItemTemplateIconColorText>
    {
        /// <summary>
        /// The property is expression-bodied, so the resource lookup runs again on every read.
        /// </summary>
        public override ImageSource SvgImageSource => this.FindBannerResource<ImageSource>("BannerIconDisconnect");

        public override BannerLevelEnum Level => BannerLevelEnum.Error;

        public class BannerItemDisconnectedAttribute : BannerItemMatchAttribute
        {
            private static readonly RoomsUiEventMap roomsEventMap;
            public override RoomsUiEventMap EventMap => roomsEventMap;

            static BannerItemDisconnectedAttribute()
            {
                roomsEventMap = new RoomsUiEventMap();
                // This is the only key: the PresenterDisconnected event name, mapped to plain text
                // with no event parameters.
                roomsEventMap.AddKey(BeldavoEventName.PresenterDisconnected.ToString())
                    .SetBannerContent(I18NKeys.BannerPersenterIsDisconnected);
            }
        }
    }
}
