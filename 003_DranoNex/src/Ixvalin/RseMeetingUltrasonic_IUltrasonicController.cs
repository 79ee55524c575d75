/*
 * Groups the ultrasonic contracts. A controller has provider and delegate setup, start, stop and a
 * state getter. A delegate receives state changes and errors tagged with a source string. A
 * provider describes the playback device. Two 16-byte native handle structs sit alongside them.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Ixvalin;

public interface IUltrasonicController
{
    void initialize();

    void clean();

    void setDelegate(IUltrasonicControllerDelegate @delegate);

    void setUltrasonicProvider(UltrasonicProvider provider);

    void start();

    void stop();

    EUltrasonicState getState();
}

public interface IUltrasonicControllerDelegate
{
    void onUltrasonicStateChanged(EUltrasonicState state);

    void onUltrasonicError(string source, EUltrasonicError error);
}

[StructLayout(LayoutKind.Sequential, Size = 16)]
[NativeCppClass]
internal struct IUltrasonicControllerDelegateCsCppImpl
{
    private long nativeHandle;
}

[StructLayout(LayoutKind.Sequential, Size = 16)]
[NativeCppClass]
internal struct UltrasonicProviderCsCppImpl
{
    private long nativeHandle;
}

public interface UltrasonicProvider
{
    UltrasonicPlaybackDeviceInfo getPlaybackDeviceInfo();

    [return: MarshalAs(UnmanagedType.U1)]
    bool getIsSupport(UltrasonicPlaybackDeviceInfo deviceInfo);

    /// <summary>
    /// Receives a default config together with the device info and returns a config of the same
    /// type.
    /// </summary>
    UltrasonicPlaybackConfig getRuntimePlaybackConfig(UltrasonicPlaybackDeviceInfo deviceInfo, UltrasonicPlaybackConfig defaultConfig);
}
