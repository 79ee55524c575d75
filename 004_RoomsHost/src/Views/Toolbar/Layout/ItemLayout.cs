/*
 * A toolbar button that shows the meeting view layouts offered by a layout controller and keeps
 * the selected one in step with it. FirstLoaded creates the controller, subscribes to its events
 * and builds the list, and it binds the button's checked state two-way to a popup's IsOpen.
 * Backend events rebuild the list or move the selection while _isBackendUpdate is true, so those
 * changes are not sent back to the controller. A user pick goes through the SelectedItem setter
 * into SelectLayout, which asks the controller to switch and then closes the popup. Dispose
 * unsubscribes everything and cleans up the controller.
 */
namespace RoomsHost.Views.Toolbar.Layout
{
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Windows;
    using System.Windows.Data;
    using RoomsHost.Common.Enums;
    using RoomsHost.Event;
    using RoomsHost.I18N;
    using RoomsHost.UserControls.Dialog;
    using RoomsHost.Utils;
    using RoomsHost.Utils.Logger;
    using RoomsHost.ViewModels;
    using RoomsHost.ViewModels.Toolbar;
    using RoomsHost.Views.Toolbar.Items;
    using RoomsHost.Views.Toolbar.Popups;
    using DranoNex;
    using DranoNex.ViewModels;
    using RoomsHost.Tracking;
    using Logger = RoomsHost.Utils.Logger;

    /// <summary>
    /// ItemLayout
    /// </summary>
    public class ItemLayout : ItemAbstractIconTextRadioable<TemplateItemIconTextRadioButton, ToolbarViewModel>, IPopupable

    {
        /// <summary>
        /// Icon shown on the button. It starts as the generic layout icon, and SelectLayout
        /// replaces it with the selected item's icon or resets it to the generic one when the
        /// selection is null.
        /// </summary>
        private DrawingImageResourceKey _iconImageSource = DrawingImageResourceKey.ToolbarIconLayout;

        private LayoutModel _selectedItem;

        /// <summary>
        /// True only while a change that came from the controller is being applied. SelectLayout
        /// reads it to skip selectMeetingLayout and the popup close, so a backend update is not
        /// echoed back as a user request.
        /// </summary>
        private bool _isBackendUpdate = false;

        private TsViewLaoutControlViewModel _tsViewLaoutControlViewModel;

        /// <summary>
        /// Held only while ShowNoInternetDialog has it open. ShowNoInternetDialog returns early
        /// while it is set, and CloseNoInternetDialog closes and clears it.
        /// </summary>
        private IMessageDialog noInternetDialog;

        /// <summary>
        /// Held while the layout-change error dialog is showing, so CloseTsController can close it.
        /// </summary>
        private IMessageDialog selectMeetingLayoutError;

        /// <summary>
        /// LayoutItems
        /// </summary>
        public ObservableCollection<LayoutModel> LayoutItems { get; }

        /// <summary>
        /// SelectedItem
        /// </summary>
        public LayoutModel SelectedItem
        {
            get
            {
                return _selectedItem;
            }

            // The field is stored and change notification is raised before SelectLayout runs. If
            // the controller rejects a user pick, the field still holds the new item, but the icon
            // is left as it was.
            set
            {
                _selectedItem = value;
                this.OnPropertyChanged(nameof(SelectedItem));
                Logger.Log.Instance.Info($"{KeyWord},LayoutUpdate,SelectedItem,Source={(_isBackendUpdate ? "BE" : "User")},OnPropertyChanged,{_selectedItem?.LayoutType.ToString()??"Null"}");
                SelectLayout(value);
            }
        }

        public override I18NKeys I18NKey => I18NKeys.ToolbarItemTextView;

        public override DrawingImageResourceKey IconImageSource => _iconImageSource;

        public override I18NKeys I18NKeyChecked => I18NKeys.ToolbarItemTextView;

        public override DrawingImageResourceKey IconImageSourceChecked => _iconImageSource;

        public override string IsCheckedBindingName => "";

        public override string RadioGroupName => "RadioGroupPopup";

        /// <summary>
        /// Popup
        /// </summary>
        public IPopup Popup { get; private set; }

        public ItemLayout(int index)
            : base(index)
        {
            LayoutItems = new ObservableCollection<LayoutModel>();
        }

