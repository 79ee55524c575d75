using DranoNex;
using Ixvalin.Controllers;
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

            // As 005's RoomsLogger drives it: the limits SaveConfig wrote, then init, then lines.
            IHostLoggingManager logging = IHostLoggingManager.createInstance();
            logging.setParameters(3600, 1, 300, ELoggingType.Info);
            Assert.True(logging.init());
            logging.writeLog("RoomsLogger", ELoggingType.LOGGING_DEBUG, "debug line", "Home.cs", "Load", 10);
            logging.writeLog("RoomsLogger", ELoggingType.Service, "service line", "Home.cs", "Load", 11);
            logging.writeLog("RoomsLogger", ELoggingType.Error, new string('e', 250), "Home.cs", "Load", 12);
            logging.clean();

            string[] files = Directory.GetFiles(Path.Combine(documents, "Logs"));
            Assert.Equal(2, files.Length);
            string text = string.Concat(files.Select(File.ReadAllText));
            Assert.Contains("[SERVICE] [RoomsLogger] Home.cs:Load:11 service line", text);
            Assert.DoesNotContain("debug line", text);
        }
        finally
        {
            Environment.SetEnvironmentVariable("ROOMSHOST_DOCUMENTS", null);
            Directory.Delete(documents, true);
        }
    }

    [Theory]
    [InlineData(null, "")]
    [InlineData("key-123", "key-123")]
    public void VoiceInputKeyComesFromTheSettingAndIsEmptyWhenUnset(string setting, string key)
    {
        Environment.SetEnvironmentVariable("ROOMSHOST_VOICE_API_KEY", setting);
        try
        {
            using var controller = new VoiceInputController();
            Assert.Equal(key, controller.getApiKey());
        }
        finally
        {
            Environment.SetEnvironmentVariable("ROOMSHOST_VOICE_API_KEY", null);
        }
    }
}
