/*
 * File helpers the host provides: a path check, deletion, and saving and loading a whole string or
 * a string-to-string dictionary at a path. Check, delete and save report a one-byte bool, and the
 * loads return the content directly.
 */
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using global::System;
using global::System.Linq;
using global::System.Collections.Generic;

namespace DranoNex
{
public interface IFileUtilProvider
{
  [return: MarshalAs(UnmanagedType.U1)]
  bool checkFile(string path);
  [return: MarshalAs(UnmanagedType.U1)]
  bool deleteFile(string path);
  [return: MarshalAs(UnmanagedType.U1)]
  bool saveKeyVlaueFile(string path, Dictionary<string, string> content);
  Dictionary<string, string> loadKeyVlaueFile(string path);
  [return: MarshalAs(UnmanagedType.U1)]
  bool saveStringFile(string path, string content);
  string loadStringFile(string path);
}

[StructLayout(LayoutKind.Sequential, Size = 16)]
[NativeCppClass]
internal struct IFileUtilProviderCsCppImpl
{
  private long handle;
}
}
