/*
 * Shows the toolbar as a tab control whose tabs are toolbar items, one per item type, created in
 * type order. Init sets the items as ItemsSource, pushes the current DataContext to every item,
 * then follows DataContext and visibility changes; Dispose undoes this and disposes the items.
 * PanelSelectedIndex maps an item type to the tab position holding it and toggles the selection.
 * OnSelectionChanged raises PanelSelectedIndexChanged, which panels listen to. The width helpers
 * size the toolbar from its visible items, and collapsing clears the selection, closes popups and
 * anchors notifications to this control.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using RoomsHost.Utils;
using RoomsHost.Utils.Logger;
using RoomsHost.ViewModels.Toolbar;
using RoomsHost.Views.Bases;
using RoomsHost.Views.Toolbar.Items;
using RoomsHost.Views.Toolbar.Layout;
using RoomsHost.Views.Toolbar.Notifications;
using RoomsHost.Views.Toolbar.Panels;
using RoomsHost.Views.Toolbar.Popups;
using Logger = RoomsHost.Utils.Logger;

namespace RoomsHost.Views.Toolbar
{
    public class ToolbarTabControl : TabControl, IItemSelectable, IDisposable
    {
        /// <summary>
        /// With the mover and the expand arrow both shown, eight items give 77 + 108 × 8 = 941, the
        /// same value as TOOLBAR_NORMAL_WIDHT.
        /// </summary>
        public const double TOOLBAR_BASE_WIDTH = 77;
        public const double TOOLBAR_ITEM_WIDTH = 108;
        public const double TOOLBAR_NORMAL_WIDHT = 941;
        public const double TOOLBAR_WHTIEBOARD_WIDHT = 389;

        /// <summary>
        /// Prefixes log lines with the type name and hash code so that entries from separate
        /// instances can be told apart.
        /// </summary>
        public string KeyWord => $"[{GetType().Name}],HashCode:{GetHashCode()}";

        public event EventHandler PanelSelectedIndexChanged;

        private object nowViewModel = null;

        /// <summary>
        /// Items are added in enum order, and AddToolbarItem relies on that order when it puts a
        /// removed type back.
        /// </summary>
        public ToolbarTabControl()
        {
            _items.Add(CreateItem(ToolbarItemType.Audio));
            _items.Add(CreateItem(ToolbarItemType.Video));
            _items.Add(CreateItem(ToolbarItemType.Share));
            _items.Add(CreateItem(ToolbarItemType.Whiteboard));
            _items.Add(CreateItem(ToolbarItemType.Participant));
            _items.Add(CreateItem(ToolbarItemType.Layout));
            _items.Add(CreateItem(ToolbarItemType.More));
            _items.Add(CreateItem(ToolbarItemType.EndCall));
        }

        ~ToolbarTabControl()
        {
        }

        public object ViewModel => nowViewModel;

        #region 工具栏宽度计算

        /// <summary>
        /// Each mover/arrow combination adds a fixed width on top of 108 per item: 77, 63, 46 or
        /// 24. For example, two items with no mover but with the arrow give 63 + 216 = 279.
        /// </summary>
        private double CalcToolbarWidth(int itemCount, bool showMoveable = true,  bool showExpandArrow = true)
        {
            if (showMoveable && showExpandArrow)
            {
                return TOOLBAR_BASE_WIDTH + TOOLBAR_ITEM_WIDTH * itemCount;
            }
            else if (!showMoveable && showExpandArrow)
            {
                return 63.0 + TOOLBAR_ITEM_WIDTH * itemCount;
            }
            else if (showMoveable && !showExpandArrow)
            {
                return 46.0 + TOOLBAR_ITEM_WIDTH * itemCount;
            }
            else
            {
                return TOOLBAR_ITEM_WIDTH * itemCount + 24.0;
            }
        }

        /// <summary>
        /// A collapsed toolbar with an itemCount of 0 falls back to the normal width. Neither
        /// helper passes showExpandArrow, so only the 77 and 63 offsets are reached from here.
        /// </summary>
        public double GetToolbarWidth(bool isCollapsed, bool showMoveable, int itemCount = 0)
        {
            if (isCollapsed && itemCount != 0)
                return GetCollapsedWidth(itemCount, showMoveable);
            return GetNormalWidth(showMoveable);
        }
        public double GetNormalWidth(bool showMoveable)
        {
            // Count includes only visible items, so hidden items take no width.
            return CalcToolbarWidth(Count, showMoveable);
        }

        public double GetCollapsedWidth(int itemCount, bool showMoveable)
        {
            return CalcToolbarWidth(itemCount, showMoveable);
        }

        #endregion

        readonly ObservableCollection<ItemAbstract> _items = new ObservableCollection<ItemAbstract>();

        /// <summary>
        /// The enum value becomes the item's Index, which later lookups match on. Participant, More
        /// and EndCall also receive this control. Any other type returns null.
        /// </summary>
        private ItemAbstract CreateItem(ToolbarItemType toolbarItemType)
        {
            switch (toolbarItemType)
            {
                case ToolbarItemType.Audio:
                    return new ItemAudio((int)toolbarItemType);
                case ToolbarItemType.Video:
                    return new ItemVideo((int)toolbarItemType);
                case ToolbarItemType.Share:
                    return new ItemShare((int)toolbarItemType);
                case ToolbarItemType.Whiteboard:
                    return new ItemWhiteboard((int)toolbarItemType);
                case ToolbarItemType.Participant:
                    return new ItemParticipant(this, (int)toolbarItemType);
                case ToolbarItemType.Layout:
                    return new ItemLayout((int)toolbarItemType);
                case ToolbarItemType.More:
                    return new ItemMore(this,(int)toolbarItemType);
                case ToolbarItemType.EndCall:
                    return new ItemEndCall(this,(int)toolbarItemType);
            }

            return null;
        }

        /// <summary>
        /// Recomputed on every read by filtering on IsVisibled.
        /// </summary>
        public int Count => _items.Where(s => s.IsVisibled).Count();

        protected override void OnPreviewMouseRightButtonDown(MouseButtonEventArgs e)
        {
            // Marking the preview event handled keeps right-button presses from reaching the tabs
            // and their content.
            e.Handled = true;
            base.OnPreviewMouseRightButtonDown(e);
        }

        public void Init()
        {
            ItemsSource = _items;
            // The handler is called once by hand because DataContextChanged does not fire for a
            // DataContext that was set before subscribing.
            ToolbarItemList_DataContextChanged(this, new DependencyPropertyChangedEventArgs(DataContextProperty, null, DataContext));
            DataContextChanged += ToolbarItemList_DataContextChanged;
            IsVisibleChanged += ToolbarTabControl_IsVisibleChanged;
        }

        public void Dispose()
        {
            // Each item is disposed before the list is cleared, and the handlers that Init added
            // are then removed.
            foreach (ItemAbstract _item in _items)
            {
                _item.Dispose();
            }

            _items.Clear();
            DataContextChanged -= ToolbarItemList_DataContextChanged;
            IsVisibleChanged -= ToolbarTabControl_IsVisibleChanged;
        }

        private void ToolbarItemList_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Stored so that items created later by AddToolbarItem get the same view model.
            nowViewModel = e.NewValue;
            foreach (var _item in _items)
            {
                _item.ViewModel = nowViewModel;
            }
        }

        private void ToolbarTabControl_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            var newValue = e.NewValue;
            // A non-bool value is ignored. When the control is hidden, notifications are hidden
            // and every open popup is disposed.
            if (newValue is bool)
            {
                bool isVisible = (bool)newValue;
                if (isVisible == true)
                {
                    ShowNotifications();
                }
                else
                {
                    HideNotifications();
                    DisposePopups();
                }
            }
        }

        public void RemoveToolbarItem(ToolbarItemType toolbarItemType)
        {
            Logger.Log.Instance.Info($"{KeyWord},RemoveToolbarItem,ToolbarItemType={toolbarItemType},Start");
            // Items are found by type value, not by list position. A missing type is logged as an
            // error and nothing changes.
            var item = _items.Where(x => x.Index == (int)toolbarItemType).FirstOrDefault();
            if (item == null)
            {
                Logger.Log.Instance.Error($"{KeyWord},RemoveToolbarItem,ToolbarItemType={toolbarItemType},Can't find Item form ItemList,Return");
                return;
            }
            item.Dispose();
            _items.Remove(item);
            Logger.Log.Instance.Info($"{KeyWord},RemoveToolbarItem,ToolbarItemType={toolbarItemType},End");
        }

        public void AddToolbarItem(ToolbarItemType toolbarItemType)
        {
            Logger.Log.Instance.Info($"{KeyWord},AddToolbarItem,ToolbarItemType={toolbarItemType},Start");
            var isExist = _items.Where(x => x.Index == (int)toolbarItemType).FirstOrDefault();
            // A type that is already present is rejected with a warning, so each type appears at
            // most once.
            if (isExist != null)
            {
                Logger.Log.Instance.Warn($"{KeyWord},AddToolbarItem,ToolbarItemType={toolbarItemType},already exist it,Return");
                return;
            }

            var item = CreateItem(toolbarItemType);
            // The DataContext handler has already run for the existing items, so the new item
            // needs the view model assigned directly.
            item.ViewModel = nowViewModel;

            // Inserting after all items of a lower type puts the item back in its type order, even
            // when earlier types are missing.
            _items.Insert(_items.Count(x => x.Index < item.Index), item);
            Logger.Log.Instance.Info($"{KeyWord},End,ToolbarItemType={toolbarItemType},Start");
        }

        /// <summary>
        /// The item's tab is its owner: popups and badges anchor to it.
        /// </summary>
        protected override void PrepareContainerForItemOverride(DependencyObject element, object item)
        {
            // The base sets up the container before the item attaches to it.
            base.PrepareContainerForItemOverride(element, item);
            (item as ItemAbstract)?.Loaded((FrameworkElement)element);
        }

        protected override void OnSelectionChanged(SelectionChangedEventArgs e)
        {
            // Only single additions are filtered. Selecting a non-panel or disabled item returns
            // before base handling and before PanelSelectedIndexChanged, so panels are not
            // notified. Deselections and multi-item changes pass through.
            if (e.AddedItems.Count == 1)
            {
                if (e.AddedItems[0] is IPanelable == false)
                {
                    return;
                }

                if (e.AddedItems[0] is ItemAbstract one && one.IsEnabled == false)
                {
                    return;
                }
            }

            base.OnSelectionChanged(e);
            // Raised after base handling, so listeners read the updated SelectedIndex when they
            // re-check IsSelected.
            PanelSelectedIndexChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// The getter returns SelectedIndex, a list position. The setter's value is matched against
        /// each item's type Index.
        /// </summary>
        public int PanelSelectedIndex
        {
            get => SelectedIndex;
            set
            {
                var logInfo = new LogTransInfo();
                Logger.Log.Instance.Info($"Start", logInfo);

                // The current tab content implementing IRoomsViewLifecycle is cleaned first, using
                // the same log context.
                var contentPresenter = VisualTreeUtil.GetVisualChild<ContentPresenter>(this);
                if (contentPresenter != null)
                {
                    var photoLayoutTabView = VisualTreeUtil.GetChild<IRoomsViewLifecycle>(contentPresenter);
                    photoLayoutTabView?.Clean(logInfo);
                }

                var index = value;
                var arrayIndex = -1;
                // Finds the position of an enabled item of the requested type; arrayIndex stays -1
                // if that type is absent or disabled.
                for (int i = 0; i < _items.Count; i++)
                {
                    var itemAbstract = _items[i];
                    if (itemAbstract.Index == index && itemAbstract.IsEnabled)
                    {
                        arrayIndex = i;
                    }
                }

                // This acts as a toggle. For example, if Video sits at position 1 and is selected,
                // setting 1 finds position 1 and clears the selection to -1. Passing -1, an absent
                // type or a disabled type also clears it.
                if (SelectedIndex == arrayIndex || arrayIndex == -1)
                {
                    SelectedIndex = -1;
                }
                else
                {
                    SelectedIndex = arrayIndex;
                    // The selected item's type is compared with Share, so this match does not depend
                    // on the item order.
                    if (arrayIndex < _items.Count && _items[arrayIndex].Index != (int)ToolbarItemType.Share)
                    {
                        ItemAbstract itemAbstract = _items[arrayIndex];
                        // Selecting any panel other than Share asks the item's ToolbarViewModel,
                        // if it has one, to cancel sharing.
                        if (itemAbstract != null && itemAbstract.ViewModel is ToolbarViewModel toolbarViewModel)
                        {
                            toolbarViewModel.cancelShare();
                        }
                    }
                }

                Logger.Log.Instance.Info($"End", logInfo);
            }
        }

        private bool _isCollapsed;

        public void CollapseItem(bool isCollapsed)
        {
            _isCollapsed = isCollapsed;
            if (isCollapsed)
            {
                // Assigning -1 through PanelSelectedIndex never matches an item, so the selection
                // is cleared and panels are notified.
                PanelSelectedIndex = -1;
                DisposePopups();
            }

            // While collapsed, notifications are shown against this control; expanding passes null
            // instead.
            SetNotificationsToElement(isCollapsed ? this : null);
        }

        private void DisposePopups()
        {
            foreach (ItemAbstract item in _items)
            {
                if (item is IPopupable popupable)
                {
                    // Each popup is disposed in place and stays referenced by its item, which may
                    // hold a null popup.
                    popupable.Popup?.Dispose();
                }
            }
        }

        private void SetNotificationsToElement(FrameworkElement frameworkElement)
        {
            foreach (ItemAbstract item in _items)
            {
                if (item is INotificationable notificationable)
                {
                    notificationable.Notification?.ShowToElement(frameworkElement);
                }
            }
        }

        private void ShowNotifications()
        {
            foreach (var item in _items)
            {
                if (item is INotificationable notificationable)
                {
                    if (notificationable.Notification != null)
                    {
                        // Only IsVisible is changed; the element each notification is anchored to
                        // stays as it is.
                        notificationable.Notification.IsVisible = true;
                    }
                }
            }
        }

        private void HideNotifications()
        {
            foreach (ItemAbstract item in _items)
            {
                if (item is INotificationable notificationable)
                {
                    if (notificationable.Notification != null)
                    {
                        notificationable.Notification.IsVisible = false;
                    }
                }
            }
        }
    }
}
