/*
 * Shows the meeting's participants as a paged, horizontally scrolled grid of tiles, 8 per page,
 * with a row of page indicators. The view model raises count and list-update callbacks: the count
 * callback recomputes the page count, content width and indicators, and the list callback diffs
 * the new participant list against the tiles already shown. participantsDic and
 * lastParticipantDataList must stay in step with the tiles in itemsPanel; AddItem and RemoveItem
 * change all three together. Only tiles on the visible page are subscribed for live updates. The
 * panel must be loaded before Initialize runs, and Clean reverses Initialize.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DranoNex;
using DranoNex.ViewModels;
using RoomsHost.Event;
using RoomsHost.UserControls;
using RoomsHost.UserControls.Base;
using RoomsHost.UserControls.Touch.ParticipantList;
using RoomsHost.Utils;
using RoomsHost.Utils.Logger;
using RoomsHost.ViewModels.Toolbar;
using RoomsHost.Views.Bases;
using RoomsHost.Utils.Windows;
using System.Windows.Threading;
using Math = System.Math;
using CommunityToolkit.Mvvm.Messaging;
using Convert = System.Convert;
using RoomsHost.I18N;
using Window = System.Windows.Window;
using System.Windows.Media.Animation;
using System.Globalization;
using RoomsHost.Common;

namespace RoomsHost.Views.Toolbar.Panels
{
    /// <summary>
    /// PanelParticipantList.xaml 的交互逻辑
    /// </summary>
    public partial class PanelParticipantList : RoomsUserControlBase, IRoomsViewLifecycle, IParticipantPage
    {
        /// <summary>
        /// At or below this many participants the panel uses its narrow widths; above it, the wide
        /// ones.
        /// </summary>
        private const int SINGLE_COLUME_MAX_COUNT = 4;
        /// <summary>
        /// Tiles per page, used for the page count, the slice of tiles that receive live updates,
        /// and padding the last page.
        /// </summary>
        private const int MAX_COUNT_PER_PAGE = 8;
        private const int MAIN_PANEL_LONG_WIDTH = 988;
        private const int MAIN_PANEL_SHORT_WIDTH = 504;
        private const int COUNT_PANEL_LONG_WIDTH = 940;
        private const int COUNT_PANEL_SHORT_WIDTH = 458;
        /// <summary>
        /// Scroll width of one page; the total content width is the page count times this.
        /// </summary>
        private const int PAGE_WIDTH = 964;

        private int currentPageIndex = 0;

        /// <summary>
        /// The page count derives from this value, so it and TotalPageCount are set together in
        /// UpdateParticipantsCount.
        /// </summary>
        private static readonly DependencyProperty ParticipantsCountProperty =
            DependencyProperty.Register("ParticipantsCount", typeof(int), typeof(PanelParticipantList));

        /// <summary>
        /// The default collection in the metadata is one instance shared by every panel, so the
        /// constructor assigns each panel its own.
        /// </summary>
        private static readonly DependencyProperty ParticipantListPagesProperty =
            DependencyProperty.Register("ParticipantListPages", typeof(ObservableCollection<ParticipantListPage>),
                typeof(PanelParticipantList),
                new PropertyMetadata(new ObservableCollection<ParticipantListPage>()));


        private TsMeetingParticipantsOperationViewModel _viewModel =
            new TsMeetingParticipantsOperationViewModel();
        private int totalPageCount = 1;

        /// <summary>
        /// Keyed by participant id; pairs the data object with its tile so later lists reuse both
        /// instead of rebuilding them.
        /// </summary>
        private Dictionary<string, Tuple<ParticipantItemData, ParticipantItem>> participantsDic =
            new Dictionary<string, Tuple<ParticipantItemData, ParticipantItem>>();

        private bool isTouchSwipeList = false;
        /// <summary>
        /// Set the first time the local participant's tile is bound; the audio and video toggle
        /// handlers read its mute flags.
        /// </summary>
        private ParticipantItemData localParticipantData = null;
        /// <summary>
        /// Participant data in the same order as the real tiles in itemsPanel, excluding blank
        /// filler tiles; page slices are cut from this list.
        /// </summary>
        private List<ParticipantItemData> lastParticipantDataList = new List<ParticipantItemData>();
                          
        private Thickness itemMargin = new Thickness(0, 0, 24, 16);
        private ToolbarTabControl toolbar = null;
        private ToolbarViewModel toolbarViewModel = null;

        /// <summary>
        /// Pool of hidden placeholder tiles that pad a partly filled last page to a full 8 columns;
        /// one page never needs more than 7.
        /// </summary>
        private List<ParticipantItem> blankItemList = new List<ParticipantItem>();

        public double MaxContentWidth
        {
            get
            {
                return maxContentWidth;
            }
        }

        public int PageCount
        {
            get
            {
                return TotalPageCount;
            }
        }

        public int NowPageIndex
        {
            get
            {
                return currentPageIndex;
            }
        }

        public double PageWidth
        {
            get
            {
                return PAGE_WIDTH;
            }
        }

        public int ParticipantsCount
        {
            get => (int)GetValue(ParticipantsCountProperty);
            set => SetValue(ParticipantsCountProperty, value);
        }

        public ObservableCollection<ParticipantListPage> ParticipantListPages
        {
            get => (ObservableCollection<ParticipantListPage>)GetValue(ParticipantListPagesProperty);
            set => SetValue(ParticipantListPagesProperty, value);
        }

        public int TotalPageCount
        {
            get => totalPageCount;
            // A count of zero is stored as 1, so an empty meeting still has one page and the page
            // arithmetic never treats the list as pageless.
            set => totalPageCount = value == 0 ? 1 : value;
        }

        private double maxContentWidth = 0;
        private double nextOffset;
        private double lastOffset;


        /// <summary>
        /// DataContext is the panel itself, so the XAML binds directly to ParticipantsCount and
        /// ParticipantListPages.
        /// </summary>
        public PanelParticipantList()
        {
            InitializeComponent();
            ParticipantListPages = new ObservableCollection<ParticipantListPage>();
            ResizePanel();
            Name = "ParticipantList";
            Loaded += PanelParticipantList_Loaded;

            DataContext = this;
        }

        private void onParticipantsCount(int participantsCount)
        {
            LogInfo($"Start,participantsCount={participantsCount}");
            UpdateParticipantsCount(participantsCount);
            LogInfo("End");
        }

        private void onParticipantsListUpdate()
        {
            LogInfo("Start");
            UpdateParticipantList();
            LogInfo("End");
        }

        /// <summary>
        /// Detaches itself first so the setup runs only on the first Loaded, even if the control is
        /// unloaded and reloaded.
        /// </summary>
        private void PanelParticipantList_Loaded(object sender, RoutedEventArgs e)
        {
            var logTransInfo = new LogTransInfo();
            LogInfo("Start", logTransInfo);
            Loaded -= PanelParticipantList_Loaded;

            scrollViewer.SetParticipantPageSource(this);

            ParticipantListPages.Clear();

            RegisetEvent();

            // Initialize builds the first list before the blank pool below is filled, so that
            // first build gets no filler tiles: AddBlankItems stops at the pool size.
            Initialize(logTransInfo);

            // The owning toolbar is found by walking up the visual tree; when absent,
            // Cancel_PreviewTouchUp and the mute toggles do nothing.
            toolbar = RoomsHost.Utils.VisualTreeUtil.GetVisualParent<ToolbarTabControl>(this);
            if (toolbar != null)
            {
                var toolbarPanel = toolbar?.ViewModel as RoomsHost.ViewModels.Toolbar.ToolbarViewModel;
                if (toolbarPanel != null)
                    toolbarViewModel = toolbarPanel;
            }
            for (int i = 0; i < MAX_COUNT_PER_PAGE - 1; i++)
            {
                blankItemList.Add(new ParticipantItem(new ParticipantItemData("", null)) { Visibility = Visibility.Hidden });
            }
            LogInfo("End", logTransInfo);
        }

        private void RegisetEvent()
        {
            if (_viewModel != null)
            {
                _viewModel.OnParticipantsCount += onParticipantsCount;
                _viewModel.OnParticipantsListUpdate += onParticipantsListUpdate;
            }
            RoomsHost.I18N.I18NManager.Culture.CultureChanged += Culture_CultureChanged;
            pageList.SelectionChanged += pageList_SelectionChanged;
        }

        private void UnregisetEvent()
        {
            if (_viewModel != null)
            {
                _viewModel.OnParticipantsCount -= onParticipantsCount;
                _viewModel.OnParticipantsListUpdate -= onParticipantsListUpdate;
            }
            RoomsHost.I18N.I18NManager.Culture.CultureChanged -= Culture_CultureChanged;
            pageList.SelectionChanged -= pageList_SelectionChanged;
        }

        /// <summary>
        /// Setting SelectedIndex fires pageList_SelectionChanged, which scrolls, and then the tiles
        /// on the new page are rebound.
        /// </summary>
        public void NavigatePage(int pageIndex)
        {
            pageList.SelectedIndex = pageIndex;
            UpdateCurrentPageData(pageIndex);
        }

        private void pageList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (scrollViewer != null)
            {
                // A cleared selection (-1) scrolls to the first page.
                int pageIndex = pageList.SelectedIndex >= 0 ? pageList.SelectedIndex : 0;

                scrollViewer.ScrollToPage(pageIndex);
            }
        }

        /// <summary>
        /// Clears the toolbar's selected panel index on a touch-up over the cancel element.
        /// </summary>
        private void Cancel_PreviewTouchUp(object sender, System.Windows.Input.InputEventArgs e)
        {
            if (toolbar != null)
            {
                toolbar.PanelSelectedIndex = -1;
            }
        }

        /// <summary>
        /// Resizes both the panel and the count bar; the default is the narrow layout used for four
        /// or fewer participants.
        /// </summary>
        private void ResizePanel(bool isShort = true)
        {
            if (isShort)
            {
                Width = MAIN_PANEL_SHORT_WIDTH;
                CountPanel.Width = COUNT_PANEL_SHORT_WIDTH;
            }
            else
            {
                Width = MAIN_PANEL_LONG_WIDTH;
                CountPanel.Width = COUNT_PANEL_LONG_WIDTH;
            }
        }

        #region Update UI
        /// <summary>
        /// Reconciles the tile grid with the view model's current list instead of rebuilding it,
        /// keeping existing tiles and their subscriptions.
        /// </summary>
        private void UpdateParticipantList()
        {
            LogInfo("Start");
            var vms = _viewModel?.getParticipantsByPageIndex(0, TotalPageCount);
            LogInfo($"Step1,getParticipantsByPageIndex,SourceCount={vms?.Count}, PageCount={TotalPageCount}");
            // An empty or missing list leaves the current tiles untouched.
            if (vms == null || vms.Count == 0)
            {
                LogInfo("Return,datas is 0 or null");
                return;
            }
            // For example, 3 participants keep the 504 wide layout and 5 switch to 988.
            ResizePanel(vms.Count <= SINGLE_COLUME_MAX_COUNT);
            var dataList = new List<ParticipantItemData>();
            foreach (var vm in vms)
            {
                // Existing participants return their stored data object, so the same instance
                // appears in both lists; new ones get a fresh object.
                var IdAndName = GetParticipantIdAndName(vm);
                if(IdAndName != null)
                    dataList.Add(IdAndName);
            }
            LogInfo($"Step2,convert dataList,dataListCount={dataList.Count},SourceCount={vms?.Count}, PageCount={TotalPageCount}");

            // An empty panel means a first build, so every tile is appended in list order;
            // otherwise the grid is patched in place.
            if (itemsPanel.Children.Count > 0)
            {
                // Fillers come out first so that insert positions count only real tiles.
                ClearBlankItems();
                // Participants in the previous list but not the new one, matched by the comparer,
                // lose their tile and dictionary entry.
                foreach (var data in lastParticipantDataList.Except(dataList, new ParticipantComparer()).ToList())
                {
                    RemoveItem(data.PId);
                }
                var changePItemPositionDatas = new List<Tuple<ParticipantItemData, int>>();
                // New participants are recorded with the index they must occupy in the new list.
                var addedPIitemDatasPostions = dataList.Except(lastParticipantDataList, new ParticipantComparer());
                foreach (var pItemPostion in addedPIitemDatasPostions)
                {
                    var Index = dataList.IndexOf(pItemPostion);
                    changePItemPositionDatas.Add(new Tuple<ParticipantItemData, int>(pItemPostion, Index));
                }
                // Existing participants whose position changed are recorded too; entries whose
                // previous index is -1 (not found) or 0 are skipped.
                for (int i = 0; i < dataList.Count; i++)
                {
                    var Index = lastParticipantDataList.FindIndex(o => o.PId == dataList[i].PId);
                    if (Index <= 0)
                        continue;
                    if (i != Index)
                        changePItemPositionDatas.Add(new Tuple<ParticipantItemData, int>(dataList[i], i));
                }
                // Applying the changes in ascending target index means every earlier slot is
                // already settled when a tile is inserted or moved; AddItem creates new tiles and
                // moves existing ones.
                foreach (var pItemPostion in changePItemPositionDatas.OrderBy(o=> o.Item2))
                {
                    AddItem(pItemPostion.Item1, pItemPostion.Item2);
                }
            }
            else
            {
                for (int i = 0; i < dataList.Count; i++)
                {
                    AddItem(dataList[i]);
                }
            }
            LogInfo($"Step3,AddItemUserItem,ItemCount={itemsPanel.Children.Count},dataListCount={dataList.Count},SourceCount={vms?.Count}, PageCount={TotalPageCount}");
            AddBlankItems();
            LogInfo($"Step4,AddBlankItems,ItemCount={itemsPanel.Children.Count},dataListCount={dataList.Count},SourceCount={vms?.Count}, PageCount={TotalPageCount}");
            // Rebinds the current page, since its slice of the list may now hold different
            // participants.
            UpdateCurrentPageData(currentPageIndex);
            LogInfo("End");
        }

        /// <summary>
        /// The tile list is flat; a page is the 8-entry slice starting at pageIndex * 8, for
        /// example entries 8 to 15 for page 1.
        /// </summary>
        private void UpdateCurrentPageData(int pageIndex)
        {
            LogInfo($"Start,pageIndex={pageIndex}");

            // Clean last page, remove callback
            if (pageIndex != currentPageIndex)
            {
                // Tiles on the page being left stop receiving live updates, so only visible tiles
                // stay subscribed.
                foreach (var data in lastParticipantDataList.Skip(currentPageIndex * MAX_COUNT_PER_PAGE).Take(MAX_COUNT_PER_PAGE))
                {
                    participantsDic[data.PId].Item2.UnRegisterUpdateEvent();
                }
            }

            // Update new page, add callback
            foreach (var data in lastParticipantDataList.Skip(pageIndex * MAX_COUNT_PER_PAGE).Take(MAX_COUNT_PER_PAGE))
            {
                // Refreshes the data's display state before its tile is reinitialised and
                // subscribed.
                ParticipantItem.UpdateItem(data);

                ParticipantItem item = participantsDic[data.PId].Item2;
                item.Init();
                item.RegisterUpdateEvent();
                // The toggle handlers are attached once, to the first local participant bound, so
                // repeated page visits do not subscribe them again.
                if (localParticipantData == null && data.IsMe)
                {
                    localParticipantData = data;
                    ParticipantItem.LocalParticipant = data;
                    item.AudioOperationEvent += Item_AudioOperationEvent;
                    item.VideoOperationEvent += Item_VideoOperationEvent;
                }
            }

            currentPageIndex = pageIndex;
            LogInfo("End");
        }

        #endregion

        #region Update data

        /// <summary>
        /// Returns null only for a null view model, and the caller drops those entries.
        /// </summary>
        private ParticipantItemData GetParticipantIdAndName(IParticipantOperationViewModel vm)
        {
            if (vm == null)
                return null;
            var pId = vm.getPid();
            ParticipantItemData data = participantsDic.ContainsKey(pId) ? participantsDic[pId].Item1 :
                                        new ParticipantItemData(pId, new ParticipantOperationViewModel(vm));

            // The name is copied on every update so renames show even for reused data objects.
            data.Name = vm.getName();
            data.NameText = data.Name;
            return data;
        }

        private void ClearBlankItems()
        {
            foreach (var item in blankItemList)
            {
                // Only pool tiles marked as placed are removed; their mark is cleared so the next
                // padding pass can reuse them.
                if (item.Tag is bool isAddBlankTag && isAddBlankTag)
                {
                    itemsPanel.Children.Remove(item);
                    item.Tag = null;
                }
            }
        }

        /// <summary>
        /// Pads the last page only when there are several pages and the last is partial: with 11
        /// tiles, 11 % 8 = 3, so 5 blanks are added; with 8 or 16 nothing is added.
        /// </summary>
        private void AddBlankItems()
        {
            if (itemsPanel.Children.Count <= MAX_COUNT_PER_PAGE || itemsPanel.Children.Count % MAX_COUNT_PER_PAGE == 0)
                return;
            var blankItemCount = MAX_COUNT_PER_PAGE - itemsPanel.Children.Count % MAX_COUNT_PER_PAGE;
            for (int i = 0; i < blankItemCount; i++)
            {
                // Stops at the pool size, so an empty pool adds nothing.
                if (i >= blankItemList.Count)
                    break;
                var blankItem = blankItemList[i];
                // The tag lets ClearBlankItems tell placed pool tiles from unplaced ones.
                blankItem.Tag = true;
                itemsPanel.Children.Add(blankItem);
            }
        }
        /// <summary>
        /// Keeps the page indicators in line with TotalPageCount; a single page shows no
        /// indicators.
        /// </summary>
        private void UpdatePageList()
        {
            LogInfo($"Start,TotalPageCount={TotalPageCount},ParticipantListPages.Count={ParticipantListPages.Count}");
            if (TotalPageCount <= 1)
            {
                if (ParticipantListPages.Count > 0)
                {
                    ParticipantListPages.Clear();
                    LogInfo("End,Line A,ParticipantListPages.Clear()");
                }
                else
                {
                    LogInfo("End,Line B,Do No Things");
                }
                return;
            }
            // With indicators already present, each call adds or removes only one entry at the
            // end, matching a page count that changed by one.
            if (ParticipantListPages.Count > 0)
            {
                if (TotalPageCount > ParticipantListPages.Count)
                {
                    var lastIndex = TotalPageCount - 1;
                    ParticipantListPages.Add(new ParticipantListPage
                    {
                        Index = lastIndex
                    });
                    LogInfo($"End,Line C,Add ParticipantListPage,Index={lastIndex},Now ParticipantListPages.Count={ParticipantListPages.Count}");
                }
                else if (TotalPageCount < ParticipantListPages.Count)
                {
                    // When the removed last indicator was selected, selection moves to the new
                    // last indicator.
                    if (ParticipantListPages[ParticipantListPages.Count - 1].Selected)
                    {
                        ParticipantListPages.Remove(ParticipantListPages[ParticipantListPages.Count - 1]);
                        ParticipantListPages[ParticipantListPages.Count - 1].Selected = true;
                        LogInfo($"End,Line D,Now ParticipantListPages.Count={ParticipantListPages.Count}");
                    }
                    else
                    {
                        ParticipantListPages.Remove(ParticipantListPages[ParticipantListPages.Count - 1]);
                        LogInfo($"End,Line E,Now ParticipantListPages.Count={ParticipantListPages.Count}");
                    }
                }
                else
                {
                    LogInfo("End,Line F,Do No Things");
                }
            }
            else
            {
                // With no indicators yet, the full set is built with the first page selected.
                if (TotalPageCount > 1)
                {
                    for (int i = 0; i < TotalPageCount; i++)
                    {
                        ParticipantListPages.Add(new ParticipantListPage
                        {
                            Index = i,
                            Selected = (i == 0)
                        });
                    }
                    LogInfo($"End,Line G,Add ParticipantListPage,Now ParticipantListPages.Count={ParticipantListPages.Count}");
                }
                else
                {
                    LogInfo("End,Line H,Do No Things");
                }
            }

        }

        /// <summary>
        /// An index of -1 appends a new tile; otherwise the tile is placed at that index in both
        /// the panel and lastParticipantDataList so they stay aligned.
        /// </summary>
        private void AddItem(ParticipantItemData data, int index = -1)
        {
            if (!participantsDic.ContainsKey(data.PId))
            {
                var item = new ParticipantItem(data)
                {
                    Margin = itemMargin
                };

                if (index == -1)
                {
                    itemsPanel.Children.Add(item);
                    lastParticipantDataList.Add(data);
                }
                else
                {
                    itemsPanel.Children.Insert(index, item);
                    lastParticipantDataList.Insert(index, data);
                }
                participantsDic.Add(data.PId, new Tuple<ParticipantItemData, ParticipantItem>(data, item));
            }
            else
            {
                // A participant already shown is moved rather than rebuilt: unsubscribed, taken
                // out of both lists, and reinserted at the index.
                var datax = participantsDic[data.PId].Item1;
                var itemx = participantsDic[data.PId].Item2;
                // The moved tile is left unsubscribed here; UpdateCurrentPageData subscribes it
                // again if it falls on the current page.
                itemx.UnRegisterUpdateEvent();
                lastParticipantDataList.Remove(datax);
                itemsPanel.Children.Remove(itemx);
                lastParticipantDataList.Insert(index, datax);
                itemsPanel.Children.Insert(index, itemx);
            }
        }

        /// <summary>
        /// Toggles the local microphone by asking the toolbar for the opposite of the local
        /// participant's current audio mute flag.
        /// </summary>
        private void Item_AudioOperationEvent(object sender, EventArgs e)
        {
            if (localParticipantData == null)
                return;

            toolbarViewModel?.setAudioMuteStatus(!localParticipantData.IsAudioMute);
            LogInfo("Change audio status command sended.");
        }

        /// <summary>
        /// Toggles the local camera the same way, using the video mute flag.
        /// </summary>
        private void Item_VideoOperationEvent(object sender, EventArgs e)
        {
            if (localParticipantData == null)
                return;

            toolbarViewModel?.setVideoMuteStatus(!localParticipantData.IsVideoMute);
            LogInfo("Change video status command sended.");
        }

        /// <summary>
        /// Cleans the tile and removes it from the panel, the ordered list and the dictionary
        /// together; unknown ids are ignored.
        /// </summary>
        private void RemoveItem(string pId)
        {
            if (!participantsDic.ContainsKey(pId))
            {
                return;
            }

            participantsDic[pId].Item2.Clean();
            itemsPanel.Children.Remove(participantsDic[pId].Item2);
            lastParticipantDataList.Remove(participantsDic[pId].Item1);
            participantsDic.Remove(pId);
        }

        #endregion

        /// <summary>
        /// Text depends on culture, so each participant's data is refreshed, not just the visible
        /// page.
        /// </summary>
        private void Culture_CultureChanged(object sender, System.Globalization.CultureInfo e)
        {
            foreach (var data in lastParticipantDataList)
            {
                ParticipantItem.UpdateItem(data);
            }
        }

        /// <summary>
        /// Example: 17 participants give ceil(17 / 8) = 3 pages and a content width of 3 * 964 =
        /// 2892.
        /// </summary>
        private void UpdateParticipantsCount(int participantsCount)
        {
            LogInfo($"Start,participantsCount={participantsCount}");
            ParticipantsCount = participantsCount;
            var pageCount = (int)Math.Ceiling((double)ParticipantsCount / MAX_COUNT_PER_PAGE);
            LogInfo($"Step1,ParticipantsCount={participantsCount}, pageCount={pageCount},TotalPageCount={TotalPageCount}");
            // A change in page count rebuilds the list first, because the list request passes
            // TotalPageCount.
            if(pageCount != TotalPageCount)
            {
                TotalPageCount = pageCount;
                UpdateParticipantList();
            }

            // Assigned again so a zero count is still stored as 1 when the page count did not
            // change.
            TotalPageCount = pageCount;
            maxContentWidth = TotalPageCount * PAGE_WIDTH;
            LogInfo($"Step2,ParticipantsCount={participantsCount}, pageCount={pageCount},TotalPageCount={TotalPageCount},maxContentWidth={maxContentWidth}");
            UpdatePageList();
            LogInfo("End");
        }

        #region IRoomsViewLifecycle
        /// <summary>
        /// Every ParticipantItem child is cleaned, blank fillers included, and the static
        /// LocalParticipant reference is cleared.
        /// </summary>
        private void CleanItems()
        {
            foreach (var child in itemsPanel.Children)
            {
                if (child is ParticipantItem item)
                {
                    item.Clean();
                }
            }
            if (localParticipantData != null && participantsDic.ContainsKey(localParticipantData.PId))
            {
                ParticipantItem localItem = participantsDic[localParticipantData.PId].Item2;
                localItem.AudioOperationEvent -= Item_AudioOperationEvent;
                localItem.VideoOperationEvent -= Item_VideoOperationEvent;
            }
            ParticipantItem.LocalParticipant = null;
        }

        #region EventService

        /// <summary>
        /// Window events carry a monitor id; those from another monitor are ignored so only the
        /// panel on the same screen reacts.
        /// </summary>
        private void ViewModeHandler(object sender, RoomsEvent e)
        {
            if (e is RoomsWindowEvent we)
            {
                var deviceId = RoomsHost.Utils.Windows.WindowManager.Instance.GetCurrentMonitorInfo(this).DeviceId;
                if (we.DeviceId != deviceId)
                {
                    return;
                }
            }

            switch (e.EventType)
            {
                case RoomsEventType.LocalAudioStatusChange:
                    ChangeAudioStatus(e);
                    break;
                case RoomsEventType.LocalVideoStatusChange:
                    ChangeVideoStatus(e);
                    break;
            }
        }

        /// <summary>
        /// Accepts only a single boolean argument; anything else is ignored, as is a missing local
        /// participant.
        /// </summary>
        private void ChangeAudioStatus(RoomsEvent e)
        {
            if (e.Arguments.Length != 1)
                return;

            if (e.Arguments[0] is bool status)
            {
                GetItem(localParticipantData?.PId)?.UpdateAudioStatus(status);
            }
        }

        private void ChangeVideoStatus(RoomsEvent e)
        {
            if (e.Arguments.Length != 1)
                return;

            if (e.Arguments[0] is bool status)
            {
                GetItem(localParticipantData?.PId)?.UpdateVideoStatus(status);
            }
        }

        /// <summary>
        /// Returns null for an empty id or a participant with no tile, so callers can chain with ?.
        /// safely.
        /// </summary>
        private ParticipantItem GetItem(string pid)
        {
            if (String.IsNullOrEmpty(pid) || !participantsDic.ContainsKey(pid))
            {
                return null;
            }
            return participantsDic[pid].Item2;
        }

        #endregion

        /// <summary>
        /// Reverses Initialize: re-enables toolbar debounce, detaches tiles and events, and
        /// disposes the view model; it is then null, so its later ?. calls do nothing.
        /// </summary>
        public void Clean(LogTransInfo logTransInfo)
        {
            LogTransInfo infoLogTransInfo = new LogTransInfo(logTransInfo);
            LogInfo("Start", infoLogTransInfo);
            RoomsToolbar.Instance?.EnableDebounce();
            CleanItems();
            UnregisetEvent();

            _viewModel?.Clean();
            _viewModel?.Dispose();
            _viewModel = null;
            this.DataContext = null;

            Loaded -= PanelParticipantList_Loaded;

            RoomsEventManager.RemoveHandler(this);

            LogInfo("End", infoLogTransInfo);
        }

        /// <summary>
        /// Disables toolbar debounce while the panel is active, loads the participant list, sets
        /// the count (which builds the grid and indicators), and subscribes to local audio and
        /// video status events.
        /// </summary>
        public void Initialize(LogTransInfo logTransInfo)
        {
            LogTransInfo infoLogTransInfo = new LogTransInfo(logTransInfo);
            LogInfo("Start", infoLogTransInfo);
            RoomsToolbar.Instance?.DisableDebounce();

            _viewModel?.Init();
            _viewModel?.loadParticipantsList();
            // Convert.ToInt32 turns a null result, from a null view model, into 0, which
            // TotalPageCount stores as one page.
            UpdateParticipantsCount(Convert.ToInt32(_viewModel?.getParticipantsCount()));

            RoomsEventManager.AddHandler(this, new RoomsEventType[]
            {
                RoomsEventType.LocalAudioStatusChange,
                RoomsEventType.LocalVideoStatusChange,
            }, ViewModeHandler);

            LogInfo("End", infoLogTransInfo);
        }

        #endregion
    }
}
