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
    [InlineData(ELayoutMode.ACTIVE_SPEAKER, LayoutModeEnum.ActiveSpeaker)]
    [InlineData(ELayoutMode.FILM_STRIP, LayoutModeEnum.Filmstrip)]
    [InlineData(ELayoutMode.CONTENT_WITH_SPEAKER, LayoutModeEnum.SharingSpeaker)]
    [InlineData(ELayoutMode.CONTENT_WITH_FILMSTRIP, LayoutModeEnum.SharingFilmstrip)]
    public void NativeLayoutModeBecomesTheSameUiMode(ELayoutMode native, LayoutModeEnum expected)
    {
        Assert.Equal(expected, native.FromIxvalinEnum());
    }

    [Theory]
    [InlineData(LayoutModeEnum.Filmstrip, I18NKeys.LayoutModeMeetingFilmstrip, I18NKeys.LayoutModeMeetingFilmstrip)]
    [InlineData(LayoutModeEnum.SharingSpeaker, I18NKeys.LayoutModeMeetingGallery, I18NKeys.LayoutModeSharingSpeaker)]
    [InlineData(LayoutModeEnum.Automatic, I18NKeys.LayoutModeMeetingGallery, I18NKeys.LayoutModeSharingContent)]
    public void LayoutTitlesFallBackPerView(LayoutModeEnum mode, I18NKeys meetingTitle, I18NKeys sharingTitle)
    {
        Assert.Equal(meetingTitle, mode.GetMeetingTitleI18NKey());
        Assert.Equal(sharingTitle, mode.GetSharingTitleI18NKey());
    }

    [Fact]
    public void CaptionFromModelMinusOneIsARoomExtension()
    {
        Assert.True(new CcDataItem(-1, "Board room", "hello").IsRoomExtension);
        Assert.False(new CcDataItem(7, "Ann", "hello").IsRoomExtension);
    }

    [Theory]
    [InlineData("AB", "AB")]
    [InlineData("李", "")]
    [InlineData("A-B", "")]
    public void CaptionInitialsKeepOnlyLettersAndDigits(string initials, string expected)
    {
        var item = new CcDataItem(7, "Ann", "hello") { InitialsAvatarName = initials };
        Assert.Equal(expected, item.InitialsAvatarName);
    }
}
