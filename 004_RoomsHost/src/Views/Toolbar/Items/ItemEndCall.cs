/*
 * A toolbar button that ends or leaves a meeting. Its label shows End for a host or moderator and
 * Leave for everyone else, and the role comes from the ToolbarViewModel. IsChecked is bound
 * two-way to a leave-meeting popup that is created on first load. The view model's events can open
 * that popup or switch to the assign-moderator panel. OnEndMeeting shows a confirmation dialog,
 * and the dialog's callback calls endMeeting on the view model.
 */
using DranoNex.ViewModels;
using RoomsHost.Common.Enums;
using RoomsHost.I18N;
using RoomsHost.Tracking;
using RoomsHost.Utils;
using RoomsHost.UserControls.Dialog;
using RoomsHost.ViewModels;
using RoomsHost.Views.Toolbar.AssignModerator;
using RoomsHost.Views.Toolbar.Panels;
using RoomsHost.Views.Toolbar.Popups;
using System.Windows;
using System.Windows.Data;
using Logger = RoomsHost.Utils.Logger;

namespace RoomsHost.Views.Toolbar.Items;
public class ItemEndCall : ItemAbstractIconTextRadioable<TemplateItemIconTextRadioButton, ViewModels.Toolbar.ToolbarViewModel>, IPopupable, IPanelable
{
    /// <summary>
    /// Holds the confirmation dialog only while ShowConfirmEndMeetingEveryoneDialog is running. It
    /// is null the rest of the time, so CloseConfirmEndMeetingEveryoneDialog returns early when no
    /// dialog is up.
    /// </summary>
    private IMessageDialog confirmEndMeetingEveryoneDialog;

    public override I18NKeys I18NKey => _i18NKeys;
    /// <summary>
    /// One backing field serves both I18NKey and I18NKeyChecked, so the label stays the same
    /// whether or not the item is checked. UpdateIsHostOrModerator switches it.
    /// </summary>
    private I18NKeys _i18NKeys = I18NKeys.ToolbarItemTextEnd;
    public override DrawingImageResourceKey IconImageSource => DrawingImageResourceKey.ToolbarEndPhoneRoundIconPath;
    public override I18NKeys I18NKeyChecked => _i18NKeys;
    public override DrawingImageResourceKey IconImageSourceChecked => DrawingImageResourceKey.ToolbarEndPhoneSquareIconPath;
    /// <summary>
    /// Empty path, so IsChecked is not bound to the view model. FirstLoaded binds it to
    /// Popup.IsOpen instead.
    /// </summary>
    public override string IsCheckedBindingName => "";
    public override string RadioGroupName => "RadioGroupPopup";
    /// <summary>
    /// Stays null until Loaded has run FirstLoaded. The handlers that set Popup.IsOpen expect the
    /// item to be loaded already.
    /// </summary>
    public IPopup Popup { get; private set; }
    public IPanel Panel { get; }

    /// <summary>
    /// Gives false when there is no view model.
    /// </summary>
    public bool IsBreakoutRoom => ViewModel?.IsBreakoutRoom ?? false;

    public ItemEndCall(IItemSelectable itemSelectable, int index) : base(index)
    {
        Panel = new PanelImpl<AssignModeratorMain>(this, itemSelectable, index);
    }

    protected override void FirstLoaded(FrameworkElement owner)
    {
        base.FirstLoaded(owner);
        // The popup needs the owner element, which only exists after Loaded. That is why it is
        // made here and not in the constructor.
        Popup = new PopupImpl<PopupLeaveMeeting>(owner, KeyWord, this);
        // Two-way: checking the item opens the popup, and closing the popup unchecks the item.
        Binding bindingOpen = new(nameof(IPopup.IsOpen))
        {
            Source = Popup,
            Mode = BindingMode.TwoWay
        };
        BindingOperations.SetBinding(this, IsCheckedProperty, bindingOpen);
    }

