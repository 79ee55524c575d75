/*
 * Shows the upcoming meetings on the touch home screen as a list of cards, reduced to one card
 * with a toggle button when there are several. OnInitialize reads the control panel controller
 * from ViewModel, subscribes to its card-event updates and to the hide-card-view notification, and
 * makes the nested TouchUpcomingListViewModel the DataContext. On every update the nested view
 * model keeps the non-null events, works out a display mode from their count and its show-all
 * flag, trims, reuses or creates card view models, and sets the button text. The control then
 * reads that mode to switch panel visibility. OnClean undoes the subscriptions and cleans the
 * nested view model.
 */
using DranoNex;
using DranoNex.ViewModels;
using RoomsHost.Common.Helpers;
using RoomsHost.Common.UIControllers;
using RoomsHost.I18N;
using RoomsHost.Tracking;
using RoomsHost.UserControls.HomeContent;
using RoomsHost.Utils.Logger;
using RoomsHost.ViewModels;
using RoomsHost.ViewModels.Meeting;
using RoomsHost.Views.Bases;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using CommunityToolkit.Mvvm.Messaging;
using static RoomsHost.UserControls.HomeContent.TouchControls.HomeTouchUpcomingList;

namespace RoomsHost.UserControls.HomeContent.TouchControls
{
    public partial class HomeTouchUpcomingList : RoomsManagedControl<HomeTouchViewModel>
    {
        // 全局的ControlPanel ViewModel
        private UITouchHomeControlPanelController? _tsHomeControlPanelViewModel = null;
        // 根据ControlPanel创建的绑定的ViewModel
        private TouchUpcomingListViewModel? _touchUpcomingListViewModel = null;

        public HomeTouchUpcomingList()
        {
            InitializeComponent();
        }

        protected override void OnInitialize(LogTransInfo logTransInfo)
        {
            base.OnInitialize(logTransInfo);
            //找到全局的Control Panel
            _tsHomeControlPanelViewModel = ViewModel.HomeTouchControlPanelController;
            // The handler is removed again in OnClean; until then every controller update reaches
            // OnCardViewEvent.
            _tsHomeControlPanelViewModel.OnCardViewEventUpdated += OnCardViewEvent;
            _touchUpcomingListViewModel = new TouchUpcomingListViewModel(_tsHomeControlPanelViewModel);
            ViewModel.ViewModelController.OnIsHideCardView += OnIsHideCardView;

            // The nested view model, not the HomeTouchViewModel, becomes the binding source, so
            // MeetingCardViewModels and ButtonText are what the control binds to.
            DataContext = _touchUpcomingListViewModel;
        }

        protected override void OnViewFirstLoaded(LogTransInfo logTransInfo)
        {
            base.OnViewFirstLoaded(logTransInfo);
            //由于事件传递在显示之前，导致List无法跟随事件变化而创建，在初始化时先处理一次
            List<IJoinNowEvent>? curCardEvent = _tsHomeControlPanelViewModel!.getCardViewEventList();
            // A null list from the controller is only logged by OnCardViewEvent, and the view
            // stays as it was.
            OnCardViewEvent(curCardEvent);
        }

        protected override void OnClean(LogTransInfo logTransInfo)
        {
            // Cleans the nested view model, and with it every card view model, before the
            // controller subscription is removed.
            if (_touchUpcomingListViewModel != null)
            {
                _touchUpcomingListViewModel.Clean(logTransInfo);
                _touchUpcomingListViewModel = null;
            }
            else
            {
                LogWarn("_touchUpcomingListViewModel= null");
            }

            if (_tsHomeControlPanelViewModel != null)
            {
                _tsHomeControlPanelViewModel.OnCardViewEventUpdated -= OnCardViewEvent;
                _tsHomeControlPanelViewModel = null;
            }
            else
            {
                LogWarn("_tsHomeControlPanelViewModel= null");
            }

            // This is removed whatever happened above, because the subscription was made on
            // ViewModel.ViewModelController and not on the controller field.
            ViewModel.ViewModelController.OnIsHideCardView -= OnIsHideCardView;
            base.OnClean(logTransInfo);
        }

        public void OnIsHideCardView(bool isHide)
        {
            LogInfo($"Start,isHide:{isHide}");
            // isHide is only logged. UpdateDisplayStyle reads IsHideCardView from the controller
            // again.
            UpdateDisplayStyle();
            LogInfo($"End,isHide:{isHide}");
        }

