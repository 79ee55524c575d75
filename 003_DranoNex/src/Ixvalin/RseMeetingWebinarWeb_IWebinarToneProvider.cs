/*
 * Maps a tone name string to a file path, with a native handle struct alongside.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Ixvalin;

public interface IWebinarToneProvider
{
    string getFilePath(string tone);
}

[StructLayout(LayoutKind.Sequential, Size = 16)]
[NativeCppClass]
internal struct IWebinarToneProviderCsCppImpl
{
    private long nativeHandle;
}
