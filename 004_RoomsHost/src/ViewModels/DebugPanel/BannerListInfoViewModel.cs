/*
 * Lists every banner event-to-content mapping for a debug panel and lets a tester fire a mock
 * toast for one of them. RefreshBannerListInfo runs on start and whenever either ordering flag
 * changes. It flattens the match attributes of every banner item type into allBannerItemTypes and
 * mirrors them as display strings in BannerList. Because both are built in the same order, a
 * selected index in the list picks the matching tuple. Setting BannerSelectIndex turns that
 * tuple's event text into a toast event and posts it to RoomsBannerService.
 */
using static RoomsHost.Service.ServiceCenter;
using RoomsHost.Utils.Logger;
using RoomsHost.Views.Banners;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using DranoNex;
using RoomsHost.Event;

namespace RoomsHost.ViewModels.DebugPanel
{
    public class BannerListInfoViewModel: ViewModelBase
    {
        private bool orderByEvent = false;
        /// <summary>
        /// Setting this flag only re-runs the refresh. The sort key and text format depend on
        /// OrderByEvent alone.
        /// </summary>
        private bool orderByContent = true;
        private ObservableCollection<string>? bannerList;
        private int bannerSelectIndex = -1;
        /// <summary>
        /// Kept in the same order as BannerList so BannerSelectIndex addresses both. It is null
        /// until the first refresh.
        /// </summary>
        private (string BannerEvent, string BannerContentAndRule)[] allBannerItemTypes;
        public bool OrderByEvent { get => orderByEvent; set
            {
                orderByEvent = value;
                OnPropertyChanged(nameof(OrderByEvent));
                RefreshBannerListInfo();
            }
        }
        public bool OrderByContent { get => orderByContent; set
            {
                orderByContent = value;
                OnPropertyChanged(nameof(OrderByContent));
                RefreshBannerListInfo();
            }
        }
        public ObservableCollection<string> BannerList => bannerList ?? (bannerList = new ObservableCollection<string>());
        public int BannerSelectIndex
        {
            get => bannerSelectIndex;
            set
            {
                bannerSelectIndex = value;
                // -1 means no selection. It returns before any posting or change notification.
                if (bannerSelectIndex == -1)
                {
                    return;
                }
                var bannerEvent = allBannerItemTypes[bannerSelectIndex].BannerEvent;
                string? eventName = null;
                // The same text is tried against three enums in turn, and each later match
                // overwrites the earlier one. CustomEventName therefore wins over CustomUiEvent,
                // which wins over BeldavoEventName. If none match, the event is posted with a null
                // name.
                var beldavoEvent = Enum.TryParse(typeof(DranoNex.BeldavoEventName), bannerEvent, out var parseResult);
                if (beldavoEvent && parseResult is DranoNex.BeldavoEventName eventNameParsed)
                {
                    eventName = eventNameParsed.ToString();
                }

                var uiEvent = Enum.TryParse(typeof(RoomsHost.Event.CustomUiEvent), bannerEvent, out var parseResult2);
                if (uiEvent && parseResult2 is RoomsHost.Event.CustomUiEvent uiEventParsed)
                {
                    eventName = uiEventParsed.ToString();
                }
                var customEvent = Enum.TryParse(typeof(DranoNex.CustomEventName), bannerEvent, out var parseResult3);
                if (customEvent && parseResult3 is DranoNex.CustomEventName customEventParsed)
                {
                    eventName = customEventParsed.ToString();
                }
                // The priority is the current millisecond modulo 5, so it falls in 0–4. For
                // example, 237 ms gives 2. The parameters and the 5000 ms duration are fixed.
                var uiEventModel = new DranoNex.RoomsUiEvent
                {
                    type = UiEventType.TOAST,
                    name = eventName,
                    displayPriority = (UiEventDisplayPriority)(DateTime.UtcNow.Millisecond % 5),
                    parameters = new System.Collections.Generic.Dictionary<string, string>
                    {
                        { "param1", "value1" },
                        { "param2", "value2" },
                    },
                    durationMs = 5000
                };
                RoomsBannerService.MockPostEvent(uiEventModel);
                
                OnPropertyChanged(nameof(BannerSelectIndex));
            }
        }
        protected override void OnStarted(LogTransInfo logTransInfo)
        {
            base.OnStarted(logTransInfo);
            RefreshBannerListInfo();
        }
        public void RefreshBannerListInfo()
        {
            // Each tuple's first item is the event and the second is the content and rule. The
            // sort key follows OrderByEvent.
            allBannerItemTypes = IBannerItemProvider.AllBannerItemTypes.SelectMany(t => t.GetCustomAttribute<BannerItemMatchAttribute>().EventMap.BannerEventMapKeyValues).OrderBy(d => OrderByEvent ? d.Item1 : d.Item2).ToArray();
            // The format swaps sides with the same flag, so the sort key always comes first. For
            // example, "E -> C" when ordering by event, otherwise "C -> E".
            var bannerList = allBannerItemTypes.Select(d => OrderByEvent ? $"{d.BannerEvent} -> {d.BannerContentAndRule}" : $"{d.BannerContentAndRule} -> {d.BannerEvent}");
            // Clearing and re-adding in place keeps the same collection instance that the view is
            // bound to.
            BannerList.Clear();
            foreach (var item in bannerList)
            {
                BannerList.Add(item);
            }
        }
    }
}
