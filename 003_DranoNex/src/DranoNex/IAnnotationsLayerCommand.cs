/*
 * Read-only view of one annotation command: int type, position and color id, a long tag and color,
 * and text.
 */
using System.Runtime.CompilerServices;
using global::System;
using global::System.Linq;
using global::System.Collections.Generic;

namespace DranoNex
{
public interface IAnnotationsLayerCommand
{
  int getType();
  int getX();
  int getY();
  int getColorId();
  long getTag();
  long getColor();
  string getText();
}
}
