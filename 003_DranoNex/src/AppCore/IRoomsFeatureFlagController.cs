/*
 * Feature flag lookups by string key, returning a bool, a 64-bit integer, a string or a JSON
 * string, plus readiness checks for the user and public keys. Each typed getter has a WithDefault
 * twin that takes a fallback value of the same type; the plain getters take no fallback.
 */
using System;
using System.Runtime;
using System.Runtime.InteropServices;

namespace Ixvalin {
  public interface IRoomsFeatureFlagController
  {
    void initialize();
    void clean();

    void setDelegate(IRoomsFeatureFlagControllerDelegate @delegate);

    [return: MarshalAs(UnmanagedType.U1)]
    bool isFeatureEnabled( String key);

    [return: MarshalAs(UnmanagedType.U1)]
    bool isUserKeyReady();

    [return: MarshalAs(UnmanagedType.U1)]
    bool isPublicKeyReady();

    [return: MarshalAs(UnmanagedType.U1)]
    bool isFeatureCompatible( String key);

    long getFeatureFlagInt( String key);

    String getFeatureFlagString( String key);

    String getFeatureFlagJson( String key);

    /// <summary>
    /// defaultValue is marshalled as a one-byte bool, like the result.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    bool isFeatureEnabledWithDefault( String key,  [MarshalAs(UnmanagedType.U1)] bool defaultValue);

    long getFeatureFlagIntWithDefault( String key,  long defaultValue);

    String getFeatureFlagStringWithDefault( String key,  String defaultValue);

    String getFeatureFlagJsonWithDefault( String key,  String defaultValue);

  }
}
