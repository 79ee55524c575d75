/*
 * A single host call, NotifyAdjustDpi, with no arguments and no result.
 */
using System.Runtime.CompilerServices;
using global::System;
using global::System.Linq;
using global::System.Collections.Generic;

namespace DranoNex
{
public interface IHostIpcProvider
{
  void NotifyAdjustDpi();
}
}
