/*
 * Loads the AssemblyName of the running assembly and of four companion libraries once, in the
 * static constructor, and keeps them in read-only fields with a version string for the app.
 * GetDllInfo runs the five names through GetDllInfoString in a fixed order and returns one text
 * line per assembly.
 */
using System.Reflection;

namespace RoomsHost.Utils;

internal static class AssemblyInfoHelper
{
    public static readonly AssemblyName RoomsHostMain;
    public static readonly AssemblyName RoomsHostCommon;
    public static readonly AssemblyName RoomsHostTracking;
    public static readonly AssemblyName RoomsHostEmojis;
    public static readonly AssemblyName RoomsHostUtils;

    public static readonly string AppVersionInfo;

    static AssemblyInfoHelper()
    {
        RoomsHostMain = null!;
        RoomsHostCommon = null!;
        RoomsHostTracking = null!;
        RoomsHostEmojis = null!;
        RoomsHostUtils = null!;
        AppVersionInfo = string.Empty;

        RoomsHostMain = Assembly.GetExecutingAssembly().GetName();
        RoomsHostCommon = RoomsHost.Common.VersionInfo.DllInfo;
        RoomsHostTracking = RoomsHost.Tracking.VersionInfo.DllInfo;
        RoomsHostEmojis = RoomsHost.Emojis.VersionInfo.DllInfo;
        RoomsHostUtils = VersionInfo.DllInfo;

        AppVersionInfo = RoomsHostMain?.Version?.ToString() ?? "0.0.0.0";
    }


    public static List<string> GetDllInfo()
    {
        return
        [
            GetDllInfoString(RoomsHostMain),
            GetDllInfoString(RoomsHostCommon),
            GetDllInfoString(RoomsHostTracking),
            GetDllInfoString(RoomsHostEmojis),
            GetDllInfoString(RoomsHostUtils)
        ];
    }

    public static string GetDllInfoString(AssemblyName assemblyName)
    {
        return $"Name:{assemblyName.Name}.dll,Version:{assemblyName.Version}";
    }
}
