// Stands in for the native meeting core, which cannot be had: the functions its library exports
// for the bridge's hand-written controllers (wireless sharing, diagnosis, voice input devices).
// Each native object is a block whose first 8 bytes hold a handle to the object that plays it.
using Ixvalin;
using Ixvalin.Controllers;
using Ixvalin.Windows;
using NativeCore;
using NativeLayouts;

internal static unsafe class NativeMethods
{
    // Voice input devices: the block points back (weakly) to its VoiceInputDeviceManager.
    internal static NativeVoiceInputDevicesDelegate* CreateDevicesDelegate(VoiceInputDeviceManager manager) => (NativeVoiceInputDevicesDelegate*)Core.Block(manager, weak: true);

    internal static void ReleaseDevicesDelegate(NativeVoiceInputDevicesDelegate* devicesDelegate) => Core.Free(devicesDelegate);

    internal static bool InitializeDevicesDelegate(NativeVoiceInputDevicesDelegate* devicesDelegate)
        => Core.Instance<INativeVoiceInputDevices>().initializeDevicesDelegate(Core.Target<VoiceInputDeviceManager>(devicesDelegate));

    internal static void CleanDevicesDelegate(NativeVoiceInputDevicesDelegate* devicesDelegate)
        => Core.Instance<INativeVoiceInputDevices>().cleanDevicesDelegate(Core.Target<VoiceInputDeviceManager>(devicesDelegate));

    internal static bool IsActiveMicrophoneAvailable() => Core.Instance<INativeVoiceInputDevices>().isActiveMicrophoneAvailable();

    internal static string GetActiveMicrophoneId() => Core.Instance<INativeVoiceInputDevices>().getActiveMicrophoneId();

    internal static string GetActiveMicrophoneName() => Core.Instance<INativeVoiceInputDevices>().getActiveMicrophoneName();

    // Wireless sharing: the block holds the native controller.
    internal static NativeWirelessSharingController* CreateWirelessSharingController() => (NativeWirelessSharingController*)Core.Block(Core.Create<INativeWirelessSharing>());

    internal static void ReleaseWirelessSharingController(NativeWirelessSharingController* controller) => Core.Free(controller);

    internal static void WirelessSharingInitialize(NativeWirelessSharingController* controller) => Core.Target<INativeWirelessSharing>(controller)?.initialize();

    internal static void WirelessSharingClean(NativeWirelessSharingController* controller) => Core.Target<INativeWirelessSharing>(controller)?.clean();

    internal static bool WirelessSharingStartServer(NativeWirelessSharingController* controller, WirelessSharingType type, bool support4K)
        => Core.Target<INativeWirelessSharing>(controller)?.startServer(type, support4K) ?? false;

    internal static bool WirelessSharingStopServer(NativeWirelessSharingController* controller, WirelessSharingType type)
        => Core.Target<INativeWirelessSharing>(controller)?.stopServer(type) ?? false;

    internal static void WirelessSharingSet4KSupport(NativeWirelessSharingController* controller, bool support4K)
        => Core.Target<INativeWirelessSharing>(controller)?.set4KSupport(support4K);

    // Diagnosis: the connector block holds the native connector, the delegate block points back
    // (weakly) to the DiagnosisIssueConnector that receives progress, completion and errors.
    internal static NativeDiagnosisConnector* CreateDiagnosisConnector() => (NativeDiagnosisConnector*)Core.Block(Core.Create<INativeDiagnosisConnector>());

    internal static NativeDiagnosisDelegate* CreateDiagnosisDelegate(DiagnosisIssueConnector connector) => (NativeDiagnosisDelegate*)Core.Block(connector, weak: true);

    internal static void ReleaseDiagnosisConnector(NativeDiagnosisConnector* connector) => Core.Free(connector);

    internal static void ReleaseDiagnosisDelegate(NativeDiagnosisDelegate* connectorDelegate) => Core.Free(connectorDelegate);

    internal static void DiagnosisInitialize(NativeDiagnosisConnector* connector, NativeDiagnosisDelegate* connectorDelegate)
        => Core.Target<INativeDiagnosisConnector>(connector)?.initialize(Core.Target<DiagnosisIssueConnector>(connectorDelegate));

    internal static void DiagnosisClean(NativeDiagnosisConnector* connector) => Core.Target<INativeDiagnosisConnector>(connector)?.clean();

    internal static string DiagnosisStart(NativeDiagnosisConnector* connector, DiagnosisType type, bool executeOnRemote)
        => Core.Target<INativeDiagnosisConnector>(connector)?.startDiagnosis(type, executeOnRemote);

    internal static bool DiagnosisIsRunning(NativeDiagnosisConnector* connector) => Core.Target<INativeDiagnosisConnector>(connector)?.isDiagnosisRunning() ?? false;

    internal static void DiagnosisCancel(NativeDiagnosisConnector* connector) => Core.Target<INativeDiagnosisConnector>(connector)?.cancelDiagnosis();

    // A native wide string keeps up to 7 characters in its own buffer, longer ones behind a pointer.
    internal static char* GetStringBuffer(WideStringStorage* storage)
        => storage->Capacity > 7 ? (char*)storage->Buffer0 : (char*)storage;
}

namespace NativeCore
{
    /// <summary>The native side of VoiceInputDeviceManager.</summary>
    internal interface INativeVoiceInputDevices
    {
        bool initializeDevicesDelegate(VoiceInputDeviceManager manager);
        void cleanDevicesDelegate(VoiceInputDeviceManager manager);
        bool isActiveMicrophoneAvailable();
        string getActiveMicrophoneId();
        string getActiveMicrophoneName();
    }

    /// <summary>The native side of WirelessSharingController.</summary>
    internal interface INativeWirelessSharing
    {
        void initialize();
        void clean();
        bool startServer(WirelessSharingType type, bool support4K);
        bool stopServer(WirelessSharingType type);
        void set4KSupport(bool support4K);
    }

    /// <summary>The native side of DiagnosisIssueConnector.</summary>
    internal interface INativeDiagnosisConnector
    {
        void initialize(DiagnosisIssueConnector connector);
        void clean();
        string startDiagnosis(DiagnosisType type, bool executeOnRemote);
        bool isDiagnosisRunning();
        void cancelDiagnosis();
    }
}