        //处理刷新事件
        private void OnCardViewEvent(List<IJoinNowEvent>? cardViewEvent)
        {
            LogInfo($"Start,Input,Count={cardViewEvent?.Count},");
            if (cardViewEvent == null)
            {
                LogWarn("Return,OnCardViewEvent,Input,cardViewEvent=null");
                return;
            }
            // The nested view model must recompute UpComingDisplayMode first, because the outer
            // UpdateDisplayStyle only reads that mode to set visibility.
            _touchUpcomingListViewModel!.Update(cardViewEvent);
            UpdateDisplayStyle();
            LogInfo($"End,Now,Count={_touchUpcomingListViewModel.EventsCount}");
        }

        //“显示全部”或者“隐藏”操作
        private void showOrHideButton_Click(object sender, InputDeviceEventArgs e)
        {
            LogInfo("Start");
            if (_touchUpcomingListViewModel == null)
            {
                LogError("Return,_touchUpcomingListViewModel = null");
                return;
            }
            // Flips between one card and all cards. ScrollToTop then makes the list start at the
            // first card in either state.
            _touchUpcomingListViewModel.UpdateShowAll();
            ScrollToTop();
            LogInfo("End");
        }

        private void ScrollToTop()
        {
            // The list's applied template must contain an element named scrollViewer for this
            // lookup to return a ScrollViewer.
            ScrollViewer? scrollviewer = upcomingList.Template.FindName("scrollViewer", upcomingList) as ScrollViewer;
            scrollviewer.ScrollToTop();
        }

        //根据不同状态显示不同内容
        private void UpdateDisplayStyle()
        {
            LogInfo("Start");
            if (_touchUpcomingListViewModel == null)
            {
                LogError("Return,_touchUpcomingListViewModel = null");
                return;
            }
            // Maps the nested view model's mode onto the three panels. NoneEvent does not touch
            // showOrHideStackPanel.
            switch (_touchUpcomingListViewModel.UpComingDisplayMode)
            {
                case UpComingDisplayStyle.NoneEvent:
                    noUpcomingContent.Visibility = Visibility.Visible;
                    upcomingContent.Visibility = Visibility.Collapsed;
                    break;
                case UpComingDisplayStyle.OnlyOneEvent:
                    noUpcomingContent.Visibility = Visibility.Collapsed;
                    upcomingContent.Visibility = Visibility.Visible;
                    // With a single event there is nothing to expand, so the toggle button is
                    // hidden.
                    showOrHideStackPanel.Visibility = Visibility.Collapsed;
                    break;
                case UpComingDisplayStyle.HideTodayEventsButtonTextShow:
                case UpComingDisplayStyle.ShowTodayEventsButtonTextHide:
                    noUpcomingContent.Visibility = Visibility.Collapsed;
                    upcomingContent.Visibility = Visibility.Visible;
                    showOrHideStackPanel.Visibility = Visibility.Visible;
                    break;
                // All four enum values are handled above, so this branch only guards against
                // values outside the enum.
                default:
                    break;
            }
            // Hiding the card view overrides the mode. For example, with 3 events and
            // IsHideCardView true, the no-meeting panel still shows and the cards are collapsed.
            bool isHideCardView = ViewModel.ViewModelController.IsHideCardView;
            if (isHideCardView)
            {
                noUpcomingContent.Visibility = Visibility.Visible;
                upcomingContent.Visibility = Visibility.Collapsed;
            }
            LogInfo($"End,isHideCardView={isHideCardView},UpComingDisplayStyle={_touchUpcomingListViewModel?.UpComingDisplayMode},End");
        }

        // 绑定的ViewModel
        private class TouchUpcomingListViewModel : ViewModelBase
        {
            /// <summary>
            /// Holds the non-null events from the last Update in their received order.
            /// MeetingCardViewModels holds card view models for the first N of them.
            /// </summary>
            private List<IJoinNowEvent> _sourceMeetingCardViewModels = new();
            private ObservableCollection<HomeTouchMeetingCardViewModel> _meetingCardViewModels = new();
            /// <summary>
            /// 显示出来的卡片Viewmodel
            /// </summary>
            public ObservableCollection<HomeTouchMeetingCardViewModel> MeetingCardViewModels
            {
                get { return _meetingCardViewModels; }
                set
                {
                    OnPropertyChanged(ref _meetingCardViewModels, value);
                }
            }
            private string _buttonText = string.Empty;
            /// <summary>
            /// Empty，"显示今日会议”，“隐藏全部会议”
            /// </summary>
            public string ButtonText
            {
                get { return _buttonText; }
                set
                {
                    OnPropertyChanged(ref _buttonText, value);
                }
            }
            /// <summary>
            /// 根据Event数目和点击Button，创建不同显示内容
            /// </summary>
            public UpComingDisplayStyle UpComingDisplayMode { get; private set; }

