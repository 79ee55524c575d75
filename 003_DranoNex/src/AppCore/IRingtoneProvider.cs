/*
 * Maps a tone name string to a file path string.
 */
using System;
using System.Runtime;

namespace Ixvalin {
  public interface IRingtoneProvider
  {
    String getFilePath(String tone);
  }
}
