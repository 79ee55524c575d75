using Xunit;
using BannerFormat = RoomsHost.Views.Banners.IFormatProvider;

namespace RoomsHost.Tests.App.Views;

public class BannerFormatProviderTests
{
    /// <summary>
    /// Nine-digit ids are grouped in threes; seven stay as they are. A device name keeps what lies
    /// inside its outer brackets, and unbalanced brackets leave it unchanged. User names over the
    /// limit keep 19 characters plus an ellipsis, incoming-call names 20. 5400 seconds gives "1". A
    /// calendar status gets a leading space and brackets, while empty stays empty.
    /// </summary>
    public static TheoryData<BannerFormat, string, string> Cases => new()
    {
        { BannerFormat.BannerMeetingIdConverter, "123456789", "123-456-789" },
        { BannerFormat.BannerMeetingIdConverter, "1234567", "1234567" },
        { BannerFormat.BannerDeviceNameTruncation, "Room A (Board (B))", "Board (B)" },
        { BannerFormat.BannerDeviceNameTruncation, "Room A (Board", "Room A (Board" },
        { BannerFormat.BannerUserNameDisplayNameTruncation, new string('a', 25), new string('a', 19) + "…" },
        { BannerFormat.BannerUserNameDisplayNameTruncation, "Alice", "Alice" },
        { BannerFormat.BeldavoEventIncomingVideoCallFormat, new string('b', 25), new string('b', 20) + "…" },
        { BannerFormat.BannerWebinarMaxLiveSessionDurationFormat, "5400", "1" },
        { BannerFormat.BannerCalendarUnavalibleFormat, "Busy", " (Busy)" },
        { BannerFormat.BannerCalendarUnavalibleFormat, "", "" },
    };

    [Theory]
    [MemberData(nameof(Cases))]
    public void FormatsTheBannerParameter(BannerFormat provider, string value, string expected)
    {
        // Every provider must yield exactly one formatted argument.
        Assert.Equal(expected, Assert.Single(provider.Format(value)));
    }
}
