using RoomsHost.Utils.Logger;
using Xunit;

namespace RoomsHost.Tests.Common;

[Collection("NativeCore")]
public class RoomsLoggerTests
{
    [Fact]
    public void InfoIsLoggedAtTheServiceLevelWithItsCallerAndLinesBelowTheLevelAreNot()
    {
        // The core writes the host's log under the documents folder.
        string documents = Path.Combine(Path.GetTempPath(), "roomshost-tests-" + Guid.NewGuid().ToString("N"));
        Environment.SetEnvironmentVariable("ROOMSHOST_DOCUMENTS", documents);
        try
        {
            TestLog.Ensure();
            // Disposing the logger closes it before its files are read.
            using (var logger = new RoomsLogger(documents))
            {
                // An Info line through WriteLog is below the logger's level and must not be
                // written; Info() writes at SERVICE level.
                logger.WriteLog(RoomsLogger.MODULE_NAME, LoggingType.Info, "info line", null, "Load", "Home.cs", 10);
                logger.Info("service line");
            }

            // All files are read in case the logger writes more than one.
            string text = string.Concat(Directory.GetFiles(Path.Combine(documents, "Logs")).Select(File.ReadAllText));
            // The caller line number varies, so the match stops after the member name.
            Assert.Contains($"[SERVICE] [RoomsLogger] RoomsLoggerTests.cs:{nameof(InfoIsLoggedAtTheServiceLevelWithItsCallerAndLinesBelowTheLevelAreNot)}:", text);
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
