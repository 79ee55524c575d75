/*
 * Runs an invite-by-email tab. Text typed in the search bar goes to the controller's search.
 * Results come back as a count and are shown through a virtualizing collection, which the nested
 * provider fills page by page. Picked contacts collect in the search bar's selection list, and
 * every change to that list clears the results and recomputes whether the send button is enabled.
 * Sending drops null entries, stops with a dialog if any address is invalid, then passes the
 * addresses to the controller and runs a close callback. Separately, the rendered invitation
 * template is cut down to its body or pre section for display, with a failure panel and a retry.
 */
using Microsoft.Web.WebView2.Core;
using DranoNex;
using DranoNex.ViewModels;
using RoomsHost.Common;
using RoomsHost.Common.Helpers;
using RoomsHost.I18N;
using RoomsHost.Utils.DataVirtualization;
using RoomsHost.Utils.VirtualKeyboard;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace RoomsHost.Views.Toolbar.Invite
{
    /// <summary>
    /// InviteByEmailItem.xaml 的交互逻辑
    /// </summary>
    public partial class InviteByEmailItem : InviteByEmailItemBase, IInviteTabItem
    {
        #region 变量
        /// <summary>
        /// 弹窗的调度器
        /// </summary>
        private InvitePanel _invitePanel = null;

        /// <summary>
        /// Set only by SelectedContacts_CollectionChanged; the EnableSecondButton getter combines
        /// it with the controller's IsAllowInvite flag.
        /// </summary>
        private bool _enableSecondButton = false;

        #region 搜索结果
        /// <summary>
        /// Null means no result list is shown. Several handlers set it to null, and a completed new
        /// search replaces it with a fresh collection.
        /// </summary>
        private VirtualizingObservableCollection<IInviteSearchContact> _searchResultContacts;
        /// <summary>
        /// One provider serves every collection created here; its count must be set before a
        /// collection is built over it.
        /// </summary>
        private SearchResultContactsProvider _searchResultContactsProvider;
        #endregion
        #region 邮件内容主体
        /// <summary>
        /// Markers that ViewModel_OnContent uses to cut the displayed text out of the rendered
        /// template.
        /// </summary>
        const string BODY_START = "<body>";
        const string BODY_END = "</body>";
        const string PRE_START = "<pre>";
        const string PRE_END = "</pre>";
        private string _contentBody = string.Empty;
        #endregion
        #endregion

        #region 属性
        public I18NKeys FirstButtonTextKey { get => I18NKeys.ToolbarInviteByEmailCancelButtonText; }

        public bool IsShowFirstButton { get => true; }

        public I18NKeys SecondButtonTextKey { get => I18NKeys.ToolbarInviteByEmailActionButtonText; }
        public bool IsShowSecondButton { get => true; }

        public bool EnableFirstButton
        {
            get
            {
                //这个按钮点击状态就不联动了
                return true;
            }
        }

        /// <summary>
        /// Without a view model only the local flag counts; otherwise both must be true. The getter
        /// reads controller state, so OnInitialize and ViewModel_OnIsAllowInvite raise a change
        /// notification for it by name.
        /// </summary>
        public bool EnableSecondButton
        {
            get
            {
                if (ViewModel == null)
                    return _enableSecondButton;

                return _enableSecondButton && ViewModel.ViewModelController.IsAllowInvite;
            }
            private set => OnPropertyChanged(ref _enableSecondButton, value);
        }

        public VirtualizingObservableCollection<IInviteSearchContact> SearchResultContacts
        {
            get
            {
                return _searchResultContacts;
            }

            private set => OnPropertyChanged(ref _searchResultContacts, value);
        }

        public string ContentBody
        {
            get
            {
                return _contentBody;
            }

            private set => OnPropertyChanged(ref _contentBody, value);
        }
        #endregion

        #region 构造
        /// <summary>
        /// The provider receives this instance so it can later reach ViewModel and SearchBar. Only
        /// search bar events are wired here; view model events wait for OnInitialize because
        /// ViewModel can be null until then.
        /// </summary>
        public InviteByEmailItem()
        {
            InitializeComponent();

            _searchResultContactsProvider = new SearchResultContactsProvider(this);
            SearchBar.CurrentSearch += SearchBar_CurrentSearch;
            SearchBar.SelectedContacts.CollectionChanged += SelectedContacts_CollectionChanged;
            SearchBar.GetContactByEmail += SearchBar_GetContactByEmail;
            SearchBar.VerifyAddCheck += SearchBar_VerifyAddCheck;
        }
        #endregion

        #region 基础公共方法
        /// <summary>
        /// Until a panel is registered, every dialog and close call in this class does nothing,
        /// because they all go through the null-conditional _invitePanel.
        /// </summary>
        void IInviteTabItem.RegisterDialog(InvitePanel invitePanel)
        {
            _invitePanel = invitePanel;
        }

        /// <summary>
        /// If at least one non-null contact is selected, this shows a three-way dialog: send, close
        /// without sending, or cancel (which has no callback). With no selection it closes the
        /// panel straight away.
        /// </summary>
        void IInviteTabItem.FirstButtonClick()
        {
            LogInfo("Start", "FirstButtonClick");

            //案例2、发送邮件按钮点击后，邮件收件人为空，输入框不为空时，弹出弹窗
            if (SearchBar.SelectedContacts.Where(contact => contact != null).Any())
            {
                _invitePanel?.ShowDialog(I18NKeys.ToolbarInviteByEmailCancelDialogTitle,
                    I18NKeys.ToolbarInviteByEmailCancelDialogContent,
                    I18NKeys.ToolbarInviteByEmailDialogSend,
                    () =>
                    {
                        // Returns Invite's result, which is false when an invalid address stopped
                        // the send; in that case the close callback did not run and the panel
                        // stays open.
                        return Invite(() =>
                        {
                            _invitePanel?.Close();
                        });
                    },
                    I18NKeys.ToolbarInviteByEmailDialogDontSend,
                    () =>
                    {
                        _invitePanel?.Close();
                        return true;
                    },
                    I18NKeys.ToolbarInviteByEmailDialogCancel,
                    null);
            }
            else
            {
                _invitePanel?.Close();
            }

            LogInfo("End", "FirstButtonClick");
        }

        /// <summary>
        /// Invite's result is ignored here; the panel closes only if Invite runs the callback.
        /// </summary>
        void IInviteTabItem.SecondButtonClick()
        {
            LogInfo("Start", "SecondButtonClick");

            Invite(() =>
            {
                _invitePanel?.Close();
            });

            LogInfo("End", "SecondButtonClick");
        }

        /// <summary>
        /// Controller events are subscribed only when a view model exists. The closing notification
        /// refreshes the send button, because its state now also depends on IsAllowInvite.
        /// </summary>
        protected override void OnInitialize(Utils.Logger.LogTransInfo logTransInfo)
        {
            base.OnInitialize(logTransInfo);

            if (ViewModel == null)
                return;

            ViewModel.ViewModelController.OnIsAllowInvite += ViewModel_OnIsAllowInvite;
            ViewModel.ViewModelController.OnSearchResultReady += ViewModel_OnSearchResultReady;
            ViewModel.ViewModelController.OnContent += ViewModel_OnContent;
            ViewModel.ViewModelController.OnGetEmailInvitationRenderFailed += ViewModel_OnGetEmailInvitationRenderFailed;
            OnPropertyChanged(nameof(EnableSecondButton));
        }

        /// <summary>
        /// True between a new query being sent and its first result callback. This lets
        /// ViewModel_OnSearchResultReady tell a fresh search apart from later callbacks for the
        /// same query.
        /// </summary>
        private bool _isSearching = false;
        private void ViewModel_OnSearchResultReady(int count)
        {
            LogInfo("Start", "ViewModel_OnSearchResultReady");

            // A zero or negative count clears the list. On a fresh search the else branch below
            // still builds a new collection, so zero results show an empty list rather than none.
            if (count <= 0)
            {
                SearchResultContacts = null;
            }

            //案例3、点击发送邮件页面全局搜索，则异步展示结果如下
            if (!_isSearching)
            {
                // A later callback with no list showing, such as one after the user picked a
                // contact, is ignored.
                if (SearchResultContacts == null)
                    return;

                // Updates the count for the same query, then asks the current collection to load
                // the page that holds its last item.
                _searchResultContactsProvider.SetCount(count);
                SearchResultContacts.TryLoadPage(SearchResultContacts.Count - 1);
                return;
            }
            else
            {
                _isSearching = false;

                _searchResultContactsProvider.SetCount(count);
                // Replaces the collection so bindings receive a new list for the new query instead
                // of an updated old one.
                SearchResultContacts = new VirtualizingObservableCollection<IInviteSearchContact>(_searchResultContactsProvider, 10);
            }

            LogInfo("End", "ViewModel_OnSearchResultReady");
        }

        private void ViewModel_OnIsAllowInvite(bool isAllowInvite)
        {
            OnPropertyChanged(nameof(EnableSecondButton));
        }

        /// <summary>
        /// Empty text clears the results without querying. Otherwise the flag is set before search
        /// is called, so the result handler treats the next callback as a new query.
        /// </summary>
        private void SearchBar_CurrentSearch(object? sender, string e)
        {
            if (ViewModel == null)
                return;

            if(string.IsNullOrEmpty(e))
            {
                SearchResultContacts = null;
                return;
            }

            _isSearching = true;
            ViewModel.ViewModelController.search(e);
        }

        /// <summary>
        /// Searches only the current result collection, by exact string equality on EmailAddresses;
        /// returns null when no list is shown or nothing matches.
        /// </summary>
        private IInviteSearchContact? SearchBar_GetContactByEmail(string email)
        {
            if (SearchResultContacts == null)
                return null;

            var item = SearchResultContacts.Where(item => item.EmailAddresses == email).FirstOrDefault();
            if (item == null)
                return null;

            return item;
        }

        /// <summary>
        /// Limits the selection to 10 non-null contacts. Returning false tells the search bar not
        /// to add another one, after an OK-only dialog has been shown.
        /// </summary>
        private bool SearchBar_VerifyAddCheck()
        {
            //案例6.3、当输入完最后一个人后，内容不能增加，弹窗如下
            //限制10个人
            if (SearchBar.SelectedContacts.Where(contact => contact != null).Count() >= 10)
            {
                _invitePanel?.ShowDialog(I18NKeys.ToolbarInviteByEmailPeopleLimitDialogTitle,
                    I18NKeys.ToolbarInviteByEmailPeopleLimitDialogContent,
                    I18NKeys.ToolbarInviteByEmailDialogOK,
                    null,
                    null,
                    null,
                    null,
                    null);

                return false;
            }

            return true;
        }

        /// <summary>
        /// Any change to the selection hides the result list. The button is enabled only if at
        /// least one contact has a valid format: two invalid contacts give false; one valid and one
        /// invalid give true, and Invite then blocks on the invalid one.
        /// </summary>
        private void SelectedContacts_CollectionChanged(object? sender, NotifyCollectionChangedEventArgs e)
        {
            LogInfo("Start", "SelectedContacts_CollectionChanged");

            SearchResultContacts = null;

            var contacts = SearchBar.SelectedContacts.Where(contact => contact != null);
            if (!contacts.Any())
            {
                EnableSecondButton = false;
            }
            else if (contacts.Where(contact => contact != null && !contact.IsEmailFormatValid).Count() == contacts.Count())
            {
                EnableSecondButton = false;
            }
            else
            {
                EnableSecondButton = true;
            }

            LogInfo("End", "SelectedContacts_CollectionChanged");
        }

        /// <summary>
        /// Touching the results area hides the on-screen keyboard if it is showing.
        /// </summary>
        private void scrollViewer_TouchDown(object sender, TouchEventArgs e)
        {
            if(VirtualKeyboardHelper.IsVirtualKeyboardShow)
            {
                VirtualKeyboardHelper.HideVirtualKeyboard("SearchResultContactsList.TouchDown");
            }
        }

        //点击发送邀请按钮
        private bool Invite(Action action)
        {
            // Returns true only after the addresses have been handed to the controller. Both false
            // paths are described below.
            LogInfo("Start", "Invite");

            //判断
            var contacts = SearchBar.SelectedContacts.Where(contact => contact != null);
            // With no contacts the callback still runs, so the panel closes, but the result is
            // false.
            if (!contacts.Any())
            {
                action?.Invoke();
                LogInfo("End,!contacts.Any(),action?.Invoke()", "Invite");
                return false;
            }

            var count = contacts.Where(contact => contact != null && !contact.IsEmailFormatValid).Count();
            // A single invalid address blocks the whole send, and the callback is skipped so the
            // panel stays open.
            if (count > 0)
            {
                _invitePanel?.ShowDialog(I18NKeys.ToolbarInviteByEmailIncorrectEmailDialogTitle,
                    I18NKeys.ToolbarInviteByEmailIncorrectEmailDialogContent,
                    I18NKeys.ToolbarInviteByEmailDialogOK,
                    null,
                    null,
                    null,
                    null,
                    null);

                LogInfo("End,count > 0", "Invite");

                return false;
            }

            // A null address becomes an empty string; the list keeps the order of the selection.
            var emails = contacts.Select(contact => (contact != null ? contact.getEmailAddresses() : null) ?? string.Empty).ToList();

            //调用方法，发送邀请
            ViewModel?.ViewModelController?.invite(emails);

            action?.Invoke();

            LogInfo("End", "Invite");

            return true;
        }

        /// <summary>
        /// Rebuilds the clip on every resize so the rounded 16-unit corners follow the element's
        /// current size.
        /// </summary>
        private void Border_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            if (sender is FrameworkElement element)
            {
                element.Clip = new System.Windows.Media.RectangleGeometry(new System.Windows.Rect(0, 0, element.ActualWidth, element.ActualHeight), 16, 16);
            }
        }

        #region WebView渲染
        /// <summary>
        /// A pre section takes priority over body. For
        /// "&lt;body&gt;&lt;pre&gt;x&lt;/pre&gt;&lt;/body&gt;" the body pass sets the start at
        /// index 6 and the end at &lt;/body&gt;. The pre pass then moves both to wrap "x", which
        /// becomes ContentBody once trimmed.
        /// </summary>
        private void ViewModel_OnContent(string content)
        {
            LogInfo("Start", "ViewModel_OnContent");

            if(string.IsNullOrEmpty(content)) { return; }

            var startIndex = 0;
            var endIndex = 0;
            //获取body
            var tempIndex = content.IndexOf(BODY_START);
            if (tempIndex >= 0)
            {
                startIndex = tempIndex + BODY_START.Length;
                tempIndex = content.IndexOf(BODY_END);
                if (tempIndex >= 0)
                {
                    endIndex = tempIndex;
                }
            }

            //获取pre
            tempIndex = content.IndexOf(PRE_START);
            if (tempIndex >= 0)
            {
                startIndex = tempIndex + PRE_START.Length;
                tempIndex = content.IndexOf(PRE_END);
                if (tempIndex >= 0)
                {
                    endIndex = tempIndex;
                }
            }

            // No markers found, or a start tag without a matching later end tag, leaves the
            // previous ContentBody in place.
            if ((startIndex == 0 && endIndex == 0) || endIndex <= startIndex)
            {
                return;
            }

            ContentBody = content.Substring(startIndex, endIndex - startIndex).Trim();

            LogInfo("End", "ViewModel_OnContent");
        }
        #endregion

        #region 列表项点击事件
        /// <summary>
        /// Holds the row where the mouse was pressed. A release counts as a click only on that same
        /// element, so a press on one row and a release on another does nothing.
        /// </summary>
        private FrameworkElement? _searchResultContactsSelectedItem = null;
        private void Grid_PreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
            if (sender is FrameworkElement element &&
                _searchResultContactsSelectedItem == element)
            {
                if (element.DataContext is InviteContactViewModel viewModel)
                {
                    // Contacts already in the meeting cannot be selected or removed here.
                    if (viewModel.IsInMeeting)
                        return;

                    var id = viewModel.getId();
                    // Toggles by id: an id already in the selection is removed, otherwise the
                    // contact is added.
                    if (SearchBar.SelectedContacts.Any(contact => contact is not null && contact.getId() == id))
                    {
                        SearchBar.UnCheck(id);
                    }
                    else
                    {
                        SearchBar.AddCheck(viewModel);
                    }

                    // The result list closes after each toggle.
                    SearchResultContacts = null;
                }
            }
        }

        private void Grid_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            if (sender is FrameworkElement element)
            {
                _searchResultContactsSelectedItem = element;
            }
        }
        #endregion

        #region 邮件内容渲染失败 重试 逻辑
        /// <summary>
        /// Swaps the loading indicator for the failure panel that holds the retry button.
        /// </summary>
        private void ViewModel_OnGetEmailInvitationRenderFailed()
        {
            LogInfo("Start", "ViewModel_OnGetEmailInvitationRenderFailed");

            InvitationRenderFailed.Visibility = Visibility.Visible;
            EmailInvitationRenderLoadingGrid.Visibility = Visibility.Collapsed;

            LogInfo("End", "ViewModel_OnGetEmailInvitationRenderFailed");
        }

        /// <summary>
        /// Requests the template again and shows the loading state. The panels switch even when no
        /// view model exists to make the request.
        /// </summary>
        private void InvitationRenderFailedRetryButton_Click(object sender, InputDeviceEventArgs e)
        {
            LogInfo("Start", "InvitationRenderFailedRetryButton_Click");
            if (ViewModel != null)
            {
                TsRoomInviteByEmailViewModel vm = ViewModel.ViewModelController;
                vm.getEmailTemplateAsync();
                LogInfo("getEmailTemplateAsync", "InvitationRenderFailedRetryButton_Click");
            }
            InvitationRenderFailed.Visibility = Visibility.Collapsed;
            EmailInvitationRenderLoadingGrid.Visibility = Visibility.Visible;

            LogInfo("End", "InvitationRenderFailedRetryButton_Click");
        }
        #endregion
        #endregion

        #region 异步加载信令工厂分页数据方法（滚动 、页面加载） 失败话再重试
        /// <summary>
        /// Each row that loads asks the collection to load the page for its index. The request is
        /// queued on the dispatcher instead of running inside the Loaded handler.
        /// </summary>
        private void SearchResultContactsListItemGrid_Loaded(object sender, RoutedEventArgs e)
        {
            LogInfo("Start", "SearchResultContactsListItemGrid_Loaded");

            if (sender is Grid element)
            {
                if (element.DataContext is IInviteSearchContact contact)
                {
                    if (SearchResultContacts is null)
                    {
                        LogInfo("Return,SearchResultContacts is null", "SearchResultContactsListItemGrid_Loaded");
                        return;
                    }

                    var index = SearchResultContacts.IndexOf(contact);
                    Dispatcher.InvokeAsync(() =>
                    {
                        SearchResultContacts.TryLoadPage(index);
                    });

                    LogInfo("End", "SearchResultContactsListItemGrid_Loaded");
                }
            }

            LogInfo("Return", "SearchResultContactsListItemGrid_Loaded");
        }

        private void SearchResultContactsListItemGrid_Unloaded(object sender, RoutedEventArgs e)
        {
        }
        #endregion

        #region 搜索结果分页数据，重试加载
        /// <summary>
        /// Supplies data to the virtualizing collection. The count comes from SetCount, called by
        /// the search result handler, and each range is fetched from the controller on demand.
        /// </summary>
        private class SearchResultContactsProvider : IItemsProvider<IInviteSearchContact>
        {
            public SearchResultContactsProvider(InviteByEmailItem inviteByEmailItem)
            {
                _inviteByEmailItem = inviteByEmailItem;
            }

            /// <summary>
            /// Returns the value from the last SetCount call, or 0 before the first.
            /// </summary>
            public int FetchCount()
            {
                return _count;
            }

            //加载的具体内容
            public IList<IInviteSearchContact> FetchRange(int startIndex, int count)
            {
                // Returns an empty list when there is no view model or the controller returns
                // null.
                if (_inviteByEmailItem.ViewModel == null)
                    return new List<IInviteSearchContact>();

                var temp = _inviteByEmailItem.ViewModel.ViewModelController.getSearchResultList(startIndex, count);
                if (temp == null)
                    return new List<IInviteSearchContact>();

                return temp.Where(contact => contact != null)
                    .Select(contact =>
                    {
                        // Each result is wrapped with a flag that is true when its id matches any
                        // selected contact, so rows reflect the current selection.
                        if (_inviteByEmailItem.SearchBar.SelectedContacts.Where(selectedContact => selectedContact != null && selectedContact.getId() == contact.getId()).Count() > 0)
                        {
                            return new InviteContactViewModel(_inviteByEmailItem.SearchBar, contact, true);
                        }
                        else
                        {
                            return new InviteContactViewModel(_inviteByEmailItem.SearchBar, contact, false);
                        }
                    })
                    .ToList<IInviteSearchContact>();
            }

            public void SetCount(int count)
            {
                _count = count;
            }

            private InviteByEmailItem _inviteByEmailItem;
            private int _count = 0;
        }
        #endregion
    }
}
