using RoomsHost.Tracking.Parsers;
using Xunit;

namespace RoomsHost.Tests.Tracking;

public class ParserTests
{
    /// <summary>
    /// Only a real bool succeeds; the string "true" fails. On failure Value is null.
    /// </summary>
    public static TheoryData<object, bool> BoolCases => new() { { true, true }, { "true", false }, { null, false } };

    [Theory, MemberData(nameof(BoolCases))]
    public void BoolParserTakesOnlyRealBools(object raw, bool success)
    {
        var result = BoolParser.Parse(raw);
        Assert.Equal(success, result.Success);
        Assert.Equal(success ? raw : null, result.Value);
    }

    /// <summary>
    /// A TimeSpan becomes total seconds as a double: 90 s gives 90d, which the int 90 would not
    /// equal. Ints and text pass unchanged, and other types fail.
    /// </summary>
    public static TheoryData<object, bool, object> DurationCases => new()
    {
        { TimeSpan.FromSeconds(90), true, 90d },
        { 7, true, 7 },
        { "1h", true, "1h" },
        { null, false, null },
        { DateTime.MinValue, false, null },
    };

    [Theory, MemberData(nameof(DurationCases))]
    public void DurationParserGivesSecondsForTimeSpanAndKeepsNumbersAndText(object raw, bool success, object expected)
    {
        var result = DurationParser.Parse(raw);
        Assert.Equal(success, result.Success);
        Assert.Equal(expected, result.Value);
    }
}
