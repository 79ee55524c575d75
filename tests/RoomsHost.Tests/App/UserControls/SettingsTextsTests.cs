using RoomsHost.Common.Extensions;
using Xunit;

namespace RoomsHost.Tests.App.UserControls;

public class SettingsTextsTests
{
    [Fact]
    public void SettingsRowTextsComeFromTheEmbeddedTableAndUnknownKeysShowAsIs()
    {
        var texts = LanguageExtensions.Instance.Multilingual;
        Assert.Equal("Test", texts["SettingsControl_SpeakerDeviceConfig_Test_Text"]);
        // A key missing from the table is shown as the key itself.
        Assert.Equal("NoSuchKey", texts["NoSuchKey"]);
    }
}
