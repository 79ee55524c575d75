/*
 * Drives the invite-by-company tab of an invite panel. A query from the search bar goes to the
 * view model controller's search. The controller then reports a result count, which either builds
 * a new virtualizing list over SearchResultContactsProvider (for the first count after a query) or
 * updates the current list. The provider pulls rows from the controller on demand and marks the
 * ones already chosen in the search bar. Tapping a row toggles it in the search bar's selection,
 * and that selection enables the action button, which sends the chosen ids to the controller's
 * invite and closes the panel.
 */
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using DranoNex;
using DranoNex.ViewModels;

using RoomsHost.I18N;
using RoomsHost.Utils.DataVirtualization;
using RoomsHost.Utils.Logger;
using RoomsHost.Utils.VirtualKeyboard;
using RoomsHost.Views.Bases;

namespace RoomsHost.Views.Toolbar.Invite;

public class InviteByCompanyItemBase : RoomsViewLifecycle<RoomInviteByCompanyViewModel>
{
}

public class RoomInviteByCompanyViewModel : ViewModels.ViewModelBase<RoomsHost.Common.UIControllers.UIITsRoomInviteByCompanyViewModel>
{
}

public partial class InviteByCompanyItem : InviteByCompanyItemBase, IInviteTabItem
{
    private InvitePanel? _invitePanel;
    public I18NKeys FirstButtonTextKey => I18NKeys.ToolbarInviteByCompanyCancelButtonText;
    public bool IsShowFirstButton => true;

    public I18NKeys SecondButtonTextKey => I18NKeys.ToolbarInviteByCompanyActionButtonText;
    public bool IsShowSecondButton => true;

    public bool EnableFirstButton => true;

    /// <summary>
    /// This field records only whether any non-null contact is selected. Once a view model exists,
    /// the getter also requires the controller's IsAllowInvite.
    /// </summary>
    private bool _enableSecondButton;
    public bool EnableSecondButton
    {
        get
        {
            if (ViewModel == null)
            {
                return _enableSecondButton;
            }
            return _enableSecondButton && ViewModel.ViewModelController.IsAllowInvite;
        }
        private set
        {
            OnPropertyChanged(ref _enableSecondButton, value);
        }
    }
    public VirtualizingObservableCollection<IInviteSearchContact>? SearchResultContacts
    {
        get => _searchResultContacts;
        private set
        {
            OnPropertyChanged(ref _searchResultContacts, value);
        }
    }
    public InviteByCompanyItem()
    {
        InitializeComponent();
        // The provider keeps a reference back to this view so FetchRange can reach its view model
        // and search bar.
        _searchResultContactsProvider = new(this);
        SearchBar.CurrentSearch += SearchBar_CurrentSearch;
        SearchBar.SelectedContacts.CollectionChanged += SelectedContacts_CollectionChanged;
    }
    void IInviteTabItem.RegisterDialog(InvitePanel invitePanel)
    {
        _invitePanel = invitePanel;
    }

    void IInviteTabItem.FirstButtonClick()
    {
        LogInfo("Start", nameof(IInviteTabItem.FirstButtonClick));
        _invitePanel?.Close();
        LogInfo("End", nameof(IInviteTabItem.FirstButtonClick));
    }

