/*
 * Supplies a GPU description as a string through GetGpuInfo.
 */
using System.Runtime.CompilerServices;
using global::System;
using global::System.Linq;
using global::System.Collections.Generic;

namespace DranoNex
{
public interface IDeviceInfoProvider
{
  string GetGpuInfo();
}
}
