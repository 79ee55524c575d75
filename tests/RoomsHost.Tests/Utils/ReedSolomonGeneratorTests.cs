using RoomsHost.Utils.QrCodeGenerator;
using Xunit;

namespace RoomsHost.Tests.Utils;

public class ReedSolomonGeneratorTests
{
    [Fact]
    public void RemainderOfHelloWorldVersion1MIsItsKnownErrorCorrection()
    {
        // "HELLO WORLD" in alphanumeric mode, version 1-M: 16 data codewords, 10 ECC codewords.
        byte[] data = { 32, 91, 11, 120, 209, 114, 220, 77, 67, 64, 236, 17, 236, 17, 236, 17 };
        // The ten remainder bytes are the symbol's error-correction codewords.
        byte[] expected = { 196, 35, 39, 119, 235, 215, 231, 226, 93, 23 };

        Assert.Equal(expected, new ReedSolomonGenerator(10).GetRemainder(data));
    }

    /// <summary>
    /// 256 is the first degree above the allowed 1 to 255.
    /// </summary>
    [Theory]
    [InlineData(256)]
    public void DegreeOutsideOneTo255IsRefused(int degree)
    {
        Assert.Throws<ArgumentOutOfRangeException>(() => new ReedSolomonGenerator(degree));
    }

    [Fact]
    public void NullDataIsRefused()
    {
        // Null data must throw ArgumentNullException, not NullReferenceException.
        Assert.Throws<ArgumentNullException>(() => new ReedSolomonGenerator(10).GetRemainder(null));
    }
}