    void IInviteTabItem.SecondButtonClick()
    {
        LogInfo("Start", nameof(IInviteTabItem.SecondButtonClick));
        Invite();
        LogInfo("End", nameof(IInviteTabItem.SecondButtonClick));
    }
    protected override void OnInitialize(LogTransInfo logTransInfo)
    {
        base.OnInitialize(logTransInfo);
        if (ViewModel == null)
        {
            return;
        }
        ViewModel.ViewModelController.OnIsAllowInvite += ViewModel_OnIsAllowInvite;
        ViewModel.ViewModelController.OnSearchResultReady += ViewModel_OnSearchResultReady;
        // The EnableSecondButton getter now depends on the controller's IsAllowInvite, so bindings
        // are told to read it again.
        OnPropertyChanged(nameof(EnableSecondButton));
    }
    protected override void OnViewFirstLoaded(LogTransInfo logTransInfo)
    {
        base.OnViewFirstLoaded(logTransInfo);
        if (ViewModel == null)
        {
            return;
        }
        // This marks the empty-string search as a fresh query, so its result count creates the
        // list instead of updating one that doesn't exist yet.
        _isSearching = true;
        ViewModel.ViewModelController.search(string.Empty);
    }
    protected override void OnClean(LogTransInfo logTransInfo)
    {
        base.OnClean(logTransInfo);
    }
    private void ViewModel_OnSearchResultReady(int count)
    {
        LogInfo($"count: {count}");
        // A count of zero or less drops the current list. If a fresh query is pending, the else
        // branch still builds an empty collection afterwards.
        if (count <= 0)
        {
            SearchResultContacts = null;
        }
        // A count that arrives outside a fresh query resizes the existing list and asks it to load
        // around index Count - 1.
        if (_isSearching == false)
        {
            if (SearchResultContacts == null)
            {
                return;
            }
            _searchResultContactsProvider.SetCount(count);
            LogInfo($"TryLoadPage last index: {SearchResultContacts.Count - 1}");
            SearchResultContacts.TryLoadPage(SearchResultContacts.Count - 1);
        }
        else
        {
            _isSearching = false;
            _searchResultContactsProvider.SetCount(count);
            LogInfo($"Create VirtualizingObservableCollection");
            // The first count after a query replaces the whole collection, so no rows from the
            // previous query are kept.
            SearchResultContacts = new VirtualizingObservableCollection<IInviteSearchContact>(_searchResultContactsProvider, 20);
        }
    }
    /// <summary>
    /// The EnableSecondButton getter reads IsAllowInvite each time it runs, so a change
    /// notification is all that is needed here.
    /// </summary>
    private void ViewModel_OnIsAllowInvite(bool isAllowInvite)
    {
        OnPropertyChanged(nameof(EnableSecondButton));
    }
    private void SearchBar_CurrentSearch(object? sender, string e)
    {
        if (ViewModel == null)
        {
            return;
        }
        // Calling the result handler with 0 clears the shown list first. With no query pending, it
        // sets SearchResultContacts to null and returns. With a query pending, it ends that query
        // with an empty collection before the new search starts.
        ViewModel_OnSearchResultReady(0);
        _isSearching = true;
        ViewModel.ViewModelController.search(e);
    }
    private void SelectedContacts_CollectionChanged(object? sender, NotifyCollectionChangedEventArgs e)
    {
        // Null entries in the selection are ignored, so a selection that holds only nulls disables
        // the action button.
        if (SearchBar.SelectedContacts.Where(c => c != null).Any() == false)
        {
            EnableSecondButton = false;
            return;
        }

        EnableSecondButton = true;
    }
    private void scrollViewer_TouchDown(object sender, TouchEventArgs e)
    {
        // Touching the result list hides the on-screen keyboard that the search box may have
        // opened.
        if (VirtualKeyboardHelper.IsVirtualKeyboardShow)
        {
            VirtualKeyboardHelper.HideVirtualKeyboard("SearchResultContactsList.TouchDown");
        }
    }
    private void Invite()
    {
        LogInfo("Start", nameof(Invite));
        var selectedContacts = SearchBar.SelectedContacts.Where(c => c != null);
        // When nothing is selected, the panel just closes and the controller's invite is not
        // called.
        if (selectedContacts.Any() == false)
        {
            _invitePanel?.Close();
            LogInfo("Return", nameof(Invite));
            return;
        }
        // For example, selected contacts with ids 5 and 9 produce the list [5, 9], which is passed
        // to invite.
        var inviteIds = selectedContacts.Select(c => c?.getId() ?? 0).ToList();
        ViewModel?.ViewModelController?.invite(inviteIds);
        _invitePanel?.Close();
        LogInfo("End", nameof(Invite));
    }

    private class SearchResultContactsProvider : IItemsProvider<IInviteSearchContact>
    {
        private readonly InviteByCompanyItem _inviteByCompanyItem;
        private int _count;
        public SearchResultContactsProvider(InviteByCompanyItem inviteByCompanyItem)
        {
            _inviteByCompanyItem = inviteByCompanyItem;
        }

