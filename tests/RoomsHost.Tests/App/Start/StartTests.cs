using System.Globalization;
using RoomsHost.Common.Helpers;
using RoomsHost.Tests.Common;
using RoomsHost.Utils;
using Xunit;

namespace RoomsHost.Tests.App.Start;

public class StartTests
{
    public StartTests() => TestLog.Ensure();

    [Fact]
    public void StartStampsAreLongLocalAndUtcTimes()
    {
        // Both stamps must match "yyyy-MM-dd HH:mm:ss.fff" exactly, or ParseExact throws.
        var utc = DateTime.ParseExact(DateTimeUtil.GetNowUtcTimeStamp(), "yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture);
        var local = DateTime.ParseExact(DateTimeUtil.GetNowLocalTimeStamp(), "yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture);
        var fromMilliseconds = DateTimeUtil.GetDateTimeFromUtcTimestamp(DateTimeUtil.GetUtcTimeStampMilliseconds());

        // 0 to 5 seconds: no stamp is in the future and each was taken just now.
        Assert.InRange((DateTime.UtcNow - utc).TotalSeconds, 0, 5);
        Assert.InRange((DateTime.Now - local).TotalSeconds, 0, 5);
        Assert.InRange((DateTime.UtcNow - fromMilliseconds).TotalSeconds, 0, 5);
        // A time 2 minutes old has passed a 1-minute limit. The present time has not.
        Assert.True(DateTimeUtil.CheckUtcTimeoutByMinutes(DateTime.UtcNow.AddMinutes(-2), 1));
        Assert.False(DateTimeUtil.CheckUtcTimeoutByMinutes(DateTime.UtcNow, 1));
    }

    [Theory]
    [InlineData("Asia/Tokyo", 0, 540)]
    [InlineData("Not/AZone", 345, 345)]
    public void RegionalOffsetIsTheZonesMinutesFromUtc(string timeZone, int reportedOffset, int expected)
    {
        // A known zone gives its own offset and ignores the reported one (Tokyo is 540). An
        // unknown name keeps the reported 345.
        Assert.Equal(expected, (int)TimeZoneHelper.GetMinterDiffWithUTC(timeZone, reportedOffset));
    }

    [Fact]
    public void NoZoneAndNoOffsetMeanTheLocalZone()
    {
        // It is the very TimeZoneInfo.Local object, not an equal copy.
        Assert.Same(TimeZoneInfo.Local, TimeZoneHelper.GetTimeZoneInfoByOlsonNameAndOffsetInMinutes(string.Empty, 0));
    }

    [Fact]
    public void RuntimeReportCarriesTheCrashContext()
    {
        int dwmProcessId = ExceptionInfo.StartupDwmProcessId;
        // No DWM process carries this ID, so the report counts the DWM as restarted.
        ExceptionInfo.StartupDwmProcessId = int.MaxValue;
        ExceptionInfo.SimulationCrashInfo = "DebugPanelViewModel.SimulationUICrash";
        ExceptionInfo.AppDispatcherUnhandledException = "System.NullReferenceException: boom";
        try
        {
            string report = ExceptionInfo.GetAppRuntimeInfo("CurrentDomain_UnhandledException");

            Assert.StartsWith("[CurrentDomain_UnhandledException]", report);
            Assert.Contains($"StartupDwmProcessId={int.MaxValue}", report);
            Assert.Contains("DwmRestarted=True", report);
            Assert.Contains("SimulationCrashInfo=DebugPanelViewModel.SimulationUICrash", report);
            Assert.Contains("AppDispatcherUnhandledException=System.NullReferenceException: boom", report);
            Assert.Contains($"ID={Environment.ProcessId}", report);
            // The report is also written to the log under its tag.
            Assert.Contains(TestLog.Ensure().Lines, line => line.Contains("[CurrentDomain_UnhandledException]"));
            // The CLR stack is taken where it is asked for, so it names this test.
            Assert.Contains(nameof(RuntimeReportCarriesTheCrashContext), ExceptionInfo.GetClrStackInfo());
        }
        finally
        {
            // These are static, so they are put back for later tests.
            ExceptionInfo.StartupDwmProcessId = dwmProcessId;
            ExceptionInfo.SimulationCrashInfo = string.Empty;
            ExceptionInfo.AppDispatcherUnhandledException = string.Empty;
        }
    }
}
