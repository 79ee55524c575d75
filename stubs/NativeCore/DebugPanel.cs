// Stands in for the native meeting core, which cannot be had: the debug panel's calls into it
// (join and leave a meeting by number, share the HDMI input, the AEC audio dump, issue reports and
// feedback, the host's version and environment).
using DranoNex;
using Ixvalin;

namespace NativeCore;

[NativeBehaviour(typeof(IDebugPanelViewModel))]
internal class DebugPanelViewModel : NativeObject
{
    /// <summary>Joins by number as the home and the touch panel do.</summary>
    public void joinMeeting(string strMeetingID) => Meeting.Join(strMeetingID, "", false);

    public void leaveMeeting() => Meeting.Leave(ELeaveMeetingReason.K_BY_ACTION);

    public void startHDMISharing() => Meeting.SetSharing(true);

    public void setAecDumpEnable(bool enable) => AudioDump.Set(ERseMeetingType.BELDAVO, enable);

    public void sendReportIssue(string strMsg, EReportIssueType reportType) => Report($"[{reportType}] {strMsg}");

    public void sendFeedBackCustomMsg(string strMsg) => Report(strMsg);

    /// <summary>The core writes what it reports to the host log.</summary>
    private static void Report(string message)
        => Core.Instance<IHostLoggingManager>().writeLog("ReportIssue", ELoggingType.Service, message, "", nameof(Report), 0);

    public bool isProductionEnv() => Core.Instance<IRoomsHostManager>().isProduction();

    public string getHostVersion() => Core.RuntimeProvider?.getAppVersion() ?? "";
}
