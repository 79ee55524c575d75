/*
 * Exposes a layer as an indexed command sequence: getCommandNumber gives the count and getCommand
 * reads one entry by long index.
 */
using System.Runtime.CompilerServices;
using global::System;
using global::System.Linq;
using global::System.Collections.Generic;

namespace DranoNex
{
public interface IAnnotationsLayer
{
  long getCommandNumber();
  IAnnotationsLayerCommand getCommand(long idx);
}
}
