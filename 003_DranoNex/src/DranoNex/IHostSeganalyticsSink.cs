/*
 * Analytics sink that receives the same track, screen, flush and reset calls as
 * IHostSeganalyticsNative, plus enable, identify, group, app-launch, email and alias calls.
 */
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using global::System;
using global::System.Linq;
using global::System.Collections.Generic;

namespace DranoNex
{
public interface IHostSeganalyticsSink
{
  void trackProperty(string eventName, Dictionary<string, string> properties);
  void trackName(string eventName);
  void trackTypeProperty(EHostSeganalyticsType hostSeganalyticsType, Dictionary<string, string> properties);
  void trackTypeName(EHostSeganalyticsType hostSeganalyticsType);
  void flush();
  void reset();
  void flushAndReset();
  /// <summary>
  /// One on/off switch for the whole sink, its bool marshalled as a single byte.
  /// </summary>
  void enable([MarshalAs(UnmanagedType.U1)] bool enabled);
  /** default save to anonymousId
   */
  void identify(string identity);
  /// <summary>
  /// The trait variants of identify and group take an id string plus a string-to-string trait map.
  /// </summary>
  void identifyWithTraits(string identity, Dictionary<string, string> traits);
  void groupWithTraits(string groupId, Dictionary<string, string> traits);
  void screen(string name);
  void screenWithProperties(string name, Dictionary<string, string> properties);
  void trackAppLaunch();
  void setUserEmail(string email);
  /// <summary>
  /// Takes only the new id; no previous id is passed.
  /// </summary>
  void alias(string newId);
}

[StructLayout(LayoutKind.Sequential, Size = 16)]
[NativeCppClass]
internal struct IHostSeganalyticsSinkCsCppImpl
{
  private long handle;
}
}
