using System.Reflection;

namespace RoomsHost.Utils;

public class VersionInfo
{
    /// <summary>
    /// Names the assembly holding this code, RoomsHost.Utils, not the host executable.
    /// </summary>
    public static AssemblyName DllInfo => Assembly.GetExecutingAssembly().GetName();
}
