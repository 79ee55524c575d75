/*
 * Top of the annotation read path: layers are counted and fetched by index, each layer yields its
 * commands, and display names are looked up by long tag.
 */
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using global::System;
using global::System.Linq;
using global::System.Collections.Generic;

namespace DranoNex
{
public interface IAnnotationsViewModel
{
  [return: MarshalAs(UnmanagedType.U1)]
  bool getAnnotationDrawingAvailable();
  long getLocalColor();
  long getLayerNumber();
  IAnnotationsLayer getLayer(long idx);
  string getDisplayName(long tag);
}
}
