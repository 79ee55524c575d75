/*
 * Screen-share button that switches between a share mode and a stop-share mode. ShowStopShare
 * swaps its text, icon, radio group and border brush, and sets isStopSharing. View-model events
 * and initial loading call ShowStopShare. A tap in stop mode stops the whiteboard if one is
 * running and otherwise stops the share. A tap in share mode starts sharing, or cancels the share
 * guide if isShareGuideOpened is set. External callers keep that guide flag in step through
 * ChangeButtonStatus and HideShareGuide.
 */
using CommunityToolkit.Mvvm.Input;
using RoomsHost.Common.Enums;
using RoomsHost.Event;
using RoomsHost.I18N;
using RoomsHost.Tracking;
using RoomsHost.UserControls.Dialog;
using RoomsHost.Utils;
using RoomsHost.Utils.Extension;
using RoomsHost.Utils.Logger;
using RoomsHost.ViewModels.Toolbar;
using RoomsHost.Views.Toolbar.Panels;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;

namespace RoomsHost.Views.Toolbar.Items;

/// <summary>
/// 共享按钮
/// </summary>
public class ItemShare : ItemAbstractIconTextRadioable<TemplateItemIconTextToggleButtonBlue, ToolbarViewModel>
{
    /// <summary>
    /// Text and icon come from private fields so ShowStopShare can switch them at run time.
    /// </summary>
    public override I18NKeys I18NKey => _i18NKeys;

    public override DrawingImageResourceKey IconImageSource => _iconImageSource;

    public override I18NKeys I18NKeyChecked => _i18NKeys;

    /// <summary>
    /// The checked icon is StopShare in both modes.
    /// </summary>
    public override DrawingImageResourceKey IconImageSourceChecked => DrawingImageResourceKey.StopShare;

    public override string IsCheckedBindingName => "";

    private I18NKeys _i18NKeys { get; set; } = I18NKeys.ToolbarItemTextShare;
    private DrawingImageResourceKey _iconImageSource { get; set; } = DrawingImageResourceKey.Share;

    public IPanel Panel { get; private set; }

    /// <summary>
    /// Switched to a separate group in stop mode so the button leaves the panel radio group while
    /// sharing.
    /// </summary>
    private string _radioGroupName { get; set; } = "RadioGroupPanel";

    public override string RadioGroupName => _radioGroupName;

    /// <summary>
    /// Kept in a field so Dispose can close a dialog that is still open.
    /// </summary>
    private IMessageDialog? cannotStopSharingDialog = null;

    private bool isStopSharing = false;
    private bool isShareGuideOpened = false;
    public ItemShare(int index) : base(index)
    {
        // Starts with the blue brush that matches the initial share mode.
        _borderBackground = ResourceUtil.GetSolidColorBrushResource(SolidColorBrushResourceKey.BlueSecondary80);
    }

    private Brush _borderBackground;

    public Brush BorderBackground
    {
        get { return _borderBackground; }
        set
        {
            // Raises change notification so the template's border redraws when the mode switches.
            _borderBackground = value;
            OnPropertyChanged(nameof(BorderBackground));
        }
    }

    public override void OnClick()
    {
        base.OnClick();
        Log.Instance.Debug($"[TouchShareGuide] tap share button, isStopSharing: {isStopSharing}, isShareGuideOpened: {isShareGuideOpened}");

        if (isStopSharing)
        {
            // 停止本地共享
            if (ViewModel != null)
            {
                // The whiteboard is checked first; while it runs, the tap stops only the
                // whiteboard and leaves the button mode untouched.
                if (ViewModel.IsWhiteboardStarted)
                {
                    ViewModel.stopWhiteBoard();
                    Log.Instance.Warn(KeyWord + " <Whiteboard> stop whiteboard by share button.");
                }
                else 
                {
                    // The button is reset to share mode before stopShare is called, so the UI
                    // changes immediately. A later OnShowStopScreenSharingError puts it back into
                    // stop mode.
                    ShowStopShare(false);
                    ViewModel.stopShare();
                }
            }

            DataTracking.Toolbar.StopSharing();
            // Returns here so a stop tap never falls through into starting a new share.
            return;
        }

        if (!isShareGuideOpened)
        {
            ViewModel?.startShare();
            DataTracking.Toolbar.ScreenSharing();
        }
        else
        {
            // A second tap while the guide is open closes the guide instead of starting another
            // share.
            ViewModel?.cancelShare();
        }
    }

