using System.Reflection;

namespace RoomsHost.Emojis;

/// <summary>
/// The emoji code ships inside the host assembly, so this names the host assembly.
/// </summary>
public class VersionInfo
{
    public static AssemblyName DllInfo => Assembly.GetExecutingAssembly().GetName();
}