        /// <summary>
        /// This returns the count last passed to SetCount and does not query the controller.
        /// </summary>
        public int FetchCount()
        {
            return _count;
        }

        public IList<IInviteSearchContact> FetchRange(int startIndex, int count)
        {
            Log.Instance.Info($"startIndex: {startIndex}, count: {count}");
            if (_inviteByCompanyItem.ViewModel == null)
            {
                return new List<IInviteSearchContact>();
            }
            // The controller returns the requested slice of results. A missing view model or a
            // null result gives an empty page.
            var searchResults = _inviteByCompanyItem.ViewModel.ViewModelController.getSearchResultList(startIndex, count);
            if (searchResults == null)
            {
                return new List<IInviteSearchContact>();
            }
            var searchResultContacts = searchResults.Where(contact => contact != null).Select(contact =>
            {
                // Rows are matched by id against the search bar's selection. This way, rows
                // fetched again after scrolling keep their checked state and are linked to the
                // existing selected item.
                var isSelectedContact = _inviteByCompanyItem.SearchBar.SelectedContacts.Where(selectedContact => selectedContact != null && selectedContact.getId() == contact.getId());
                if (isSelectedContact != null && isSelectedContact.Any())
                {
                    var selectedItem = isSelectedContact.First();
                    return new InviteContactViewModel(_inviteByCompanyItem.SearchBar, contact, isSelected: true, selectedItem);
                }
                return new InviteContactViewModel(_inviteByCompanyItem.SearchBar, contact, isSelected: false, null);
            }).ToList<IInviteSearchContact>();
            Log.Instance.Info($"searchResult: {searchResultContacts.Count}");
            return searchResultContacts;
        }
        public void SetCount(int count)
        {
            _count = count;
        }
    }
    private void Grid_PreviewMouseDown(object sender, MouseButtonEventArgs e)
    {
        if (sender is FrameworkElement element)
        {
            // The pressed row is remembered here. Mouse up toggles a row only when it lands on
            // that same row, so a press that ends somewhere else changes nothing.
            _searchResultContactsSelectedItem = element;
        }
    }
    private void Grid_PreviewMouseUp(object sender, MouseButtonEventArgs e)
    {
        if (sender is FrameworkElement element && _searchResultContactsSelectedItem == element && element.DataContext is InviteContactViewModel contact)
        {
            // Contacts that are already in the meeting can't be toggled.
            if (contact.IsInMeeting)
            {
                return;
            }
            var contactId = contact.getId();
            // The search bar's selection decides which way the toggle goes, and the row's
            // IsSelected is then set to match.
            var isSelectedContact = SearchBar.SelectedContacts.Any(contact => contact != null && contact.getId() == contactId);
            if (isSelectedContact)
            {
                contact.IsSelected = false;
                SearchBar.UnCheck(contactId);
            }
            else
            {
                contact.IsSelected = true;
                SearchBar.AddCheck(contact);
            }
        }
    }

    private FrameworkElement? _searchResultContactsSelectedItem;
    private bool _isSearching;
    private VirtualizingObservableCollection<IInviteSearchContact>? _searchResultContacts;
    private readonly SearchResultContactsProvider _searchResultContactsProvider;
    private void SearchResultContactsItemGrid_Loaded(object sender, RoutedEventArgs e)
    {
        if (sender is Grid element)
        {
            var contact = element.DataContext as IInviteSearchContact;
            if (contact != null)
            {
                if (SearchResultContacts == null)
                {
                    return;
                }
                // The row's position in the list tells which page to load. Loading is queued on
                // the dispatcher instead of running inside the Loaded event, and it reads
                // SearchResultContacts again in case a new query has replaced the list.
                var index = SearchResultContacts.IndexOf(contact);
                Dispatcher.InvokeAsync(() =>
                {
                    SearchResultContacts?.TryLoadPage(index);
                });
            }
        }
    }

    private void SearchResultContactsItemGrid_Unloaded(object sender, RoutedEventArgs e)
    {
    }
}
