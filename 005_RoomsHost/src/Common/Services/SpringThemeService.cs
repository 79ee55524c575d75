/*
 * Applies a theme mode to the WPF application: LIGHT once initialization finishes, and then the
 * mode reported each time the controller finishes loading colors successfully. Every refresh first
 * moves onto the UI thread and then takes one of two paths. The static path hands the mode to
 * ThemeManager. The dynamic path reads the controller's color table and turns each entry into an
 * enum-keyed Color and a frozen SolidColorBrush, then writes them into
 * Application.Current.Resources. Enum key parsing is memoized in two static caches that also
 * remember failures, and hex strings are parsed without throwing.
 */
using Ixvalin;
using Ixvalin.Controllers;
using RoomsHost.Common.Theme;
using RoomsHost.Common.UIControllers;
using RoomsHost.Service.Base;
using RoomsHost.Theme;
using RoomsHost.Utils.Logger;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;


namespace RoomsHost.Common.Services
{
    public class SpringThemeService : ServiceBase<UISpringThemeController>
    {
        #region fields

        /// <summary>
        /// Maps a key name to its parsed SpringColorKey, or to null when parsing failed, so a bad
        /// name is rejected from the cache on later refreshes without being parsed again. It is
        /// static, so every instance shares it; it is only reached from the UI thread by way of
        /// RefreshTheme.
        /// </summary>
        static readonly Dictionary<string, SpringColorKey?> _colorKeyCache = new Dictionary<string, SpringColorKey?>();

        /// <summary>
        /// Same scheme as the color cache, keyed by the name with _BRUSH appended.
        /// </summary>
        static readonly Dictionary<string, SpringBrushKey?> _brushKeyCache = new Dictionary<string, SpringBrushKey?>();

        /// <summary>
        /// RefreshTheme skips a refresh when the requested mode equals this value; while it is null
        /// it equals no mode.
        /// </summary>
        public ESpringThemeMode? CurrentThemeMode = null;

        #endregion

        #region props

        public override string KeyWord => base.KeyWord + " [SpringTheme]";

        #endregion

        #region delegates

        #endregion

        #region methods

        protected override void OnClean(LogTransInfo logTransInfo)
        {
            // Mirrors the subscription in OnInit so the controller stops calling into this service
            // after cleanup.
            Controller.OnColorsLoaded -= OnColorsLoaded;
        }

        protected override void OnInit(LogTransInfo logTransInfo)
        {
            // Subscribed before AfterOnInit applies the first theme, so a load that completes
            // later can still switch the mode.
            Controller.OnColorsLoaded += OnColorsLoaded;
        }

        protected override void AfterOnInit(LogTransInfo logTransInfo)
        {
            base.AfterOnInit(logTransInfo);

            // Applies LIGHT through the static path once base initialization has run.
            RefreshTheme(ESpringThemeMode.LIGHT);
        }

        /// <summary>
        /// May be raised off the UI thread, because RefreshTheme does the thread switch itself.
        /// When the load fails, the current theme is left as it is.
        /// </summary>
        void OnColorsLoaded(RSpringColorLoadResult result)
        {
            if (result.success)
            {
                LogInfo("Colors loaded successfully. Applying theme.");
                RefreshTheme(result.mode);
            }
            else
            {
                LogError("Failed to load colors. Theme application aborted.");
            }
        }

        private void RefreshTheme(ESpringThemeMode themeMode, bool isDynamicResource = false)
        {
            // Application resources belong to the UI thread. Invoke blocks the caller until the
            // re-entered call has finished there, and the return keeps the original call from also
            // running on the wrong thread.
            if (!Application.Current.Dispatcher.CheckAccess())
            {
                LogInfo("Switching to UI thread for theme refresh.");
                Application.Current.Dispatcher.Invoke(() => RefreshTheme(themeMode, isDynamicResource));
                return;
            }

            if (CurrentThemeMode == themeMode)
            {
                LogInfo($"Theme mode {themeMode} is already applied. No action taken.");
                return;
            }

            LogInfo($"Refreshing theme to mode: {themeMode}, IsDynamicResource: {isDynamicResource}");

            // isDynamicResource defaults to false, and both callers in this class use that
            // default, so they take the static path.
            if (isDynamicResource)
            {
                RefreshDynamicTheme(themeMode);
            }
            else
            {
                RefreshStaticTheme(themeMode);
            }
        }

