/*
 * Defines an info-level banner with no icon and centered text. Its nested attribute holds an event
 * map that is created but given no keys here.
 */
using DranoNex;
using RoomsHost.Common.Enums;
using RoomsHost.Event;
using RoomsHost.I18N;
using RoomsHost.Utils;
using System.Text.Json;
using System.Windows;
using System.Windows.Media;
using RoomsHost.Common.Services;
using RoomsHost.Tracking;
using RoomsHost.Views.Banners.Templates;
using CommunityToolkit.Mvvm.Messaging;

namespace RoomsHost.Views.Banners.Items.BannerLists
{
    [BannerItemMatchColorText]
    public class BannerItemColorText : BannerItemAbstractIconColorText<BannerItemColorText, BannerItemTemplateIconColorText>
    {
        /// <summary>
        /// Returning null leaves this banner without an icon, while the other items in this folder
        /// look one up by resource key.
        /// </summary>
        public override ImageSource SvgImageSource => null;

        public override TextAlignment TextAlignment => TextAlignment.Center;

        public override BannerLevelEnum Level => BannerLevelEnum.Info;

        public class BannerItemMatchColorTextAttribute : BannerItemMatchAttribute
        {
            private static readonly RoomsUiEventMap roomsEventMap;
            public override RoomsUiEventMap EventMap => roomsEventMap;

            static BannerItemMatchColorTextAttribute()
            {
                // The map is left empty, so this attribute registers no event keys of its own.
                roomsEventMap = new RoomsUiEventMap();
            }
        }
    }
}
