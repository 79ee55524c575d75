using System.Diagnostics;
using System.Text;
using RoomsHost.Common.Helpers;
using RoomsHost.Utils.Logger;
namespace RoomsHost;

/// <summary>
/// What the program knows about its own run, for crash reports, feedback logs and the native
/// core's request for the CLR stack.
/// </summary>
public static class ExceptionInfo
{
	public static DateTime StartupDateTime { get; set; } = DateTime.UtcNow;

	/// <summary>
	/// -1 when no dwm ran at start; another id later means dwm restarted during this run.
	/// </summary>
	public static int StartupDwmProcessId { get; set; } = -1;

	public static string AppDispatcherUnhandledException { get; set; } = string.Empty;

	/// <summary>
	/// Set by the debug panel just before it crashes the program on purpose.
	/// </summary>
	public static string SimulationCrashInfo { get; set; } = string.Empty;

	public static void AppendDebugMsg(ref StringBuilder stringBuilder)
	{
		DateTime now = DateTime.UtcNow;
		stringBuilder.AppendLine($"StartupDateTime(UTC)={StartupDateTime:yyyy-MM-dd HH:mm:ss.fff},Now(UTC)={now:yyyy-MM-dd HH:mm:ss.fff},RunningTime={now - StartupDateTime}");
		Process process = ProscessHelper.CurrentProcess;
		stringBuilder.AppendLine($"Process:{ProscessHelper.GetPocessString(process)},Threads={process.Threads.Count},ManagedMemory={GC.GetTotalMemory(forceFullCollection: false) / 1024 / 1024}");
		int dwmProcessId = ProscessHelper.DwmProcess?.Id ?? (-1);
		stringBuilder.AppendLine($"StartupDwmProcessId={StartupDwmProcessId},DwmProcessId={dwmProcessId},DwmRestarted={dwmProcessId != StartupDwmProcessId}");
		if (!string.IsNullOrEmpty(SimulationCrashInfo))
		{
			stringBuilder.AppendLine("SimulationCrashInfo=" + SimulationCrashInfo);
		}
		if (!string.IsNullOrEmpty(AppDispatcherUnhandledException))
		{
			stringBuilder.AppendLine("AppDispatcherUnhandledException=" + AppDispatcherUnhandledException);
		}
	}

	/// <summary>
	/// Writes the runtime report to the log under the given reason and returns it.
	/// </summary>
	public static string GetAppRuntimeInfo(string reason)
	{
		StringBuilder stringBuilder = new StringBuilder();
		stringBuilder.AppendLine($"[{reason}]");
		AppendDebugMsg(ref stringBuilder);
		stringBuilder.AppendLine(RoomsLogHistoryHelper.Instance.GetHistory());
		string info = stringBuilder.ToString();
		Log.Instance?.Error(info);
		return info;
	}

	/// <summary>
	/// The runtime report and the managed stack of the calling thread.
	/// </summary>
	public static string GetClrStackInfo()
	{
		StringBuilder stringBuilder = new StringBuilder();
		AppendDebugMsg(ref stringBuilder);
		stringBuilder.AppendLine("ClrStack:");
		stringBuilder.Append(Environment.StackTrace);
		return stringBuilder.ToString();
	}
}
