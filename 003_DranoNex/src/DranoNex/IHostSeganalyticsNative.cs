/*
 * Analytics contract: init reports success as a one-byte bool, and sinks are added and removed.
 * Events are tracked by string name or EHostSeganalyticsType, each with or without a string
 * property map, and screens likewise. flush and reset come separately or combined.
 */
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using global::System;
using global::System.Linq;
using global::System.Collections.Generic;

namespace DranoNex
{
public interface IHostSeganalyticsNative
{
  void addSink(IHostSeganalyticsSink sink);
  void removeSink(IHostSeganalyticsSink sink);
  [return: MarshalAs(UnmanagedType.U1)]
  bool init();
  void clean();
  void trackName(string eventName);
  void trackProperty(string eventName, Dictionary<string, string> properties);
  void trackTypeName(EHostSeganalyticsType hostSeganalyticsType);
  void trackTypeProperty(EHostSeganalyticsType hostSeganalyticsType, Dictionary<string, string> properties);
  void trackUserTraits(string identity, Dictionary<string, string> traits);
  void screen(string name);
  void screenWithProperties(string name, Dictionary<string, string> properties);
  void flush();
  void reset();
  void flushAndReset();
}
}