            /// <summary>
            /// 会议总数目
            /// </summary>
            public int EventsCount { get; private set; }
            /// <summary>
            /// True means every card is shown. UpdateDisplayStyle resets it to false when the count
            /// drops to 0 or 1, so a list that grows again starts collapsed.
            /// </summary>
            private bool showAll = false;
            /// <summary>
            /// Passed to every card's SetSource, together with its event.
            /// </summary>
            private UITouchHomeControlPanelController? _tsHomeControlPanelViewModel;

            public TouchUpcomingListViewModel(UITouchHomeControlPanelController viewmodel)
            {
                _tsHomeControlPanelViewModel = viewmodel;
            }

            protected override void OnInit(LogTransInfo logTransInfo)
            {
                LogInfo("Start");
                base.OnInit(logTransInfo);
                LogInfo("End");
            }

            protected override void OnClean(LogTransInfo logTransInfo)
            {
                // Each displayed card view model is cleaned before the source list and controller
                // reference are dropped.
                for (int i = 0; i < MeetingCardViewModels.Count; i++)
                {
                    MeetingCardViewModels[i].Clean(logTransInfo);
                }
                _sourceMeetingCardViewModels.Clear();
                _tsHomeControlPanelViewModel = null;
                base.OnClean(logTransInfo);
            }

            /// <summary>
            /// 根据事件的ViewMode创建显示的ViewModel
            /// </summary>
            /// <param name="cardViewEvents"></param>
            public void Update(List<IJoinNowEvent>? cardViewEvents)
            {
                if (cardViewEvents == null)
                {
                    LogInfo("Return,cardViewEvents is null");
                    return;
                }
                LogInfo($"Start,Count={cardViewEvents.Count}");
                // Replaces the whole source list. Null entries are skipped, so for [a, null, b]
                // EventsCount becomes 2, not 3.
                _sourceMeetingCardViewModels.Clear();
                for (int i = 0; i < cardViewEvents.Count; i++)
                {
                    IJoinNowEvent? current = cardViewEvents[i];
                    if (current == null) continue;
                    _sourceMeetingCardViewModels.Add(current);
                }
                EventsCount = _sourceMeetingCardViewModels.Count;
                UpdateDisplayStyle();
                LogInfo($"End,Count={EventsCount}");
            }
            public void UpdateMeetingsCardEvents()
            {
                LogInfo($"Start,UpComingDisplayMode={UpComingDisplayMode}");
                // OnlyOneEvent shows the whole source list, which has exactly one event. NoneEvent
                // matches neither branch, so the card collection is not changed here, and the
                // outer control collapses upcomingContent instead.
                if (UpComingDisplayMode == UpComingDisplayStyle.ShowTodayEventsButtonTextHide || UpComingDisplayMode == UpComingDisplayStyle.OnlyOneEvent)
                {
                    SetMeetingsCardEvents(_sourceMeetingCardViewModels.Count);
                }
                else if (UpComingDisplayMode == UpComingDisplayStyle.HideTodayEventsButtonTextShow)
                {
                    SetMeetingsCardEvents(1);
                }
                LogInfo($"End,UpComingDisplayMode={UpComingDisplayMode}");
            }
            /// <summary>
            /// targetCount must not exceed the source count, or the indexer below throws. Callers
            /// pass either the full count or 1, and they pass 1 only when there are at least two
            /// events.
            /// </summary>
            private void SetMeetingsCardEvents(int targetCount)
            {
                // One LogTransInfo is shared by every card cleanup in this call.
                LogTransInfo logTransInfo = new LogTransInfo();
                LogInfo($"Start,targetCount={targetCount}", logTransInfo);
                // Extra cards are removed from the end, so the remaining cards keep the same index
                // as their source events. For example, with 3 cards and target 1, indexes 2 and 1
                // are cleaned and removed, and index 0 is then rebound to the first event.
                while (MeetingCardViewModels.Count > targetCount)
                {
                    HomeTouchMeetingCardViewModel? temp = MeetingCardViewModels[MeetingCardViewModels.Count - 1];
                    temp.Clean(logTransInfo);
                    MeetingCardViewModels.Remove(temp);
                }

                for (int i = 0; i < targetCount; i++)
                {
                    IJoinNowEvent? sourceMeetingCardViewModel = _sourceMeetingCardViewModels[i];
                    HomeTouchMeetingCardViewModel? viewmodel;
                    // Because the loop runs in order, Count equals i here, so Add places the new
                    // card at index i. For example, with 1 card and target 4, index 0 is rebound
                    // and indexes 1 to 3 are created.
                    if (MeetingCardViewModels.Count < i + 1)
                    {
                        viewmodel = new HomeTouchMeetingCardViewModel();
                        viewmodel.SetSource(sourceMeetingCardViewModel, _tsHomeControlPanelViewModel);
                        MeetingCardViewModels.Add(viewmodel);
                    }
                    else
                    {
                        // An existing card view model is reused and only its source is replaced,
                        // rather than being recreated.
                        viewmodel = _meetingCardViewModels[i];
                        viewmodel.SetSource(sourceMeetingCardViewModel, _tsHomeControlPanelViewModel);
                    }
                }
                LogInfo($"End,targetCount={targetCount}", logTransInfo);
            }

