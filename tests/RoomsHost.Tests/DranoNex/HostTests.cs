using DranoNex;
using RoomsHost.Tests.Common;
using RoomsHost.Utils.Logger;
using Xunit;

namespace RoomsHost.Tests.DranoNex;

[Collection("NativeCore")]
public class HostTests
{
    [Fact]
    public void LogLinesAtTheLevelAndWithinTheLimitsGoToFilesUnderTheDocumentsPath()
    {
        string documents = Path.Combine(Path.GetTempPath(), "roomshost-tests-" + Guid.NewGuid().ToString("N"));
        Environment.SetEnvironmentVariable("ROOMSHOST_DOCUMENTS", documents);
        try
        {
            IRoomsHostManager host = IRoomsHostManager.createInstance();
            Assert.Equal(documents, host.getDocumentsPath());
            Assert.False(host.isProduction());

            // 005's RoomsLogger: the limits SaveConfig wrote, at the production build's level (Service).
            TestLog.Ensure();
            new LogConfig(documents).SaveConfig(3600, 1, 300);
            using (var logger = new RoomsLogger(documents))
            {
                logger.WriteLog(RoomsLogger.MODULE_NAME, LoggingType.Info, "info line", null, "Load", "Home.cs", 10);
                logger.Info("service line");
                logger.Error(new string('e', 250));
            }

            string[] files = Directory.GetFiles(Path.Combine(documents, "Logs"));
            Assert.Equal(2, files.Length);
            string text = string.Concat(files.Select(File.ReadAllText));
            Assert.Contains("[SERVICE] [RoomsLogger] HostTests.cs:LogLinesAtTheLevelAndWithinTheLimitsGoToFilesUnderTheDocumentsPath:", text);
            Assert.Contains("service line", text);
            Assert.DoesNotContain("info line", text);
        }
        finally
        {
            Environment.SetEnvironmentVariable("ROOMSHOST_DOCUMENTS", null);
            Directory.Delete(documents, true);
        }
    }
}