    public override void Dispose()
    {
        base.Dispose();
        // Both the binding and any local value are cleared so IsChecked stops holding state after
        // disposal.
        BindingOperations.ClearBinding(this, IsCheckedProperty);
        ClearValue(IsCheckedProperty);
        if (ViewModel != null)
        {
            ViewModel.OnShareScreenButtonTextUpdate -= ViewModel_OnShareScreenButtonTextUpdate;
            ViewModel.OnShowStopScreenSharingError -= ViewModel_OnShowStopScreenSharingError;
        }
        cannotStopSharingDialog?.Close();
        cannotStopSharingDialog = null;
    }

    protected override void OnViewModelChanged()
    {
        base.OnViewModelChanged();

        if (ViewModel != null)
        {
            // Removing the handler before adding it keeps it from being attached twice when
            // OnViewModelChanged runs more than once with the same view model.
            ViewModel.OnShareScreenButtonTextUpdate -= ViewModel_OnShareScreenButtonTextUpdate;
            ViewModel.OnShareScreenButtonTextUpdate += ViewModel_OnShareScreenButtonTextUpdate;
            ViewModel.OnShowStopScreenSharingError -= ViewModel_OnShowStopScreenSharingError;
            ViewModel.OnShowStopScreenSharingError += ViewModel_OnShowStopScreenSharingError;
            // Applies the current mode from the new view model straight away.
            ShowStopShare(ViewModel.isShowStopShareText());
        }
    }

    protected override void OnLoadDefaultValues()
    {
        base.OnLoadDefaultValues();
        // Reapplies the mode on default loading and assumes ViewModel is already set.
        ShowStopShare(ViewModel.isShowStopShareText());
    }

    private void ViewModel_OnShowStopScreenSharingError()
    {
        Log.Instance.Debug($"[TouchShareGuide] OnShowStopScreenSharingError");
        // Overwrites any earlier dialog reference, so Dispose can only close the most recent
        // dialog.
        cannotStopSharingDialog = DialogUtil.GetSimpleDialog(I18NKeys.ToolbarShareGuideCanNotStopSharingTitle.GetLocalizationString(),
            I18NKeys.NoInternetConnectionMessage.GetLocalizationString());
        cannotStopSharingDialog?.ShowDialog();

        // Returns to stop mode because the failed stop means sharing is still active.
        ShowStopShare(true);
    }

    // 共享按钮文案刷新
    private void ViewModel_OnShareScreenButtonTextUpdate(bool isStop)
    {
        Log.Instance.Debug($"[TouchShareGuide] OnShareScreenButtonTextUpdate, isStop: {isStop}");
        ShowStopShare(isStop);
    }

    // share 按钮变为 stop share 按钮
    private void ShowStopShare(bool isStop)
    {
        Log.Instance.Info($"[ItemShare] entrance, isstop:{isStop}");
        if (isStop)
        {
            _i18NKeys = I18NKeys.ToolbarItemTextStopShare;
            _radioGroupName = "RadioGroupStopShare";
            BorderBackground = ResourceUtil.GetSolidColorBrushResource(SolidColorBrushResourceKey.RedSecondary80);
            _iconImageSource = DrawingImageResourceKey.StopShare;
            isStopSharing = true;
        }
        else
        {
            _i18NKeys = I18NKeys.ToolbarItemTextShare;
            _radioGroupName = "RadioGroupPanel";
            BorderBackground = ResourceUtil.GetSolidColorBrushResource(SolidColorBrushResourceKey.BlueSecondary80);
            _iconImageSource = DrawingImageResourceKey.Share;
            isStopSharing = false;

            IsChecked = false;  // 强行修改 radioGrouop 避免 selected 状态一直存在
        }
        // RadioGroupName and IconImageSource read private fields, so their change is announced by
        // hand; the text keys are refreshed through the base update calls.
        OnPropertyChanged(nameof(RadioGroupName));
        OnPropertyChanged(nameof(IconImageSource));

        UpdateI18NKey();
        UpdateI18NKeyChecked();
    }

    public void ChangeButtonStatus(bool isOpened)
    {
        // Ignored in stop mode, so the guide cannot flip IsChecked during an active share.
        if (isStopSharing)
            return;

        isShareGuideOpened = isOpened;
        IsChecked = isOpened;
    }

    public void HideShareGuide()
    {
        // Acts only when the guide is open in share mode. Otherwise it does nothing and leaves the
        // flag unchanged.
        if (!isStopSharing && isShareGuideOpened)
        {
            ViewModel?.cancelShare();
            IsChecked = false;
        }
    }

}