        protected override void FirstLoaded(FrameworkElement owner)
        {
            Logger.Log.Instance.Info($"{KeyWord},Start");
            base.FirstLoaded(owner);
            InitTsController();
            // The popup is created only here, so Popup is null until FirstLoaded has run.
            // SelectLayout dereferences it on a user pick.
            Popup = new PopupImpl<PopupLayout>(owner, KeyWord, this);
            Popup.PopupIsOpenChanged += PopupIsOpenChanged;
            // The two-way binding ties IsChecked to Popup.IsOpen, so checking the button opens the
            // popup, and closing the popup unchecks the button.
            Binding binding = new Binding("IsOpen");
            binding.Source = Popup;
            binding.Mode = BindingMode.TwoWay;
            BindingOperations.SetBinding(this, ItemAbstractIconTextToggleable<TemplateItemIconTextRadioButton, ToolbarViewModel>.IsCheckedProperty, binding);
            Logger.Log.Instance.Info($"{KeyWord},End");
        }

        /// <summary>
        /// Entering view mode also publishes TsViewmodeChanged. Leaving view mode publishes
        /// nothing.
        /// </summary>
        private void PopupIsOpenChanged(object sender, bool isOpene)
        {
            if (isOpene)
            {
                _tsViewLaoutControlViewModel.enterViewMode();
                RoomsEventManager.Publish(RoomsEventType.TsViewmodeChanged);
            }
            else
            {
                _tsViewLaoutControlViewModel.leaveViewMode();
            }
        }

        protected override void OnViewModelChanged()
        {
            Logger.Log.Instance.Info(KeyWord ?? "");
            base.OnViewModelChanged();
        }

        public override void Dispose()
        {
            Logger.Log.Instance.Info($"{KeyWord},Start");
            base.Dispose();

            // CleanTsController runs before the popup is disposed, so its two dialogs are closed
            // while the controller still exists.
            CleanTsController();

            if (Popup != null)
            {
                Popup.PopupIsOpenChanged -= PopupIsOpenChanged;
                Popup.Dispose();
                Popup = null;
            }

            // The binding is cleared first. ClearValue then removes any local value on IsChecked,
            // so the property falls back to its default rather than the last popup state.
            BindingOperations.ClearBinding(this, ItemAbstractIconTextToggleable<TemplateItemIconTextRadioButton, ToolbarViewModel>.IsCheckedProperty);
            this.ClearValue(ItemAbstractIconTextToggleable<TemplateItemIconTextRadioButton, ToolbarViewModel>.IsCheckedProperty);
            Logger.Log.Instance.Info($"{KeyWord},End");
        }

        private void InitTsController()
        {
            Logger.Log.Instance.Info($"{KeyWord},Start");
            _tsViewLaoutControlViewModel = new TsViewLaoutControlViewModel();
            // Every handler subscribed here is removed in CleanTsController, and the two lists
            // must be kept matching.
            _tsViewLaoutControlViewModel.OnMeetingLayoutModeChanged += OnMeetingLayoutModeChanged;
            _tsViewLaoutControlViewModel.OnSelectMeetingLayoutError += OnSelectMeetingLayoutError;
            _tsViewLaoutControlViewModel.OnViewLayoutTypeListUpdated += OnViewLayoutTypeListUpdated;
            _tsViewLaoutControlViewModel.OnNetworkConnectedStatusUpdated += OnNetworkConnectedStatusUpdated;
            // Init runs before the first UpdateLayoutItems, which queries the controller for the
            // layout list and the current layout.
            _tsViewLaoutControlViewModel.Init();

            // The initial list is treated as a backend update, so selecting the current layout
            // does not call selectMeetingLayout.
            _isBackendUpdate = true;
            UpdateLayoutItems();
            _isBackendUpdate = false;
            Logger.Log.Instance.Info($"{KeyWord},End");
        }

