using RoomsHost.Common.Services;
using Xunit;

namespace RoomsHost.Tests.Common;

[Collection("NativeCore")]
public class RoomsHostManagerServiceTests
{
    [Fact]
    public void TheDebugConfigSavedAtAFirstStartMarksTheEnvironmentChangedAtTheNext()
    {
        TestLog.Ensure();
        // The service keeps the documents folder the core names when it is first used.
        string documents = Path.Combine(Path.GetTempPath(), "roomshost-tests-" + Guid.NewGuid().ToString("N"));
        Environment.SetEnvironmentVariable("ROOMSHOST_DOCUMENTS", documents);
        try
        {
            // Program.Main: a start that finds no debug config saves an empty one; the next start
            // tells the core that its environment config changed.
            File.Delete(RoomsHostManagerService.RoomsDebugConfigPath);
            Assert.False(RoomsHostManagerService.IsEnvConfigChanged);
            RoomsHostManagerService.SaveDebugConfig("");
            Assert.True(RoomsHostManagerService.IsEnvConfigChanged);
        }
        finally
        {
            File.Delete(RoomsHostManagerService.RoomsDebugConfigPath);
            Environment.SetEnvironmentVariable("ROOMSHOST_DOCUMENTS", null);
            if (Directory.Exists(documents))
                Directory.Delete(documents, true);
        }
    }
}
