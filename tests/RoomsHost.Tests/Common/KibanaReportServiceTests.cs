using DranoNex;
using RoomsHost.Common.Services;
using RoomsHost.Utils.Logger;
using Xunit;

namespace RoomsHost.Tests.Common;

[Collection("NativeCore")]
public class KibanaReportServiceTests
{
    [Fact]
    public void ARenderExceptionIsReportedWithTheFullMeetingId()
    {
        TestLog.Ensure();
        // A fresh folder per run, so the Logs folder holds only this run's file and Single finds
        // it.
        string documents = Path.Combine(Path.GetTempPath(), "roomshost-tests-" + Guid.NewGuid().ToString("N"));
        // Set before the logging manager is created so the log is written under this folder.
        Environment.SetEnvironmentVariable("ROOMSHOST_DOCUMENTS", documents);
        IHostLoggingManager log = IHostLoggingManager.createInstance();
        try
        {
            // The core writes what it reports to the host log.
            log.init();
            new KibanaReportService().RenderEventReport.ReportRenderException(new LogTransInfo(), "no frame", "123456789", "FKABCDE", "Gallery");
            // Cleaned before the file is read; the finally cleans again, so a second clean must be
            // harmless.
            log.clean();
            string text = File.ReadAllText(Directory.GetFiles(Path.Combine(documents, "Logs")).Single());
            Assert.Contains("\"EventName\":\"Render_Event_Exception\"", text);
            // The meeting id must appear in full, not shortened.
            Assert.Contains("\"MeetingId\":\"123456789\"", text);
        }
        finally
        {
            log.clean();
            Environment.SetEnvironmentVariable("ROOMSHOST_DOCUMENTS", null);
            Directory.Delete(documents, true);
        }
    }
}