        private void CleanTsController()
        {
            Logger.Log.Instance.Info($"{KeyWord},Start");
            if (_tsViewLaoutControlViewModel == null)
            {
                Logger.Log.Instance.Info($"{KeyWord},Return");
                return;
            }
            // The handlers are removed before the dialogs are closed and Clean is called, so no
            // controller event reaches this item during teardown.
            _tsViewLaoutControlViewModel.OnMeetingLayoutModeChanged -= OnMeetingLayoutModeChanged;
            _tsViewLaoutControlViewModel.OnSelectMeetingLayoutError -= OnSelectMeetingLayoutError;
            _tsViewLaoutControlViewModel.OnViewLayoutTypeListUpdated -= OnViewLayoutTypeListUpdated;
            _tsViewLaoutControlViewModel.OnNetworkConnectedStatusUpdated -= OnNetworkConnectedStatusUpdated;
            CloseNoInternetDialog();
            CloseSelectMeetingLayoutErrorDialog();
            _tsViewLaoutControlViewModel.Clean();
            _tsViewLaoutControlViewModel = null;
            Logger.Log.Instance.Info($"{KeyWord},End");
        }

        protected override void OnLoadDefaultValues()
        {
            base.OnLoadDefaultValues();

            // Nothing is loaded before FirstLoaded has created the controller or after Dispose has
            // cleared it, because UpdateLayoutItems needs it.
            if (_tsViewLaoutControlViewModel == null)
            {
                return;
            }
            _isBackendUpdate = true;
            UpdateLayoutItems();
            _isBackendUpdate = false;
        }

        private void GetCurrentLayout()
        {
            Logger.Log.Instance.Info($"{KeyWord},Start");

            // Reads the layout the controller reports as active and selects the matching list
            // item. The _isBackendUpdate value in force is whatever the caller set.
            EHostMeetingLayoutType meetingLayoutType = _tsViewLaoutControlViewModel.getCurrentMeetingLayoutType();
            UpdateLayout(meetingLayoutType);
            Logger.Log.Instance.Info($"{KeyWord},GetCurrentLayout={meetingLayoutType},End");
        }

        private void OnMeetingLayoutModeChanged(EHostMeetingLayoutType meetingLayoutType)
        {
            Logger.Log.Instance.Info($"{KeyWord},OnMeetingLayoutModeChanged={meetingLayoutType},Start");
            _isBackendUpdate = true;
            UpdateLayout(meetingLayoutType);
            _isBackendUpdate = false;

            Logger.Log.Instance.Info($"{KeyWord},OnMeetingLayoutModeChanged={meetingLayoutType},End");
        }

        private void OnViewLayoutTypeListUpdated()
        {
            Logger.Log.Instance.Info($"{KeyWord},OnViewLayoutTypeListUpdated,Start");
            _isBackendUpdate = true;
            UpdateLayoutItems();
            _isBackendUpdate = false;
            Logger.Log.Instance.Info($"{KeyWord},OnViewLayoutTypeListUpdated,End");
        }

        /// <summary>
        /// Shows the error dialog. The dialog's callback rebuilds the list from the controller, so
        /// the selection goes back to the layout actually in effect.
        /// </summary>
        private void OnSelectMeetingLayoutError()
        {
            Logger.Log.Instance.Info($"{KeyWord},OnSelectMeetingLayoutError");
            ShowSelectMeetingLayoutErrorDialog();
        }

        private void ShowSelectMeetingLayoutErrorDialog()
        {
            Logger.Log.Instance.Info($"{KeyWord},Start");
            if (selectMeetingLayoutError == null)
            {
                // The callback rebuilds the list as a backend update. This reselects the
                // controller's current layout instead of the choice it refused.
                selectMeetingLayoutError = DialogUtil.GetSimpleDialog(I18NKeys.ToolbarItemLayoutCannotChangeTitle.GetLocalizationString(), I18NKeys.ToolbarItemLayoutCannotChangeContent.GetLocalizationString(), x =>
                {
                    _isBackendUpdate = true;
                    UpdateLayoutItems();
                    _isBackendUpdate = false;
                });
            }

            selectMeetingLayoutError.ShowDialog();
            // The field is cleared once ShowDialog returns, so the next error creates a fresh
            // dialog.
            selectMeetingLayoutError = null;
            Logger.Log.Instance.Info($"{KeyWord},End");
        }

        private void CloseSelectMeetingLayoutErrorDialog()
        {
            Logger.Log.Instance.Info($"{KeyWord},Start");
            if (selectMeetingLayoutError == null)
            {
                Logger.Log.Instance.Info($"{KeyWord},Return");
                return;
            }
            selectMeetingLayoutError.Close();
            selectMeetingLayoutError = null;
            Logger.Log.Instance.Info($"{KeyWord},End");
        }

