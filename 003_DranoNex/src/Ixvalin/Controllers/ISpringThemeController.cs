using System;
using System.Runtime.InteropServices;

namespace Ixvalin.Controllers;
/// <summary>
/// Controller interface for Spring Theme management.
/// Manages theme mode switching (Light/Dark/HighContrast/System) and color value distribution.
/// </summary>
public partial interface ISpringThemeController : IModel
{
    /// <summary>
    /// Delegate for colors loaded event.
    /// </summary>
    /// <param name="result">The color load result.</param>
    public delegate void OnColorsLoadedDelegate(RSpringColorLoadResult result);

    /// <summary>
    /// Raised when colors are loaded successfully.
    ///
    /// This event is triggered when Spring theme colors are parsed successfully and ready for binding.
    /// Client should update color values in response to this event.
    /// </summary>
    event OnColorsLoadedDelegate? OnColorsLoaded;

    /// <summary>
    /// Initialize the controller and its ViewModel.
    /// </summary>
    void initialize();

    /// <summary>
    /// Clean up resources, unregister event handlers.
    /// </summary>
    void clean();

    /// <summary>
    /// Set the controller delegate for event notifications.
    /// </summary>
    /// <param name="delegate">The delegate to receive notifications, can be null to remove</param>
    void setDelegate(ISpringThemeControllerDelegate? @delegate);

    /// <summary>
    /// Get the current effective theme mode (resolves System to actual Light/Dark).
    /// </summary>
    /// <returns>Current effective theme mode.</returns>
    ESpringThemeMode getCurrentThemeMode();

    /// <summary>
    /// Switch to a new theme mode.
    /// Triggers colors reload and OnColorsLoaded event after successful load.
    /// </summary>
    /// <param name="mode">The theme mode to switch to.</param>
    void switchTheme(ESpringThemeMode @mode);

    /// <summary>
    /// Get RSpringColor object for a specified color key.
    /// </summary>
    /// <param name="key">The color key.</param>
    /// <returns>RSpringColor object if exists, otherwise null.</returns>
    RSpringColor? getColor(ESpringColorKey key);

    /// <summary>
    /// Get all available colors as a dictionary.
    /// </summary>
    /// <returns>Read-only dictionary copy containing all ESpringColorKey to RSpringColor mappings.</returns>
    Dictionary<ESpringColorKey, RSpringColor> getAllColors();

    /// <summary>
    /// Check if color loading is complete.
    /// </summary>
    /// <returns>True if colors are loaded, otherwise false.</returns>
    [return: MarshalAs(UnmanagedType.U1)]
    Boolean isLoadFinish();
}
