using System.Runtime.InteropServices;

namespace Ixvalin.Controllers;
/// <summary>
/// Controller for screen Layout Mode Setting management.
/// </summary>
public partial interface ILayoutModeSettingController : IModel
{
    /// <summary>
    /// Raised per display, so one display's panel can refresh without the others; a null displayId
    /// carries no display of its own.
    /// </summary>
    public delegate void OnAvailableLayoutModesUpdatedDelegate(ILayoutModeViewModel viewModel, String? displayId);
    public delegate void OnEditDisplayIndicatorUpdatedDelegate(EEditDisplayIndicator indicator);
    public delegate void OnLayoutModeFeatureUpdatedDelegate(ELayoutModeFeature feature);
    public delegate void OnLayoutModeUpdatedDelegate(ILayoutModeViewModel viewModel, String? displayId);
    public delegate void OnLayoutThumbnailUpdatedDelegate(ILayoutModeViewModel viewModel, String? displayId);
    public delegate void OnSelfViewTypeUpdatedDelegate(ESelfViewType type);
    /// <summary>
    /// U1 marshals the flag as one byte, matching the native bool width rather than the four-byte
    /// Win32 BOOL default.
    /// </summary>
    public delegate void OnShowAllParticipantsUpdatedDelegate([MarshalAs(UnmanagedType.U1)] Boolean showAll);
    public delegate void OnViewLayoutModeStatusUpdatedDelegate([MarshalAs(UnmanagedType.U1)] Boolean inViewLayoutMode);
    /// <summary>
    /// Notify that available layout modes of different displays were changed. ViewModel is the data source of a layout management panel. The "displayId" is the unique ID of a display device.
    /// </summary>
    event OnAvailableLayoutModesUpdatedDelegate OnAvailableLayoutModesUpdated;
    /// <summary>
    /// Notify that layout mode feature was changed.
    /// </summary>
    event OnLayoutModeFeatureUpdatedDelegate OnLayoutModeFeatureUpdated;
    /// <summary>
    /// Notify that a layout mode was changed of a display device. ViewModel is the data source of a layout management panel. The "displayId" is the unique ID of a display device.
    /// </summary>
    event OnLayoutModeUpdatedDelegate OnLayoutModeUpdated;
    /// <summary>
    /// Notify that layout mode thumbnail are refreshed.
    /// </summary>
    event OnLayoutThumbnailUpdatedDelegate OnLayoutThumbnailUpdated;
    /// <summary>
    /// Notify that edit display indicator are changed.
    /// </summary>
    event OnEditDisplayIndicatorUpdatedDelegate OnEditDisplayIndicatorUpdated;
    /// <summary>
    /// Notify the self view indicator was changed.
    /// </summary>
    event OnSelfViewTypeUpdatedDelegate OnSelfViewTypeUpdated;
    /// <summary>
    /// Notify that UI View Layout mode status changed.
    /// </summary>
    event OnViewLayoutModeStatusUpdatedDelegate OnViewLayoutModeStatusUpdated;
    /// <summary>
    /// Notify that show all Participants or not.
    /// </summary>
    event OnShowAllParticipantsUpdatedDelegate OnShowAllParticipantsUpdated;

    /// <summary>
    /// Call once before subscribing or querying; clean releases what initialize set up and pairs
    /// with it.
    /// </summary>
    void initialize();
    void clean();
    /// <summary>
    /// Only one delegate is held at a time, so a later call replaces the earlier one.
    /// </summary>
    void setDelegate(ILayoutModeSettingControllerDelegate @delegate);
    /// <summary>
    /// Reads the current value; changes arrive through OnSelfViewTypeUpdated, so a cached copy goes
    /// stale without that handler.
    /// </summary>
    ESelfViewType getSelfViewType();
    ELayoutModeFeature getLayoutModeFeature();
    /// <summary>
    /// Takes the same displayId that the update events carry, so a handler can re-read the model
    /// for the display that changed.
    /// </summary>
    ILayoutModeViewModel getLayoutModeViewModel(String displayId);
    /// <summary>
    /// Message -> RSP
    /// get Layout view model type.
    /// </summary>
    /// <returns>The current ViewModel type.</returns>
    ELayoutViewModelType getLayoutViewModelType();
    /// <summary>
    /// Message -> RSP
    /// Get the layout mode of a special display.
    /// </summary>
    /// <param name="label">The user set label of a unique display.</param>
    /// <returns>The layout mode of the target display, null if not exist.</returns>
    ELayoutMode getLayoutModeByDisplayLabel(EDisplayLabel label);
    /// <summary>
    /// Message <- MSG
    /// Set up a mirror mode for self view.
    /// </summary>
    /// <param name="isMirror">Selfview mirror setting</param>
    void setDisplayMirrorMode([MarshalAs(UnmanagedType.U1)] Boolean isMirror);
    /// <summary>
    /// Get the status of view layout mode.
    /// </summary>
    /// <returns>true: the status of viewLayout is on; false: the status of viewLayout is off</returns>
    [return: MarshalAs(UnmanagedType.U1)]
    Boolean isInViewLayoutMode();
    /// <summary>
    /// Get the status of showing all participants.
    /// </summary>
    /// <returns>true: is showing all participants; false: not showing all participants.</returns>
    [return: MarshalAs(UnmanagedType.U1)]
    Boolean isShowAllParticipants();
    /// <summary>
    /// Judge whether the device is currently in a meeting
    /// </summary>
    /// <returns>true: is in a meeting; false: not in a meeting.</returns>
    [return: MarshalAs(UnmanagedType.U1)]
    Boolean isMeetingStarted();

}
