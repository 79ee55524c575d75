using System.Runtime.InteropServices;

namespace Ixvalin.Controllers;
/// <summary>
/// Controller for User Guide management.
/// </summary>
public partial interface IRoomsUserGuideController : IModel
{
    /// <summary>
    /// No arguments; call getGuides again to read the new list.
    /// </summary>
    public delegate void OnGuideListUpdateDelegate();
    /// <summary>
    /// A new cycle begins after exposures are cleared; guides already marked as exposed may then
    /// show again.
    /// </summary>
    public delegate void OnNewExposureCycleDelegate();
    /// <summary>
    /// Notify when guide item list changed.
    /// </summary>
    event IRoomsUserGuideController.OnGuideListUpdateDelegate OnGuideListUpdate;

    /// <summary>
    /// Notify when a NEW expoure cycle begin
    /// </summary>
    event IRoomsUserGuideController.OnNewExposureCycleDelegate OnNewExposureCycle;

    /// <summary>
    /// Pairs with clean; the guide list stays empty until initialize has run.
    /// </summary>
    void initialize();
    void clean();
    void setDelegate(IRoomsUserGuideControllerDelegate? @delegate);
    List<UserGuide> getGuides();
    /// <summary>
    /// Marks the guide with this id as shown; clearExposure resets every such mark at once.
    /// </summary>
    void exposureGuide(String id);
    void clearExposure();
    void setUserGuideEnabled([MarshalAs(UnmanagedType.U1)] Boolean isEnable);

    /// <summary>
    /// Get whether the settings switch for user guide enabled
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    Boolean isUserGuideEnabled();

    /// <summary>
    /// Get localization string of a user guide item.
    /// </summary>
    /// <param name="key">The localization key of a user guide item.</param>
    /// <param name="loc">The locale identifier of the display.</param>
    String getLocalizationString(String key, String loc);

    /// <summary>
    /// Report a guide item was dismissed by the user otherwise.
    /// The "key" of the unused user guide data will be delivered back to Kangaroo.
    /// </summary>
    /// <param name="itemName">The dismissed item name.</param>
    /// <param name="type">Dismiss type</param>
    void reportGuideItemDismiss(String itemName, EGuideDismissType type);
}