    protected override void OnViewModelChanged()
    {
        base.OnViewModelChanged();
        if (ViewModel != null)
        {
            // Reads the current role right away, so the label is correct before any
            // OnIsHostOrModerator event arrives.
            bool isHostOrModerator = ViewModel.getIsHostOrModerator();
            UpdateIsHostOrModerator(isHostOrModerator);

            // Removing each handler before adding it keeps a single subscription when the same
            // view model is assigned more than once.
            ViewModel.OnShowLeaveMeetingDialog -= ViewModel_OnShowLeaveMeetingDialog;
            ViewModel.OnShowLeaveMeetingDialog += ViewModel_OnShowLeaveMeetingDialog;
            ViewModel.OnShowAssignModeratorView -= ViewModel_OnShowAssignModeratorView;
            ViewModel.OnShowAssignModeratorView += ViewModel_OnShowAssignModeratorView;
            ViewModel.OnIsHostOrModerator -= ViewModel_OnIsHostOrModerator;
            ViewModel.OnIsHostOrModerator += ViewModel_OnIsHostOrModerator;
        }
    }

    protected override void OnLoadDefaultValues()
    {
        base.OnLoadDefaultValues();
        if(ViewModel == null)
        {
            return;
        }

        bool isHostOrModerator = ViewModel.getIsHostOrModerator();
        UpdateIsHostOrModerator(isHostOrModerator);
    }

    private void ViewModel_OnIsHostOrModerator(bool isHostOrModerator)
    {
        Logger.Log.Instance.Info($"{KeyWord},{nameof(isHostOrModerator)}={isHostOrModerator},Start");
        UpdateIsHostOrModerator(isHostOrModerator);
        Logger.Log.Instance.Info($"{KeyWord},{nameof(isHostOrModerator)}={isHostOrModerator},End");
    }
    
    private void ViewModel_OnShowAssignModeratorView()
    {
        Logger.Log.Instance.Info($"{KeyWord},Start");
        // Closes the leave popup before selecting the panel, so the two are not shown at the same
        // time.
        Popup.IsOpen = false;
        Panel.IsSelected = true;
        Logger.Log.Instance.Info($"{KeyWord},End");
    }

    private void ViewModel_OnShowLeaveMeetingDialog()
    {
        Logger.Log.Instance.Info($"{KeyWord},Start");
        Popup.IsOpen = true;
        Logger.Log.Instance.Info($"{KeyWord},End");
    }

    /// <summary>
    /// true sets ToolbarItemTextEnd and false sets ToolbarItemTextLeave. Both update calls then
    /// refresh the unchecked and checked labels from the shared field.
    /// </summary>
    private void UpdateIsHostOrModerator(bool isHostOrModerator)
    {
        Logger.Log.Instance.Info($"{KeyWord},{nameof(isHostOrModerator)}={isHostOrModerator},Start");
        if (isHostOrModerator)
        {
            _i18NKeys = I18NKeys.ToolbarItemTextEnd;
        }
        else
        {
            _i18NKeys = I18NKeys.ToolbarItemTextLeave;
        }
        UpdateI18NKey();
        UpdateI18NKeyChecked();
        Logger.Log.Instance.Info($"{KeyWord},{nameof(isHostOrModerator)}={isHostOrModerator},End");
    }

    public override void Dispose()
    {
        Logger.Log.Instance.Info($"{KeyWord},Start");
        base.Dispose();
        Popup?.Dispose();
        // Removes the two-way link, so the disposed popup no longer drives IsChecked.
        BindingOperations.ClearBinding(this, IsCheckedProperty);
        ClearValue(IsCheckedProperty);
        if (ViewModel != null)
        {
            ViewModel.OnShowLeaveMeetingDialog -= ViewModel_OnShowLeaveMeetingDialog;
            ViewModel.OnShowAssignModeratorView -= ViewModel_OnShowAssignModeratorView;
            CloseConfirmEndMeetingEveryoneDialog();
        }
        Logger.Log.Instance.Info($"{KeyWord},End");
    }

