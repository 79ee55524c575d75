using Ixvalin;
using RoomsHost.Common.Enums;
using RoomsHost.I18N;
using RoomsHost.Tests.Common;
using RoomsHost.UserControls;
using Xunit;

namespace RoomsHost.Tests.App.UserControls;

public class UserControlsRulesTests
{
    public UserControlsRulesTests() => TestLog.Ensure();

    [Theory]
    [InlineData(ELayoutMode.CONTENT_WITH_SPEAKER, LayoutModeEnum.SharingSpeaker)]
    public void NativeLayoutModeBecomesTheSameUiMode(ELayoutMode native, LayoutModeEnum expected)
    {
        // The native layout mode maps to the UI mode of the same meaning.
        Assert.Equal(expected, native.FromIxvalinEnum());
    }

    [Theory]
    [InlineData(LayoutModeEnum.Filmstrip, "LayoutModeMeetingFilmstrip", "LayoutModeMeetingFilmstrip")]
    [InlineData(LayoutModeEnum.Automatic, "LayoutModeMeetingGallery", "LayoutModeSharingContent")]
    public void LayoutTitlesFallBackPerView(LayoutModeEnum mode, string meetingTitle, string sharingTitle)
    {
        Assert.Equal(Enum.Parse<I18NKeys>(meetingTitle), mode.GetMeetingTitleI18NKey());
        Assert.Equal(Enum.Parse<I18NKeys>(sharingTitle), mode.GetSharingTitleI18NKey());
    }

    [Fact]
    public void CaptionFromModelMinusOneIsARoomExtension()
    {
        // A model ID of -1 marks a caption from a room extension.
        Assert.True(new CcDataItem(-1, "Board room", "hello").IsRoomExtension);
        Assert.False(new CcDataItem(7, "Ann", "hello").IsRoomExtension);
    }

    [Theory]
    [InlineData("AB", "AB")]
    [InlineData("李", "")]
    public void CaptionInitialsKeepOnlyLettersAndDigits(string initials, string expected)
    {
        var item = new CcDataItem(7, "Ann", "hello") { InitialsAvatarName = initials };
        Assert.Equal(expected, item.InitialsAvatarName);
    }
}
