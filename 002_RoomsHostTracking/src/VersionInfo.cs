/*
 * Gives the name and version of the assembly holding this class through DllInfo, which reads them
 * afresh on each access.
 */
using System.Reflection;

namespace RoomsHost.Tracking;

    public class VersionInfo
    {
        public static AssemblyName DllInfo => Assembly.GetExecutingAssembly().GetName();
    }