        void RefreshStaticTheme(ESpringThemeMode themeMode)
        {
            LogInfo("Start!");

            // ThemeManager does the actual work of applying the given mode.
            ThemeManager.Instance.ApplyTheme(themeMode);

            LogInfo("End!");
        }

        void RefreshDynamicTheme(ESpringThemeMode themeMode)
        {
            LogInfo("Start RefreshDynamicTheme!");

            // The null-conditional yields null when Controller is null, which is then handled like
            // an empty table.
            var key_colors = Controller?.getAllColors();
            if (key_colors == null || key_colors.Count == 0)
            {
                LogWarn("No colors available to update theme.");
                return;
            }

            // Per-entry failures are counted and skipped inside the loops. The outer catch only
            // handles errors that escape those checks.
            try
            {
                LogInfo($"Updating theme with {key_colors.Count} colors.");

                // Parsed values are staged here and written to the resources only after the whole
                // table has been processed. The keys are the enum values themselves, so each
                // resource is stored under an enum key, not a string.
                var colorsToUpdate = new Dictionary<object, Color>(key_colors.Count);
                var brushesToUpdate = new Dictionary<object, SolidColorBrush>(key_colors.Count);

                int successCount = 0, failureCount = 0;

                foreach (var kvp in key_colors)
                {
                    var key = kvp.Key;
                    var color_item = kvp.Value;

                    if (color_item == null)
                    {
                        LogWarn($"Null color value for key: {key}");
                        failureCount++;
                        continue;
                    }

                    // The key's ToString must match a SpringColorKey member name exactly, because
                    // Enum.TryParse is called without ignoring case.
                    var keyName = key.ToString();
                    if (!TryGetOrParseColorKey(keyName, out var colorKey))
                    {
                        LogWarn("Failed to parse SpringColorKey from: " + keyName);
                        failureCount++;
                        continue;
                    }

                    // Example: "#80FF0000" becomes A=128, R=255, G=0, B=0; a bad hex value drops
                    // the whole entry, including its brush.
                    if (!TryParseColorFromHex(color_item.hex, out var color))
                    {
                        LogError("Failed to parse color hex '" + color_item.hex + "' for key " + keyName);
                        failureCount++;
                        continue;
                    }

                    // Indexer assignment, so two source keys whose names map to the same enum
                    // value keep the later color.
                    colorsToUpdate[colorKey] = color;

                    // Try corresponding brush key
                    var brushKeyName = keyName + "_BRUSH";
                    // Example: a key named X looks for SpringBrushKey X_BRUSH. A missing brush key
                    // is only logged; the color is still applied and the entry still counts as a
                    // success.
                    if (TryGetOrParseBrushKey(brushKeyName, out var brushKey))
                    {
                        // Create and freeze new brush (freezable for performance)
                        var brush = new SolidColorBrush(color);
                        // A frozen brush is immutable and usable from any thread, so a new brush
                        // is built on every refresh instead of an existing one being modified.
                        brush.Freeze();
                        brushesToUpdate[brushKey] = brush;
                    }
                    else
                    {
                        LogWarn("Failed to parse SpringBrushKey from: " + brushKeyName);
                    }

                    successCount++;
                }

                // Batch update resources
                var appResources = System.Windows.Application.Current.Resources;

                // Update colors first
                foreach (var colorEntry in colorsToUpdate)
                {
                    try
                    {
                        // Each write has its own try, so one rejected key does not stop the
                        // remaining updates. Replacing an entry in the application resources
                        // updates elements that reference it through DynamicResource.
                        appResources[colorEntry.Key] = colorEntry.Value;
                    }
                    catch (Exception ex)
                    {
                        LogError($"Failed to update Color resource for {colorEntry.Key}: {ex.Message}");
                    }
                }

                // Then update brushes
                foreach (var brushEntry in brushesToUpdate)
                {
                    try
                    {
                        // Same per-entry handling as the color loop, applied after all colors are
                        // in place.
                        appResources[brushEntry.Key] = brushEntry.Value;
                    }
                    catch (Exception ex)
                    {
                        LogError($"Failed to update Brush resource for {brushEntry.Key}: {ex.Message}");
                    }
                }

                LogInfo($"Theme update completed. Success: {successCount}, Failed: {failureCount}");
            }
            catch (Exception ex)
            {
                LogError("Unexpected error during theme update: " + ex.Message + "\n" + ex.StackTrace);
            }

            LogInfo("End RefreshDynamicTheme!");
        }

