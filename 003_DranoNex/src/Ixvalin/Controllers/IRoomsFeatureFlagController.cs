using System.Runtime.InteropServices;

namespace Ixvalin.Controllers;
/// <summary>
/// Controller for AEM features management.
/// </summary>
public partial interface IRoomsFeatureFlagController : IModel
{
    /// <summary>
    /// Takes no arguments, so handlers must re-read every flag they depend on after the list is
    /// exchanged.
    /// </summary>
    public delegate void OnExchangedFeatureListDelegate();
    /// <summary>
    /// <param name="key">The key of the feature whose flag state changed.</param>
    /// </summary>
    public delegate void OnFeatureToggleChangedDelegate(String key);
    /// <summary>
    /// Public and user flags become ready separately; check isPublicKeyReady and isUserKeyReady
    /// rather than assuming the order in which these fire.
    /// </summary>
    public delegate void OnPublicFeatureFlagReadyDelegate();
    /// <summary>
    /// Before this fires, user-level flag lookups can still return defaults, because the user flags
    /// have not loaded yet.
    /// </summary>
    public delegate void OnUserFeatureFlagReadyDelegate();
    /// <summary>
    /// Raised when features list has been exchanged.
    /// </summary>
    event OnExchangedFeatureListDelegate OnExchangedFeatureList;
    /// <summary>
    /// Raised when a single feature's toggle changed.
    /// This event is used to help ModelViews to update their data.
    /// </summary>
    event OnFeatureToggleChangedDelegate OnFeatureToggleChanged;

    /// <summary>
    /// Raised when public feature flag is ready.
    /// </summary>
    event OnPublicFeatureFlagReadyDelegate? OnPublicFeatureFlagReady;
    /// <summary>
    /// Raised when user feature flag (setting LDAP or without setting LDAP) is ready.
    /// </summary>
    event OnUserFeatureFlagReadyDelegate? OnUserFeatureFlagReady;

    /// <summary>
    /// Pairs with clean; flag reads made before initialize may see nothing loaded.
    /// </summary>
    void initialize();
    void clean();
    /// <summary>
    /// A single delegate slot; a later call replaces the earlier one.
    /// </summary>
    void setDelegate(IRoomsFeatureFlagControllerDelegate @delegate);
    /// <summary>
    /// Check whether the feature key is enabled.
    /// </summary>
    /// <param name="key">The key of the feature.</param>
    /// <returns>The boolean feature value.</returns>
    [return: MarshalAs(UnmanagedType.U1)]
    Boolean isFeatureEnabled(String key);
    /// <summary>
    /// Check whether user(LDAP) feature flag is ready.
    /// </summary>
    /// <returns>True if user feature flag is ready, otherwise false.</returns>
    [return: MarshalAs(UnmanagedType.U1)]
    Boolean isUserKeyReady();
    /// <summary>
    /// Check whether public feature flag is ready.
    /// </summary>
    /// <returns>True if public feature flag is ready, otherwise false.</returns>
    [return: MarshalAs(UnmanagedType.U1)]
    Boolean isPublicKeyReady();
    /// <summary>
    /// Check whether the kapp feature version is supported.
    /// </summary>
    /// <param name="key">The key of the feature.</param>
    /// <returns>True if the feature is compatible, otherwise false.</returns>
    [return: MarshalAs(UnmanagedType.U1)]
    Boolean isFeatureCompatible(String key);
    /// <summary>
    /// Get the long integer value of a specific feature flag key.
    /// If the feature flag key does not exist, it should return a default value of 0.
    /// </summary>
    /// <param name="key">The key of the feature.</param>
    /// <returns>The long integer value of the feature.</returns>
    Int64 getFeatureFlagInt(String key);
    /// <summary>
    /// Get the string value of a specific feature flag key.
    /// If the feature flag key does not exist, it should return a default value of empty string.
    /// </summary>
    /// <param name="key">The key of the feature.</param>
    /// <returns>The string value of the feature.</returns>
    String getFeatureFlagString(String key);
    /// <summary>
    /// Get the json string value of a specific feature flag key.
    /// If the feature flag key does not exist, it should return a default value of empty string.
    /// </summary>
    /// <param name="key">The key of the feature.</param>
    /// <returns>The json string value of the feature.</returns>
    String getFeatureFlagJson(String key);

    /// <summary>
    /// Check if a rooms feature is enabled by KMS or not.
    /// If the feature is not enabled, return default value.
    /// </summary>
    /// <param name="key">The key of the feature.</param>
    /// <param name="defaultValue">The default value of the feature.</param>
    /// <returns>The feature value or default value.</returns>
    [return: MarshalAs(UnmanagedType.U1)]
    Boolean isFeatureEnabledWithDefault(String key, [MarshalAs(UnmanagedType.U1)] Boolean defaultValue);

    /// <summary>
    /// Get the long integer value of a specific feature flag key.
    /// If the feature flag key does not exist, it should have this logic:
    /// 1. First, return the defaultValue as long as it is not 0 and kappfeatureversion is not unknown.
    /// 2. Second, if the defaultValue is not 0 but kappfeatureversion is unknown, return 0.
    /// 3. Last, return 0.
    /// </summary>
    /// <param name="key">The key of the feature.</param>
    /// <param name="defaultValue">A long integer value, returned as a fallback if the actual feature value is not available.</param>
    /// <returns>The long integer value of the feature or the default value if not found.</returns>
    Int64 getFeatureFlagIntWithDefault(String key, Int64 defaultValue);

    /// <summary>
    /// Get the string value of a specific feature flag key.
    /// If the feature flag key does not exist, it should have this logic:
    /// 1. First, return the defaultValue as long as it is not empty and kappfeatureversion is not unknown.
    /// 2. Second, if the defaultValue is not a empty but kappfeatureversion is unknown, return empty.
    /// 3. Last, return empty.
    /// </summary>
    /// <param name="key">The key of the feature.</param>
    /// <param name="defaultValue">A string value, returned as a fallback if the actual feature value is not available.</param>
    /// <returns>The string value of the feature or the default value if not found.</returns>
    String getFeatureFlagStringWithDefault(String key, String defaultValue);

    /// <summary>
    /// Get the json string value of a specific feature flag key.
    /// If the feature flag key does not exist, it should have the same logic with Integer's getter.
    /// 1. First, return the defaultValue as long as it is not empty and kappfeatureversion is not unknown.
    /// 2. Second, if the defaultValue is not a empty but kappfeatureversion is unknown, return empty.
    /// 3. Last, return empty.
    /// </summary>
    /// <param name="key">The key of the feature.</param>
    /// <param name="defaultValue">A json string value, returned as a fallback if the actual feature value is not available.</param>
    /// <returns>The json string value of the feature or the default value if not found.</returns>
    String getFeatureFlagJsonWithDefault(String key, String defaultValue);
}
