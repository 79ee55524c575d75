namespace RoomsHost;

/// <summary>
/// Names of the program's parts, put first in a log line to tell which part wrote it.
/// </summary>
public static class HostPackages
{
	public const string Meeting = "Meeting";
}