        private void OnNetworkConnectedStatusUpdated(bool status)
        {
            Logger.Log.Instance.Info($"{KeyWord},OnNetworkConnectedStatusUpdated={status}");
            // The flag false shows the offline dialog, and true closes it if it is open.
            if (!status)
            {
                ShowNoInternetDialog();
            }
            else
            {
                CloseNoInternetDialog();
            }
        }

        private void ShowNoInternetDialog()
        {
            Logger.Log.Instance.Info($"{KeyWord},Start");
            // A second offline notice returns here while a dialog is still held, so only one
            // offline dialog exists at a time.
            if (noInternetDialog != null)
            {
                Logger.Log.Instance.Info($"{KeyWord},Return");
                return;
            }
            if (noInternetDialog == null)
            {
                noInternetDialog = DialogUtil.GetSimpleDialog(I18NKeys.ToolbarItemLayoutNoInternetTitle.GetLocalizationString(), I18NKeys.ToolbarItemLayoutNoInternetContent.GetLocalizationString(), x =>
                {
                    _isBackendUpdate = true;
                    UpdateLayoutItems();
                    _isBackendUpdate = false;
                });
            }

            noInternetDialog.ShowDialog();
            // The field is cleared after ShowDialog returns, so a later disconnect builds a new
            // dialog.
            noInternetDialog = null;
            Logger.Log.Instance.Info($"{KeyWord},End");
        }

        private void CloseNoInternetDialog()
        {
            Logger.Log.Instance.Info($"{KeyWord},Start");
            if (noInternetDialog == null)
            {
                Logger.Log.Instance.Info($"{KeyWord},Return");
                return;
            }
            noInternetDialog.Close();
            noInternetDialog = null;
            Logger.Log.Instance.Info($"{KeyWord},End");
        }

        private void UpdateLayout(EHostMeetingLayoutType meetingLayoutType)
        {
            Logger.Log.Instance.Info($"{KeyWord},meetingLayoutType={meetingLayoutType},Start");
            // Example: EHOST_MEETING_LAYOUT_GALLERY maps to Gallery. If Gallery is already
            // selected, the method returns without touching SelectedItem, so no notification or
            // icon refresh is raised.
            ToolbarLayoutType layoutType = GetToolbarLayoutTypeByEHostMeetingLayoutType(meetingLayoutType);
            if (SelectedItem != null && SelectedItem.LayoutType == layoutType)
            {
                Logger.Log.Instance.Warn($"{KeyWord},SelectedItem.LayoutType==layoutType,meetingLayoutType={meetingLayoutType},Return");
                return;
            }

            // The first item of that type is used. If the list has no such item, the current
            // selection is kept.
            LayoutModel item = LayoutItems.Where(x => x.LayoutType == layoutType).FirstOrDefault();
            if (item == null)
            {
                Logger.Log.Instance.Warn($"{KeyWord},Can't found {meetingLayoutType} from list,Return");
                return;
            }
            SelectedItem = item;
            Logger.Log.Instance.Info($"{KeyWord},meetingLayoutType={meetingLayoutType},End");
        }

        private void SelectLayout(LayoutModel item)
        {
            // The icon falls back to the generic layout icon when item is null. This happens when
            // UpdateLayoutItems clears the selection.
            Logger.Log.Instance.Info($"{KeyWord},isBackendUpdate={_isBackendUpdate},Input={item?.LayoutType.ToString()??"Null"},Start");
            DrawingImageResourceKey newIconImageSource = DrawingImageResourceKey.ToolbarIconLayout;
            if (item != null)
            {
                // Only a user pick is forwarded to the controller. If selectMeetingLayout returns
                // false, the method stops before closing the popup or changing the icon.
                if (!_isBackendUpdate)
                {
                    EHostMeetingLayoutType meetingLayoutType = GetEHostMeetingLayoutTypeByToolbarLayoutType(item.LayoutType);
                    bool selectMeetingLayout = _tsViewLaoutControlViewModel.selectMeetingLayout(meetingLayoutType);
                    if (!selectMeetingLayout)
                    {
                        Logger.Log.Instance.Error($"{KeyWord},isBackendUpdate={_isBackendUpdate},Input={item?.LayoutType.ToString()??"Null"},selectMeetingLayout={selectMeetingLayout},Now={_selectedItem?.LayoutType.ToString()??"Null"},Return");
                        return;
                    }
                    // The popup closes only after the controller has accepted the layout, and the
                    // IsOpen binding then unchecks the button.
                    Popup.IsOpen = false;
                }
                newIconImageSource = item.IconImageSource;
            }
            _iconImageSource = newIconImageSource;
            // Both the normal and checked icon properties return _iconImageSource, so both need
            // notifying.
            OnPropertyChanged(nameof(IconImageSource));
            OnPropertyChanged(nameof(IconImageSourceChecked));
            Logger.Log.Instance.Info($"{KeyWord},isBackendUpdate={_isBackendUpdate},Input={item?.LayoutType.ToString()??"Null"},Now={_selectedItem?.LayoutType.ToString()??"Null"},End");
        }