    /// <summary>
    /// Non-hosts are tracked as leaving here. tryToLeaveMeeting on the view model decides what
    /// happens next for every role.
    /// </summary>
    public override void OnClick()
    {
        Logger.Log.Instance.Info($"{KeyWord},Start");
        base.OnClick();
        if (ViewModel == null)
        {
            Logger.Log.Instance.Info($"{KeyWord},return");
            return;
        }
        if (!ViewModel.IsHostOrModerator)
        {
            DataTracking.Toolbar.LeaveMeeting();
        }
        ViewModel.tryToLeaveMeeting();
        Logger.Log.Instance.Info($"{KeyWord},End");
    }

    public void OnLeaveMeeting()
    {
        Logger.Log.Instance.Info($"{KeyWord},Start");
        if (ViewModel == null)
        {
            Logger.Log.Instance.Info($"{KeyWord},return");
            return;
        }
        DataTracking.Toolbar.LeaveMeeting();
        ViewModel.leaveMeeting();
        Logger.Log.Instance.Info($"{KeyWord},End");
    }

    public void OnEndMeeting()
    {
        Logger.Log.Instance.Info($"{KeyWord},Start");
        if (ViewModel == null)
        {
            Logger.Log.Instance.Info($"{KeyWord},return");
            return;
        }
        // Tracked before the dialog is shown, so this is counted whether the user confirms or
        // cancels.
        DataTracking.Toolbar.EndMeeting();
        ShowConfirmEndMeetingEveryoneDialog();
        Logger.Log.Instance.Info($"{KeyWord},End");
    }

    private void ShowConfirmEndMeetingEveryoneDialog()
    {
        Logger.Log.Instance.Info($"{KeyWord},Start");
        // Always true on entry, because the field is reset to null after each showing. A new
        // dialog is built for every call.
        if (confirmEndMeetingEveryoneDialog == null)
        {
            confirmEndMeetingEveryoneDialog = DialogUtil.GetConfirmDialog(
                I18NKeys.ToolbarAssignModeratorItemButtonEndMeetingEveryoneDialogTitle,
                I18NKeys.ToolbarAssignModeratorItemButtonEndMeetingEveryoneDialogContent,
                I18NKeys.ToolbarAssignModeratorItemButtonEndMeetingEveryoneDialogButtonCancel,
                I18NKeys.ToolbarAssignModeratorItemButtonEndMeetingEveryoneDialogButtonEndmeeting,
                (isPrimaryButton) =>
                {
                    // Only a false argument reaches endMeeting. A true argument just logs the
                    // cancel choice.
                    if (isPrimaryButton)
                    {
                        Logger.Log.Instance.Info($"{KeyWord},User Select ButtonCancel");
                        //User Select Left Cancel Button
                    }
                    else
                    {
                        Logger.Log.Instance.Info($"{KeyWord},User Select Endmeetin");
                        //User Select ButtonEnd Meeting
                        ViewModel.endMeeting();

                    }
                });
        }
        confirmEndMeetingEveryoneDialog.ShowDialog();
        // Reset after ShowDialog returns, so Dispose closes the dialog only while it is still
        // being shown.
        confirmEndMeetingEveryoneDialog = null;
        Logger.Log.Instance.Info($"{KeyWord},End");
    }

    private void CloseConfirmEndMeetingEveryoneDialog()
    {
        Logger.Log.Instance.Info($"{KeyWord},Start");
        if (confirmEndMeetingEveryoneDialog == null)
        {
            Logger.Log.Instance.Info($"{KeyWord},Return");
            return;
        }
        confirmEndMeetingEveryoneDialog.Close();
        confirmEndMeetingEveryoneDialog = null;
        Logger.Log.Instance.Info($"{KeyWord},End");
    }

}