            /// <summary>
            /// 设置显示所有或者显示部分
            /// </summary>
            public void UpdateShowAll()
            {
                LogInfo($"Start,showAll.Old={showAll}");
                // The tracking call depends on the state before the toggle: a tap while expanded
                // counts as hide, and a tap while collapsed counts as show-today.
                if (showAll) 
                {
                    DataTracking.HomeView.TapUpcomingShowHide();
                }
                else
                {
                    DataTracking.HomeView.TapUpcomingShowToday();
                }
                // With 0 or 1 events, UpdateDisplayStyle sets this straight back to false.
                showAll = !showAll;
                UpdateDisplayStyle();
                LogInfo($"End,showAll.Now={showAll}");
            }

            /// <summary>
            /// 根据不同状态，UpdateMeetingsCardEvents和UpdateButtonInfo
            /// </summary>
            private void UpdateDisplayStyle()
            {
                LogInfo($"Start,EventsCount={EventsCount}");
                // Used only for the log line below.
                UpComingDisplayStyle lastMode = UpComingDisplayMode;
                // Examples: 0 events gives NoneEvent and 1 gives OnlyOneEvent. 5 events with
                // showAll false gives HideTodayEventsButtonTextShow with one card, and with
                // showAll true it gives ShowTodayEventsButtonTextHide with all five cards.
                if (EventsCount == 0) 
                {
                    UpComingDisplayMode = UpComingDisplayStyle.NoneEvent;
                    showAll = false;
                }
                else if (EventsCount == 1)
                {
                    UpComingDisplayMode = UpComingDisplayStyle.OnlyOneEvent;
                    showAll = false;
                }
                else if(showAll)
                {
                    UpComingDisplayMode = UpComingDisplayStyle.ShowTodayEventsButtonTextHide;
                }
                else
                {
                    UpComingDisplayMode = UpComingDisplayStyle.HideTodayEventsButtonTextShow;
                }

                LogInfo($"EventsCount={EventsCount},Now={UpComingDisplayMode},showAll={showAll},Old={lastMode}");
                // Cards are rebuilt for the new mode before the button text is set for it.
                UpdateMeetingsCardEvents(); 
                UpdateButtonInfo();
                LogInfo($"End,UpComingDisplayMode={UpComingDisplayMode}");
            }

            private void UpdateButtonInfo()
            {
                LogInfo($"Start,UpComingDisplayMode={UpComingDisplayMode}");
                // NoneEvent and OnlyOneEvent change neither branch, so ButtonText keeps its
                // previous value. The outer control hides the button panel for OnlyOneEvent.
                if (UpComingDisplayMode == UpComingDisplayStyle.ShowTodayEventsButtonTextHide)
                {
                    I18NKeys.UpcomingHideToday.BindingExpression(this, x => x.ButtonText);
                }
                else if (UpComingDisplayMode == UpComingDisplayStyle.HideTodayEventsButtonTextShow)
                {
                    I18NKeys.UpcomingShowToday.BindingExpression(this, x => x.ButtonText);
                }
                LogInfo($"End,UpComingDisplayMode={UpComingDisplayMode}");
            }
        }

        //显示状态
        private enum UpComingDisplayStyle
        {
            NoneEvent,//显示暂无会议，DataCount=0
            OnlyOneEvent,//直接显示会议，DataCount=1
            HideTodayEventsButtonTextShow,//只显示某位置否则数据
            ShowTodayEventsButtonTextHide//显示所有数据
        }
    }
}