        public override void OnClick()
        {
            base.OnClick();
            DataTracking.Toolbar.View();
        }

        /// <summary>
        /// HIDDEN and any unlisted value both map to None, so an unknown current layout selects a
        /// None item if the list contains one.
        /// </summary>
        private ToolbarLayoutType GetToolbarLayoutTypeByEHostMeetingLayoutType(EHostMeetingLayoutType meetingLayoutType)
        {
            switch (meetingLayoutType)
            {
                case EHostMeetingLayoutType.EHOST_MEETING_LAYOUT_HIDDEN:
                    return ToolbarLayoutType.None;
                case EHostMeetingLayoutType.EHOST_MEETING_LAYOUT_GALLERY:
                    return ToolbarLayoutType.Gallery;
                case EHostMeetingLayoutType.EHOST_MEETING_LAYOUT_ACTIVESPEAKER:
                    return ToolbarLayoutType.ActiveSpeaker;
                case EHostMeetingLayoutType.EHOST_MEETING_LAYOUT_CONTENTONLY:
                    return ToolbarLayoutType.ContentOnly;
                case EHostMeetingLayoutType.EHOST_MEETING_LAYOUT_FILMSTRIP:
                    return ToolbarLayoutType.Filmstrip;
                default:
                    return ToolbarLayoutType.None;
            }
        }

        /// <summary>
        /// This is the inverse of the mapping above for the five named values. Any other value maps
        /// to HIDDEN.
        /// </summary>
        private EHostMeetingLayoutType GetEHostMeetingLayoutTypeByToolbarLayoutType(ToolbarLayoutType meetingLayoutType)
        {
            switch (meetingLayoutType)
            {
                case ToolbarLayoutType.None:
                    return EHostMeetingLayoutType.EHOST_MEETING_LAYOUT_HIDDEN;
                case ToolbarLayoutType.Gallery:
                    return EHostMeetingLayoutType.EHOST_MEETING_LAYOUT_GALLERY;
                case ToolbarLayoutType.ActiveSpeaker:
                    return EHostMeetingLayoutType.EHOST_MEETING_LAYOUT_ACTIVESPEAKER;
                case ToolbarLayoutType.Filmstrip:
                    return EHostMeetingLayoutType.EHOST_MEETING_LAYOUT_FILMSTRIP;
                case ToolbarLayoutType.ContentOnly:
                    return EHostMeetingLayoutType.EHOST_MEETING_LAYOUT_CONTENTONLY;
                default:
                    return EHostMeetingLayoutType.EHOST_MEETING_LAYOUT_HIDDEN;
            }
        }

        /// <summary>
        /// The list is always rebuilt from scratch. Selection is cleared first, then the items are
        /// recreated from the controller's list, then the current layout is selected again.
        /// </summary>
        public void UpdateLayoutItems()
        {
            // The old contents are captured before clearing, so one log line shows both the old
            // and the new list.
            string lastList = $"Last View Count:{LayoutItems.Count} List:{string.Join("|", LayoutItems.Select(p => p.LayoutType))}";
            List<EHostMeetingLayoutType> layouts = _tsViewLaoutControlViewModel.getMeetingViewLayoutTypeList();

            // Setting the selection to null before Clear keeps SelectedItem from pointing at a
            // removed item, and it resets the icon. With a null item, SelectLayout never calls the
            // controller, whatever _isBackendUpdate is.
            SelectedItem = null;
            LayoutItems.Clear();

            for (int i = 0; i < layouts.Count; i++)
            {
                // Example: the controller returns [GALLERY, ACTIVESPEAKER] with ACTIVESPEAKER
                // current. This creates Gallery and ActiveSpeaker items, and GetCurrentLayout then
                // selects ActiveSpeaker, so the button shows ToolbarIconSpeaker.
                LayoutModel model = new LayoutModel(GetToolbarLayoutTypeByEHostMeetingLayoutType(layouts[i]));
                LayoutItems.Add(model);
            }
            string newList = $"new View Count:{LayoutItems.Count} List:{string.Join("|", LayoutItems.Select(p => p.LayoutType))}";
            Logger.Log.Instance.Info($"{KeyWord},UpdateLayoutItems,{lastList},{newList}");

            // SelectedItem is null here, so UpdateLayout cannot take its "already selected" early
            // return and always looks the layout up again.
            GetCurrentLayout();
        }

