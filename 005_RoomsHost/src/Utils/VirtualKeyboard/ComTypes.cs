using System;
using System.Runtime.InteropServices;

namespace RoomsHost.Utils.VirtualKeyboard
{
    /// <summary>
    /// The shell's COM classes behind the touch keyboard.
    /// </summary>
    public static class ComTypes
    {
        /// <summary>
        /// The class that implements <see cref="ITipInvocation"/> (UIHostNoLaunch).
        /// </summary>
        public static readonly Type TipInvocationType = Type.GetTypeFromCLSID(new Guid("4ce576fa-83dc-4F88-951c-9d0782b4e376"));
    }

    /// <summary>
    /// The shell broker that hands out <see cref="IInputHostManagerBroker"/>.
    /// </summary>
    [ComImport, Guid("228826af-02e1-4226-a9e0-99a855e455a6")]
    public class ImmersiveShellBroker
    {
    }
}
