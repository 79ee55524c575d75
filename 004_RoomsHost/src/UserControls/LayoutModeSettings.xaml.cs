/*
 * Keeps one display's meeting and sharing layout selections, titles and thumbnail settings in step
 * with a per-display layout view model from the layout settings service. The view model is loaded
 * when display info is bound, and replaced whenever the service controller raises a mode or
 * thumbnail update for this control's DeviceId; events for other displays are dropped. Each update
 * reads both layout infos, then on the UI thread sets the two mode dependency properties and
 * refreshes both sets of thumbnail properties. A mode change fires a property callback that swaps
 * the localized title key and refreshes that view's thumbnails.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using RoomsHost.Common.Enums;
using RoomsHost.I18N;
using RoomsHost.Service;
using RoomsHost.Utils;
using RoomsHost.Utils.Logger;
using RoomsHost.Views.Bases;
using Ixvalin;
using Ixvalin.Controllers;

namespace RoomsHost.UserControls;

/// <summary>
/// Bind layout mode settings with the layout settings view model.
/// </summary>
public partial class LayoutModeSettings : RoomsUserControl
{
    /// <summary>
    /// Last view model stored by OnViewFirstLoaded or accepted by UpdateLayoutMode; while it is
    /// null, UpdateThumbnailProperties does nothing.
    /// </summary>
    private Ixvalin.ILayoutModeViewModel _layoutModeViewModel;
    /// <summary>
    /// Title keys last chosen by the mode callbacks; they start at the keys for the dependency
    /// property defaults, Gallery and SharingContent.
    /// </summary>
    private I18NKeys _meetingTitleI18NKey = I18NKeys.LayoutModeMeetingGallery;
    private I18NKeys _sharingTitleI18NKey = I18NKeys.LayoutModeSharingContent;

    /// <summary>
    /// Log prefix naming the monitor one-based: DisplayIndex 0 gives "[LayoutMode][Monitor_1]"
    /// followed by the base keyword.
    /// </summary>
    public override string KeyWord
    {
        get { return $"[LayoutMode][Monitor_{DisplayIndex + 1}]{base.KeyWord}"; }
    }

    #region Dependency Properties for XAML binding

    /// <summary>
    /// Meeting and sharing modes are the only properties registered with change callbacks; WPF
    /// invokes a callback only when the new value differs from the old one, so setting the same
    /// mode again does not refresh the title.
    /// </summary>
    public static readonly DependencyProperty MeetingModeProperty =
        DependencyProperty.Register(nameof(MeetingMode), typeof(LayoutModeEnum), typeof(LayoutModeSettings),
            new PropertyMetadata(LayoutModeEnum.Gallery, OnMeetingModeChanged));

    public static readonly DependencyProperty SharingModeProperty =
        DependencyProperty.Register(nameof(SharingMode), typeof(LayoutModeEnum), typeof(LayoutModeSettings),
            new PropertyMetadata(LayoutModeEnum.SharingContent, OnSharingModeChanged));

    /// <summary>
    /// The six thumbnail properties carry no callbacks; UpdateThumbnailProperties is what writes
    /// them.
    /// </summary>
    public static readonly DependencyProperty MeetingShowThumbnailProperty =
        DependencyProperty.Register(nameof(MeetingShowThumbnail), typeof(bool), typeof(LayoutModeSettings), new PropertyMetadata(false));

    public static readonly DependencyProperty MeetingThumbnailPositionProperty =
        DependencyProperty.Register(nameof(MeetingThumbnailPosition), typeof(EIconPosition), typeof(LayoutModeSettings), new PropertyMetadata(EIconPosition.Default));

    public static readonly DependencyProperty MeetingThumbnailSizeProperty =
        DependencyProperty.Register(nameof(MeetingThumbnailSize), typeof(EIconSize), typeof(LayoutModeSettings), new PropertyMetadata(EIconSize.Default));

    public static readonly DependencyProperty SharingShowThumbnailProperty =
        DependencyProperty.Register(nameof(SharingShowThumbnail), typeof(bool), typeof(LayoutModeSettings), new PropertyMetadata(false));

    public static readonly DependencyProperty SharingThumbnailPositionProperty =
        DependencyProperty.Register(nameof(SharingThumbnailPosition), typeof(EIconPosition), typeof(LayoutModeSettings), new PropertyMetadata(EIconPosition.Default));

    public static readonly DependencyProperty SharingThumbnailSizeProperty =
        DependencyProperty.Register(nameof(SharingThumbnailSize), typeof(EIconSize), typeof(LayoutModeSettings), new PropertyMetadata(EIconSize.Default));

    /// <summary>
    /// Meeting layout mode enum value exposed for XAML binding.
    /// </summary>
    public LayoutModeEnum MeetingMode
    {
        get => (LayoutModeEnum)GetValue(MeetingModeProperty);
        set => SetValue(MeetingModeProperty, value);
    }
    
    /// <summary>
    /// Sharing layout mode enum value exposed for XAML binding.
    /// </summary>
    public LayoutModeEnum SharingMode
    {
        get => (LayoutModeEnum)GetValue(SharingModeProperty);
        set => SetValue(SharingModeProperty, value);
    }
    
    /// <summary>
    /// Whether the meeting layout preview should show thumbnail.
    /// </summary>
    public bool MeetingShowThumbnail
    {
        get => (bool)GetValue(MeetingShowThumbnailProperty);
        set => SetValue(MeetingShowThumbnailProperty, value);
    }
    
    /// <summary>
    /// Meeting layout thumbnail position exposed for XAML binding.
    /// </summary>
    public EIconPosition MeetingThumbnailPosition
    {
        get => (EIconPosition)GetValue(MeetingThumbnailPositionProperty);
        set => SetValue(MeetingThumbnailPositionProperty, value);
    }
    
    /// <summary>
    /// Meeting layout thumbnail size exposed for XAML binding.
    /// </summary>
    public EIconSize MeetingThumbnailSize
    {
        get => (EIconSize)GetValue(MeetingThumbnailSizeProperty);
        set => SetValue(MeetingThumbnailSizeProperty, value);
    }
    
    /// <summary>
    /// Whether the sharing layout preview should show thumbnail.
    /// </summary>
    public bool SharingShowThumbnail
    {
        get => (bool)GetValue(SharingShowThumbnailProperty);
        set => SetValue(SharingShowThumbnailProperty, value);
    }
    
    /// <summary>
    /// Sharing layout thumbnail position exposed for XAML binding.
    /// </summary>
    public EIconPosition SharingThumbnailPosition
    {
        get => (EIconPosition)GetValue(SharingThumbnailPositionProperty);
        set => SetValue(SharingThumbnailPositionProperty, value);
    }
    
    /// <summary>
    /// Sharing layout thumbnail size exposed for XAML binding.
    /// </summary>
    public EIconSize SharingThumbnailSize
    {
        get => (EIconSize)GetValue(SharingThumbnailSizeProperty);
        set => SetValue(SharingThumbnailSizeProperty, value);
    }

    /// <summary>
    /// A plain property, not a dependency property: the setter goes through the base
    /// OnPropertyChanged with its backing field.
    /// </summary>
    public string MeetingLayoutTitle
    {
        get { return _meetingTitleText; }
        set { OnPropertyChanged(ref _meetingTitleText, value); }
    }

    /// <summary>
    /// Starts as the text of the Gallery key, matching the MeetingMode default, so the title is
    /// right even when the meeting mode stays Gallery and the callback never runs.
    /// </summary>
    private string _meetingTitleText = I18NKeys.LayoutModeMeetingGallery.GetLocalizationString();

    public string SharingLayoutTitle
    {
        get { return _sharingTitleText; }
        set { OnPropertyChanged(ref _sharingTitleText, value); }
    }

    /// <summary>
    /// Starts as the text of the SharingContent key, matching the SharingMode default, for the same
    /// reason.
    /// </summary>
    private string _sharingTitleText = I18NKeys.LayoutModeSharingContent.GetLocalizationString();
    
    #endregion
    
    #region Ctor.
    public LayoutModeSettings()
    {
        InitializeComponent();
    }
    
    /// <summary>
    /// Load the layout mode view model once the display info is bound.
    /// </summary>
    /// <param name="deviceId"></param>
    /// <param name="logTransInfo"></param>
    protected override void OnBindDisplayInfo(LogTransInfo logTransInfo, string deviceId)
    {
        // The base call comes first; the load below then uses DeviceId to fetch this display's
        // view model, so the model is loaded at bind time.
        base.OnBindDisplayInfo(logTransInfo: logTransInfo, deviceId: deviceId);
        OnViewFirstLoaded(logTransInfo: logTransInfo);
    }

    #endregion

    #region Init and Clean

    /// <summary>
    /// Initialize and register events.
    /// </summary>
    /// <param name="logTransInfo"></param>
    protected override void OnInitialize(LogTransInfo logTransInfo)
    {
        base.OnInitialize(logTransInfo: logTransInfo);
        // Every instance of this control subscribes to the same controller events, which is why
        // the handlers filter on displayId.
        ServiceCenter.LayoutModeSettingsService.Controller.OnLayoutModeUpdated +=
            OnLayoutModeUpdated;
        ServiceCenter.LayoutModeSettingsService.Controller.OnLayoutThumbnailUpdated +=
            OnLayoutThumbnailUpdated;
    }

    /// <summary>
    /// De-initialize and un-register events.
    /// </summary>
    /// <param name="logTransInfo"></param>
    protected override void OnClean(LogTransInfo logTransInfo)
    {
        // Handlers are removed before the base clean-up so the controller stops calling into this
        // control and no longer holds delegates that reference it.
        ServiceCenter.LayoutModeSettingsService.Controller.OnLayoutThumbnailUpdated -=
            OnLayoutThumbnailUpdated;
        ServiceCenter.LayoutModeSettingsService.Controller.OnLayoutModeUpdated -=
            OnLayoutModeUpdated;
        base.OnClean(logTransInfo: logTransInfo);
    }

    #endregion

    #region Callback methods

    /// <summary>
    /// A thumbnail update takes the same path as a mode update, since UpdateLayoutMode refreshes
    /// the modes and the thumbnails of both views together.
    /// </summary>
    private void OnLayoutThumbnailUpdated(ILayoutModeViewModel viewModel, string displayId)
    {
        var trans = new LogTransInfo();
        LogInfo(logMessage: $"Start, layout thumbnail updated for Display:{displayId} with: {viewModel?.GetHashCode()}",
            logTransInfo: trans,
            caller: nameof(OnLayoutThumbnailUpdated));
        // refresh the mode stored 
        OnLayoutModeUpdated(viewModel: viewModel, displayId: displayId);
        LogInfo(logMessage: "End, layout thumbnail updated", logTransInfo: trans,
            caller: nameof(OnLayoutThumbnailUpdated));
    }

    /// <summary>
    /// Only update view model.
    /// </summary>
    /// <param name="viewModel"></param>
    /// <param name="displayId"></param>
    private void OnLayoutModeUpdated(ILayoutModeViewModel viewModel, string displayId)
    {
        // A fresh transaction groups this handler's log lines; the update below is given a
        // separate new one.
        var logTrans = new LogTransInfo();
        LogInfo(logMessage: $"Start, layout mode view model updated for Display:{displayId} with: {viewModel?.GetHashCode()}",
                logTransInfo: logTrans, caller: nameof(OnLayoutModeUpdated));

        // Ignore the setting changed from other display.
        if (displayId != DeviceId)
        {
            // String inequality is ordinal, so a null displayId is rejected as well unless
            // DeviceId is also null.
            LogWarn(logMessage: $"Return, not the display we care about. Current Display:{DeviceId}, target Display:{displayId}",
                logTransInfo: logTrans, caller: nameof(OnLayoutModeUpdated));
            return;
        }

        LogInfo(logMessage: "updating layout mode view model", logTransInfo: logTrans, caller: nameof(OnLayoutModeUpdated));
        UpdateLayoutMode(layoutModeViewModel: viewModel, transInfo: new LogTransInfo());
        LogInfo(logMessage: "End, layout mode view model updated", logTransInfo: logTrans, caller: nameof(OnLayoutModeUpdated));
    }
    #endregion

    #region Bind data
    /// <summary>
    /// Also called directly from OnBindDisplayInfo; each call fetches the view model for the
    /// current DeviceId again and replaces the stored one.
    /// </summary>
    protected override void OnViewFirstLoaded(LogTransInfo logTransInfo)
    {
        base.OnViewFirstLoaded(logTransInfo: logTransInfo);
        LogInfo(logMessage: "Loading layout mode view model", logTransInfo: logTransInfo, caller: nameof(OnViewFirstLoaded));
        
        // Load the LayoutModeViewModel from service
        _layoutModeViewModel = ServiceCenter.LayoutModeSettingsService.GetLayoutModeViewModel(DeviceId);
        
        // If the service returns null, the field is already null here and UpdateLayoutMode only
        // logs and returns, leaving the current modes and thumbnails in place.
        UpdateLayoutMode(layoutModeViewModel: _layoutModeViewModel, transInfo: logTransInfo);
    }

    /// <summary>
    /// UI facing method to update the layout mode.
    /// </summary>
    /// <param name="layoutModeViewModel">It is allowed to pass null</param>
    /// <param name="transInfo"></param>
    private void UpdateLayoutMode(ILayoutModeViewModel layoutModeViewModel, LogTransInfo transInfo)
    {
        var transToken = new LogTransInfo(transInfo);
        LogInfo(logMessage: $"Start, current MeetingLayout:{MeetingMode}, SharingMode:{SharingMode}",
                logTransInfo: transToken, caller: nameof(UpdateLayoutMode));
        
        // Early return for invalid input at UI level
        if (layoutModeViewModel == null) 
        {
            // A null argument leaves the stored model unchanged, so later thumbnail refreshes keep
            // using the previous one.
            LogWarn(logMessage: "Return, layoutModeViewModel is null", logTransInfo: transToken, caller: nameof(UpdateLayoutMode));
            return;
        }
        
        // Update the internal ViewModel
        _layoutModeViewModel = layoutModeViewModel;

        // As in the thumbnail path, a null layout info is allowed; the mode for that view then
        // keeps its current value.
        var meetingLayoutInfo = _layoutModeViewModel.getLayoutModeInfo(false); // Use to know what to render on UI.
        // The flag picks the view: false for meeting, true for sharing, the same convention
        // UpdateThumbnailProperties uses.
        var sharingLayoutInfo = _layoutModeViewModel.getLayoutModeInfo(true);  // Use to know what to render on UI.
        LogInfo(logMessage: $"Got layout modes from view model, MeetingLayout:{meetingLayoutInfo?.mode}, SharingLayout:{sharingLayoutInfo?.mode}",
                logTransInfo: transToken, caller: nameof(UpdateLayoutMode));

        // These updates are safe to be invoked multiple times.
        Dispatcher.Invoke((() =>
        {
            // Runs inside Dispatcher.Invoke, which executes synchronously on the control's UI
            // thread, where dependency properties must be set; the calling thread waits until it
            // finishes. Setting a different mode runs its change callback right here, updating the
            // title and thumbnails before the explicit calls below.
            if (meetingLayoutInfo != null)
                MeetingMode = meetingLayoutInfo.mode.FromIxvalinEnum();
            if (sharingLayoutInfo != null)
                SharingMode = sharingLayoutInfo.mode.FromIxvalinEnum();
            // Needed because the mode callbacks fire only on a real change: when a thumbnail
            // update arrives with the same mode, only these calls refresh the thumbnail
            // properties. When the mode did change, that view's thumbnails are refreshed twice
            // with the same result.
            UpdateThumbnailProperties(isSharingView: false);
            UpdateThumbnailProperties(isSharingView: true);
            LogInfo(logMessage: $"End, updated MeetingMode={MeetingMode}, SharingMode={SharingMode}",
                    logTransInfo: transToken, caller: nameof(UpdateLayoutMode));
        }));
    }

    /// <summary>
    /// Static callback registered on MeetingModeProperty; it forwards the new value to the instance
    /// whose property changed.
    /// </summary>
    private static void OnMeetingModeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        if (d is LayoutModeSettings control && e.NewValue is LayoutModeEnum mode)
        {
            control.UpdateMeetingModeUI(mode);
        }
    }
    
    /// <summary>
    /// Static callback registered on SharingModeProperty, forwarding in the same way.
    /// </summary>
    private static void OnSharingModeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        if (d is LayoutModeSettings control && e.NewValue is LayoutModeEnum mode)
        {
            control.UpdateSharingModeUI(mode);
        }
    }
    
    /// <summary>
    /// Example: a new mode of Filmstrip picks LayoutModeMeetingFilmstrip as the title key; any mode
    /// outside the three meeting cases gets the Gallery key.
    /// </summary>
    private void UpdateMeetingModeUI(LayoutModeEnum mode)
    {
        LogInfo(logMessage: $"Updating Meeting Mode UI to: {mode}", caller: nameof(UpdateMeetingModeUI));
        // Update title based on mode
        _meetingTitleI18NKey = mode.GetMeetingTitleI18NKey();
        // The chosen key is passed to BindingExpression with this control as source and
        // MeetingLayoutTitle as the target property.
        _meetingTitleI18NKey.BindingExpression(source: this, property: x => x.MeetingLayoutTitle);
        LogInfo(logMessage: $"Updated MeetingLayoutTitle with I18N key: {_meetingTitleI18NKey}", caller: nameof(UpdateMeetingModeUI));
        
        // Update thumbnail properties based on mode if needed
        UpdateThumbnailProperties(isSharingView: false);
    }
    
    /// <summary>
    /// Same flow as the meeting side but with the sharing key table, which also covers the three
    /// meeting modes and falls back to the SharingContent key for anything else.
    /// </summary>
    private void UpdateSharingModeUI(LayoutModeEnum mode)
    {
        LogInfo(logMessage: $"Updating Sharing Mode UI to: {mode}", caller: nameof(UpdateSharingModeUI));
        // Update title based on mode
        _sharingTitleI18NKey = mode.GetSharingTitleI18NKey();
        // The chosen key is passed to BindingExpression with this control as source and
        // SharingLayoutTitle as the target property.
        _sharingTitleI18NKey.BindingExpression(source: this, property: x => x.SharingLayoutTitle);
        LogInfo(logMessage: $"Updated SharingLayoutTitle with I18N key: {_sharingTitleI18NKey}", caller: nameof(UpdateSharingModeUI));
        
        // Update thumbnail properties based on mode if needed
        UpdateThumbnailProperties(isSharingView: true);
    }
    
    /// <summary>
    /// Reads the current layout info for one view from the stored model and copies its thumbnail
    /// fields onto that view's three dependency properties. Its callers run it on the UI thread,
    /// either inside the dispatcher block or from a dependency property callback.
    /// </summary>
    private void UpdateThumbnailProperties(bool isSharingView)
    {
        if (_layoutModeViewModel == null)
            return;
            
        try
        {
            // Get the layout mode info from view model
            var layoutModeInfo = _layoutModeViewModel.getLayoutModeInfo(isSharingView);
            
            // A null info leaves that view's thumbnail properties at their last values.
            if (layoutModeInfo == null)
            {
                LogWarn(logMessage: $"LayoutModeInfo is null for {(isSharingView ? "Sharing" : "Meeting")} view.", 
                        caller: nameof(UpdateThumbnailProperties));
                return;
            }
            LogInfo(logMessage: $"LayoutModeInfo, {layoutModeInfo.GetLogContent()}", caller: nameof(UpdateThumbnailProperties));
            
            // Update thumbnail visibility properties
            if (isSharingView)
            {
                // The thumbnail shows only when both flags are set: enabled true with visible
                // false gives false.
                SharingShowThumbnail = layoutModeInfo.thumbnailEnabled && layoutModeInfo.thumbnailVisible;
                SharingThumbnailPosition = layoutModeInfo.thumbnailPosition;
                SharingThumbnailSize = layoutModeInfo.thumbnailSize;
            }
            else
            {
                // Same rule for the meeting view: both thumbnailEnabled and thumbnailVisible must
                // be true.
                MeetingShowThumbnail = layoutModeInfo.thumbnailEnabled && layoutModeInfo.thumbnailVisible;
                MeetingThumbnailPosition = layoutModeInfo.thumbnailPosition;
                MeetingThumbnailSize = layoutModeInfo.thumbnailSize;
            }
        }
        catch (Exception ex)
        {
            // Any exception from the view model calls is logged and swallowed, so a failed meeting
            // refresh does not stop the sharing refresh that UpdateLayoutMode runs after it.
            LogError(logMessage: $"Failed to update thumbnail properties: {ex.Message}", caller: nameof(UpdateThumbnailProperties));
        }
    }
    #endregion

    #region Log with the transaction and caller named

    /// <summary>
    /// The transaction is a nullable value here; without one, the base overload that takes only the
    /// message and caller is used.
    /// </summary>
    private void LogInfo(string logMessage, LogTransInfo? logTransInfo = null, string caller = "")
    {
        if (logTransInfo.HasValue)
        {
            base.LogInfo(logMessage, logTransInfo.Value, caller);
        }
        else
        {
            base.LogInfo(logMessage, caller);
        }
    }

    /// <summary>
    /// Same choice of base overload as LogInfo, for warnings.
    /// </summary>
    private void LogWarn(string logMessage, LogTransInfo? logTransInfo = null, string caller = "")
    {
        if (logTransInfo.HasValue)
        {
            base.LogWarn(logMessage, logTransInfo.Value, caller);
        }
        else
        {
            base.LogWarn(logMessage, caller);
        }
    }

    /// <summary>
    /// Errors are always logged without a transaction, through the base overload taking message and
    /// caller.
    /// </summary>
    private void LogError(string logMessage, string caller = "")
    {
        base.LogError(logMessage, caller);
    }
    #endregion
}