        /// <summary>
        /// One entry in the layout popup, carrying its type, localized name, icon and an automation
        /// id derived from icon and selection.
        /// </summary>
        public class LayoutModel : ViewModelBase
        {
            private DrawingImageResourceKey _iconImageSource;

            private string _name = string.Empty;

            private string _automationId = string.Empty;

            private bool _isSelected;

            /// <summary>
            /// For None, the switch sets nothing, so I18NKey and IconImageSource keep their enum
            /// default values.
            /// </summary>
            public LayoutModel(ToolbarLayoutType toolbarLayoutType)
            {
                switch (toolbarLayoutType)
                {
                    case ToolbarLayoutType.Gallery:
                        I18NKey = I18NKeys.ToolbarItemLayoutGallery;
                        IconImageSource = DrawingImageResourceKey.ToolbarIconGallery;
                        break;
                    case ToolbarLayoutType.ActiveSpeaker:
                        I18NKey = I18NKeys.ToolbarItemLayoutActiveSpeaker;
                        IconImageSource = DrawingImageResourceKey.ToolbarIconSpeaker;
                        break;
                    case ToolbarLayoutType.Filmstrip:
                        I18NKey = I18NKeys.ToolbarLayoutFilmstrip;
                        IconImageSource = DrawingImageResourceKey.ToolbarIconFilmstrip;
                        break;
                    case ToolbarLayoutType.ContentOnly:
                        I18NKey = I18NKeys.ToolbarItemLayoutContentOnly;
                        IconImageSource = DrawingImageResourceKey.ToolbarIconContentOnly;
                        break;
                    case ToolbarLayoutType.None:
                        break;
                }
                // I18NKey is assigned before the binding helper runs, and IconImageSource is
                // assigned before UpdateAutomationId reads it.
                LayoutType = toolbarLayoutType;
                I18NKey.BindingExpression(this, x => x.Name);
                UpdateAutomationId();
            }

            public ToolbarLayoutType LayoutType
            {
                get;
                set;
            }
            public I18NKeys I18NKey
            {
                get;
                set;
            }
            public string Name
            {
                get => _name;
                set
                {
                    _name = value;
                    OnPropertyChanged(nameof(Name));
                }
            }

            public DrawingImageResourceKey IconImageSource
            {
                get => _iconImageSource;
                set
                {
                    _iconImageSource = value;
                    OnPropertyChanged(nameof(IconImageSource));
                }
            }

            public string AutomationId
            {
                get => _automationId;
                set
                {
                    _automationId = value;
                    OnPropertyChanged(nameof(AutomationId));
                }
            }

            /// <summary>
            /// UpdateAutomationId reads _isSelected. It relies on OnPropertyChanged(ref ...) having
            /// written the new value first, so the id tracks the selection.
            /// </summary>
            public bool IsSelected
            {
                get => _isSelected;
                set
                {
                    OnPropertyChanged(ref _isSelected, value);
                    UpdateAutomationId();
                }
            }

            /// <summary>
            /// Example: a Gallery item that is not selected gets "ToolbarIconGallery_False", and
            /// selecting it changes this to "ToolbarIconGallery_True".
            /// </summary>
            private void UpdateAutomationId()
            {
                AutomationId = $"{IconImageSource}_{_isSelected}";
            }

        }

        /// <summary>
        /// None is the first member, so it is also the type's default value. The two mapping
        /// methods above pair each member with one EHostMeetingLayoutType value.
        /// </summary>
        public enum ToolbarLayoutType
        {
            None,
            Gallery,
            ActiveSpeaker,
            Filmstrip,
            ContentOnly,
        }
    }
}
