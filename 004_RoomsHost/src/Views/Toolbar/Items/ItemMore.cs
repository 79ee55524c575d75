/*
 * Implements the More toolbar button, which opens a popup listing invite, settings and volume
 * sub-items instead of showing a panel of its own. It acts as the selector for those sub-items.
 * PanelSelectedIndex records which sub-item panel is open, mirrors that choice into the outer
 * toolbar selector, and resets when the outer selection moves elsewhere. It also passes its view
 * model to the sub-items, refreshes the list when speaker connection changes, and turns invitation
 * results into timed notifications or modal dialogs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Data;
using System.Windows.Threading;

using DranoNex;
using RoomsHost.Common.Enums;
using RoomsHost.I18N;
using RoomsHost.Tracking;
using RoomsHost.UserControls.Dialog;
using RoomsHost.Utils;
using RoomsHost.Utils.Logger;
using RoomsHost.ViewModels.Toolbar;
using RoomsHost.Views.Toolbar.Invite;
using RoomsHost.Views.Toolbar.Notifications;
using RoomsHost.Views.Toolbar.Panels;
using RoomsHost.Views.Toolbar.Popups;

namespace RoomsHost.Views.Toolbar.Items
{
    // Radio ItemMore，本身不是panel，使用弹窗选择子项目。
    public class ItemMore : ItemAbstractIconTextRadioable<TemplateItemIconTextRadioButton, ToolbarViewModel>, IItemSelectable, IPopupable, IPanelable, INotificationable
    {
        /// <summary>
        /// Live view over the owner's _moreItems that hides the volume item unless the view model
        /// reports a connected speaker. It keeps no copy, so each enumeration reflects the current
        /// state.
        /// </summary>
        public class MoreItemCollection : IEnumerable<ItemAbstract>, INotifyCollectionChanged
        {
            private readonly ItemMore _itemMore;

            public event NotifyCollectionChangedEventHandler CollectionChanged;

            public MoreItemCollection(ItemMore itemMore)
            {
                _itemMore = itemMore;
            }

            public IEnumerator<ItemAbstract> GetEnumerator()
            {
                foreach (var item in _itemMore._moreItems)
                {
                    if (item is ItemMoreVolume)
                    {
                        // A null view model counts as disconnected, so the volume item is hidden.
                        if (_itemMore.ViewModel?.SpeakerDeviceConnectStatus ?? false)
                        {
                            yield return item;
                        }
                    }
                    else
                    {
                        yield return item;
                    }
                }
            }

            IEnumerator IEnumerable.GetEnumerator()
            {
                return GetEnumerator();
            }

            public void NotifyChanged()
            {
                // Reset makes bound lists enumerate again, which re-applies the speaker filter.
                CollectionChanged?.Invoke(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
            }
        }

        private readonly List<ItemAbstract> _moreItems = new List<ItemAbstract>();

        /// <summary>
        /// Outer selector passed to the constructor; this item writes its own Index there while one
        /// of its sub-panels is open.
        /// </summary>
        private IItemSelectable _itemSelectable = null;

        public MoreItemCollection MoreItems { get; }

        public override I18NKeys I18NKey => I18NKeys.ToolbarItemTextMore;

        public override DrawingImageResourceKey IconImageSource => DrawingImageResourceKey.OCAdditionalSettingsDrawingImage;

        public override I18NKeys I18NKeyChecked => I18NKeys.ToolbarItemTextMore;

        public override DrawingImageResourceKey IconImageSourceChecked => DrawingImageResourceKey.OCAdditionalSettingsDrawingImage;

        public override string IsCheckedBindingName => "";

        public override string RadioGroupName => "RadioGroupPopup";


        /// <summary>
        /// -1 means no sub-item panel is open; any other value is an index into _moreItems.
        /// </summary>
        private int _panelSelectedIndex = -1;

        IPopup IPopupable.Popup => Popup;

        public IPopup Popup { get; private set; }

        INotification INotificationable.Notification => Notification;

        public INotification Notification { get; private set; }

        public IPanel Panel => selectedPanel;

        private IPanel selectedPanel = null;

        private EInvitationResultType _invitationResult;
        public EInvitationResultType InvitationResult
        {
            get
            {
                return _invitationResult;
            }

            set
            {
                this.OnPropertyChanged(ref _invitationResult, value, nameof(this.InvitationResult));
            }
        }

        public void InviteRetry()
        {
            ViewModel?.retrySendInviteEmail();
        }

        public event System.EventHandler PanelSelectedIndexChanged;

        /// <summary>
        /// Starts at 6 seconds, but ShowInvitationToast overwrites Interval for each result; each
        /// Tick closes the invite notification.
        /// </summary>
        private readonly System.Windows.Threading.DispatcherTimer _timer = new DispatcherTimer(DispatcherPriority.Normal) { Interval = TimeSpan.FromSeconds(6) };

        /// <summary>
        /// Holds the dialog only while it is showing, so Dispose can close it.
        /// </summary>
        private IMessageDialog _inviteEmailLimitDialog = null;

        private IMessageDialog _inviteByCompanyFailedDialog = null;


        public ItemMore(IItemSelectable itemSelectable, int index) : base(index)
        {
            // Each sub-item's index is its position in _moreItems (invite 0, settings 1, volume
            // 2). The invite and settings items get this as their selector, so their panels report
            // through PanelSelectedIndex.
            _moreItems.Add(new ItemMoreInvite(this, _moreItems.Count));
            _moreItems.Add(new ItemMoreSetting(this, _moreItems.Count));
            _moreItems.Add(new ItemMoreVolume(_moreItems.Count));

            MoreItems = new MoreItemCollection(this);

            _itemSelectable = itemSelectable;
            _timer.Tick += DelayCloseNotification;

            // Lets this item drop its sub-selection when the outer selector picks a different
            // item.
            itemSelectable.PanelSelectedIndexChanged += ItemSelectable_PanelSelectedIndexChanged;
        }

        private void ItemSelectable_PanelSelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Acts only when the outer selection has left this item while a sub-panel is still
            // marked. Because the setter below sets -1 before clearing the outer index, it raises
            // no repeat event.
            if (_itemSelectable.PanelSelectedIndex != Index && _panelSelectedIndex != -1)
            {
                _panelSelectedIndex = -1;
                PanelSelectedIndexChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        protected override void FirstLoaded(FrameworkElement owner)
        {
            base.FirstLoaded(owner);

            // Created only once the owner element exists, so Popup and Notification stay null
            // until first load and later code checks for that.
            Popup = new PopupImpl<PopupMore>(owner, KeyWord, this);
            // Two-way, so checking the button opens the popup and closing the popup unchecks the
            // button.
            Binding Binding_IsChecked = new Binding(nameof(Popup.IsOpen))
            {
                Source = Popup,
                Mode = BindingMode.TwoWay,
            };
            BindingOperations.SetBinding(this, IsCheckedProperty, Binding_IsChecked);

            Notification = new NotificationImpl<NotificationInvite>(owner, KeyWord, this);
        }

        public int PanelSelectedIndex
        {
            get
            {
                return _panelSelectedIndex;
            }

            set
            {
                // value must be a valid index into _moreItems, because -1 or a larger number makes
                // the List indexer throw. Picking an unselected panel item opens its panel,
                // picking the selected one again closes it, and picking a non-panel item clears
                // any selection.
                if (_moreItems[value] is IPanelable itemPanel)
                {
                    if (_panelSelectedIndex != value)
                    {
                        selectedPanel = itemPanel.Panel;
                        // Clearing to -1 first lets the outer selector see the old selection
                        // released before it sees Index again when moving from one sub-panel to
                        // another.
                        if (_panelSelectedIndex != -1)
                        {
                            _panelSelectedIndex = -1;
                            _itemSelectable.PanelSelectedIndex = -1;
                        }
                        _panelSelectedIndex = value;
                        _itemSelectable.PanelSelectedIndex = Index;
                        PanelSelectedIndexChanged?.Invoke(this, EventArgs.Empty);
                    }
                    else
                    {
                        // Picking the same index again acts as a toggle: the panel closes and both
                        // selectors return to -1.
                        selectedPanel = null;
                        _panelSelectedIndex = -1;
                        _itemSelectable.PanelSelectedIndex = -1;
                        PanelSelectedIndexChanged?.Invoke(this, EventArgs.Empty);
                    }
                }
                else
                {
                    selectedPanel = null;
                    if (_panelSelectedIndex != -1)
                    {
                        _panelSelectedIndex = -1;
                        PanelSelectedIndexChanged?.Invoke(this, EventArgs.Empty);
                    }
                    // The outer index is cleared only while it still points at this item, so
                    // another item's selection is left alone.
                    if (_itemSelectable.PanelSelectedIndex == Index)
                    {
                        _itemSelectable.PanelSelectedIndex = -1;
                    }
                }

                // Any choice closes the popup, which also unchecks the button through the two-way
                // binding.
                if (Popup != null)
                {
                    Popup.IsOpen = false;
                }
            }
        }

        protected override void OnViewModelChanged()
        {
            base.OnViewModelChanged();

            foreach (var item in _moreItems)
            {
                item.ViewModel = ViewModel;
            }

            //连接扬声器udpate
            if (ViewModel != null)
            {
                ViewModel.OnSpeakerDeviceConnectStatus -= ViewModel_OnSpeakerDeviceConnectStatus;
                ViewModel.OnSpeakerDeviceConnectStatus += ViewModel_OnSpeakerDeviceConnectStatus;

                //Invite result update
                ViewModel.OnInviteEmailResult -= ViewModel_OnInviteEmailResult;
                ViewModel.OnInviteEmailResult += ViewModel_OnInviteEmailResult;

                ViewModel.OnInviteCompanyResult -= ViewModel_OnInviteCompanyResult;
                ViewModel.OnInviteCompanyResult += ViewModel_OnInviteCompanyResult;
            }
        }

        /// <summary>
        /// Company invitations: success shows a toast and is tracked, failure is tracked and shown
        /// as a modal dialog, and any other result is ignored.
        /// </summary>
        private void ViewModel_OnInviteCompanyResult(EInvitationResultType errorType)
        {
            switch (errorType)
            {
                case EInvitationResultType.INVITATION_RESULT_EMAIL_OK:
                    ShowInvitationToast(errorType);
                    break;
                case EInvitationResultType.INVITATION_RESULT_SEND_SUCCESSED:
                    ShowInvitationToast(errorType);
                    DataTracking.InviteTracking.InviteByCompany(true);
                    break;
                case EInvitationResultType.INVITATION_RESULT_SEND_FAILED:
                    DataTracking.InviteTracking.InviteByCompany(false);
                    if (_inviteByCompanyFailedDialog == null)
                    {

                        _inviteByCompanyFailedDialog = DialogUtil.GetSimpleDialog(I18NKeys.ToolbarInviteByCompanyFailedDialogTitle.GetLocalizationString(), I18NKeys.ToolbarInviteByCompanyFailedDialogContent.GetLocalizationString());
                    }
                    // ShowDialog blocks until the user closes it and the field is cleared
                    // afterwards, so a non-null field means the dialog is open.
                    _inviteByCompanyFailedDialog.ShowDialog();
                    _inviteByCompanyFailedDialog = null;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Email invitations: a send failure shows its toast for 10 seconds instead of 6, a
        /// server-state failure reaches the limit dialog through ShowInvitationToast, and unlisted
        /// results do nothing.
        /// </summary>
        private void ViewModel_OnInviteEmailResult(EInvitationResultType errorType)
        {
            switch (errorType)
            {
                case EInvitationResultType.INVITATION_RESULT_EMAIL_OK:
                    ShowInvitationToast(errorType);
                    break;
                case EInvitationResultType.INVITATION_RESULT_SEND_SUCCESSED:
                    ShowInvitationToast(errorType);
                    DataTracking.InviteTracking.InviteByEmail(true);
                    break;
                case EInvitationResultType.INVITATION_RESULT_SEND_FAILED:
                    ShowInvitationToast(errorType, 10);
                    DataTracking.InviteTracking.InviteByEmail(false);
                    break;
                case EInvitationResultType.INVITATION_RESULT_SERVER_STATE_FAILED:
                    ShowInvitationToast(errorType);
                    DataTracking.InviteTracking.InviteByEmail(false);
                    break;
            }
        }

        /// <summary>
        /// Toast-type results open the notification and restart the close timer, while the
        /// server-state failure shows the modal limit dialog instead.
        /// </summary>
        private void ShowInvitationToast(EInvitationResultType invitationResultType, double displayInterval = 6)
        {
            //定时关闭
            this._timer.Interval = TimeSpan.FromSeconds(displayInterval);
            // Set first, so anything bound to InvitationResult already holds the new value when
            // the notification opens.
            InvitationResult = invitationResultType;
            switch (invitationResultType)
            {
                case EInvitationResultType.INVITATION_RESULT_EMAIL_OK:
                case EInvitationResultType.INVITATION_RESULT_SEND_SUCCESSED:
                case EInvitationResultType.INVITATION_RESULT_SEND_FAILED:
                    // Stop then Start restarts the countdown, so a new result extends the display:
                    // a 6-second toast at t=0 followed by a failure at t=4 closes at t=14.
                    this._timer.Stop();
                    if (this.Notification != null && !this.Notification.IsOpen)
                    {
                        this.Notification.IsOpen = true;
                    }
                    this._timer.Start();
                    break;
                case EInvitationResultType.INVITATION_RESULT_SERVER_STATE_FAILED:

                    if (_inviteEmailLimitDialog == null)
                    {
                        _inviteEmailLimitDialog = DialogUtil.GetSimpleDialog(I18NKeys.InviteEmailLimitTitle.GetLocalizationString(), I18NKeys.InviteEmailLimitContent.GetLocalizationString());
                    }
                    _inviteEmailLimitDialog.ShowDialog();
                    _inviteEmailLimitDialog = null;
                    break;

            }
        }

        public override void Dispose()
        {
            base.Dispose();

            if (Popup != null)
            {
                Popup.Dispose();
            }
            // Removes the popup-state binding set in FirstLoaded, so the disposed popup no longer
            // drives IsChecked.
            BindingOperations.ClearBinding(this, IsCheckedProperty);
            ClearValue(IsCheckedProperty);

            if (ViewModel != null)
            {
                ViewModel.OnSpeakerDeviceConnectStatus -= ViewModel_OnSpeakerDeviceConnectStatus;

                ViewModel.OnInviteEmailResult -= ViewModel_OnInviteEmailResult;

                ViewModel.OnInviteCompanyResult -= ViewModel_OnInviteCompanyResult;
            }

            CloseInviteEmailLimitDialog();
        }


        private void ViewModel_OnSpeakerDeviceConnectStatus(bool speakerDeviceConnectStatus)
        {
            // A speaker connecting or disconnecting changes whether the volume item passes the
            // filter, so the list is enumerated again.
            MoreItems.NotifyChanged();
        }

        private void DelayCloseNotification(object sender, EventArgs e)
        {
            if (Notification == null)
            {
                return;
            }
            this.Notification.IsOpen = false;
            return;
        }

        private void CloseInviteEmailLimitDialog()
        {
            Log.Instance.Info($"{KeyWord},Start");

            if (_inviteEmailLimitDialog == null)
            {
                Log.Instance.Info($"{KeyWord},Return");
                return;
            }

            _inviteEmailLimitDialog.Close();
            _inviteEmailLimitDialog = null;

            if (_inviteByCompanyFailedDialog == null)
            {
                Log.Instance.Info($"{KeyWord},Return");
                return;
            }

            _inviteByCompanyFailedDialog.Close();
            _inviteByCompanyFailedDialog = null;

            Log.Instance.Info($"{KeyWord},End");
        }
    }
}
