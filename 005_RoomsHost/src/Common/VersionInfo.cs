/*
 * Exposes the assembly name and version of the assembly containing this class, read again through
 * reflection on each access.
 */
using System.Reflection;

namespace RoomsHost.Common
{
    public class VersionInfo
    {
        public static AssemblyName DllInfo { get { return Assembly.GetExecutingAssembly().GetName(); } }
    }
}