        /// <summary>
        /// Attempts to parse SpringColorKey with caching to avoid repeated parsing.
        /// Returns false if key is invalid.
        /// </summary>
        private static bool TryGetOrParseColorKey(string keyName, out SpringColorKey colorKey)
        {
            // A cached null means this name already failed once, so it returns false without
            // parsing again.
            if (_colorKeyCache.TryGetValue(keyName, out var cachedResult))
            {
                if (cachedResult.HasValue)
                {
                    colorKey = cachedResult.Value;
                    return true;
                }
                colorKey = default;
                return false;
            }

            // Enum.TryParse here is case-sensitive and also accepts numeric strings such as "5",
            // even when no member has that value.
            if (Enum.TryParse(keyName, out colorKey))
            {
                _colorKeyCache[keyName] = colorKey;
                return true;
            }

            _colorKeyCache[keyName] = null; // Cache failure to avoid repeated parsing
            return false;
        }

        /// <summary>
        /// Attempts to parse SpringBrushKey with caching.
        /// </summary>
        private static bool TryGetOrParseBrushKey(string keyName, out SpringBrushKey brushKey)
        {
            if (_brushKeyCache.TryGetValue(keyName, out var cachedResult))
            {
                if (cachedResult.HasValue)
                {
                    brushKey = cachedResult.Value;
                    return true;
                }
                brushKey = default;
                return false;
            }

            // Same rules as the color key: case-sensitive, numeric strings accepted, and failures
            // cached as null.
            if (Enum.TryParse(keyName, out brushKey))
            {
                _brushKeyCache[keyName] = brushKey;
                return true;
            }

            _brushKeyCache[keyName] = null;
            return false;
        }

        /// <summary>
        /// Parses a color from hex string. Supports formats: "AARRGGBB", "RRGGBB", optionally prefixed with '#'.
        /// Does NOT throw exceptions — returns false on failure.
        /// </summary>
        private static bool TryParseColorFromHex(string hex, out Color color)
        {
            color = Colors.Transparent; // default

            // Null and empty return false before hex[0] is read, which would throw on an empty
            // string.
            if (string.IsNullOrEmpty(hex))
            {
                return false;
            }

            try
            {
                // Remove optional '#'
                if (hex[0] == '#')
                {
                    // A lone "#" leaves an empty string, which falls through to the
                    // unsupported-length return.
                    hex = hex.Substring(1);
                }

                // 8-digit hex (AARRGGBB)
                if (hex.Length == 8)
                {
                    // Convert.ToByte with base 16 throws on a non-hex pair, and the catch below
                    // turns that into false.
                    byte a = Convert.ToByte(hex.Substring(0, 2), 16);
                    byte r = Convert.ToByte(hex.Substring(2, 2), 16);
                    byte g = Convert.ToByte(hex.Substring(4, 2), 16);
                    byte b = Convert.ToByte(hex.Substring(6, 2), 16);

                    color = Color.FromArgb(a, r, g, b);
                    return true;
                }

                // Handle 6-digit as opaque RGB (assume alpha = 255)
                if (hex.Length == 6)
                {
                    // Example: "00FF00" gives FromArgb(255, 0, 255, 0). Lengths such as 3 or 7 are
                    // rejected, not expanded.
                    byte r = Convert.ToByte(hex.Substring(0, 2), 16);
                    byte g = Convert.ToByte(hex.Substring(2, 2), 16);
                    byte b = Convert.ToByte(hex.Substring(4, 2), 16);

                    color = Color.FromArgb(255, r, g, b);
                    return true;
                }

                // Unsupported length
                return false;
            }
            catch
            {
                // Gracefully handle parsing failure without exception
                return false;
            }
        }

        #endregion
    }
}
