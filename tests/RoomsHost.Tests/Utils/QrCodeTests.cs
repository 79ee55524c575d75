using System.Security.Cryptography;
using System.Text;
using RoomsHost.Utils.QrCodeGenerator;
using Xunit;

namespace RoomsHost.Tests.Utils;

public class QrCodeTests
{
    [Fact]
    public void JoinUrlEncodesToTheReferenceSymbol()
    {
        // The URL HomeMeetingInfos builds (81 bytes): version 4-M holds 62 bytes, 5-M holds 84.
        var qr = QrCode.EncodeText("https://app.meetingrooms.example/rooms/scan?rid=3f2a9c1e7b5d4a60&ts=1700000000000");

        Assert.Equal(5, qr.Version);
        Assert.Equal(37, qr.Size);
        Assert.Equal(4, qr.Mask);
        // Format information for level M, mask 4 (ISO/IEC 18004 Table C.1), in both copies, most
        // significant bit first.
        Assert.Equal("100010111111001", Read(qr, (0, 8), (1, 8), (2, 8), (3, 8), (4, 8), (5, 8), (7, 8), (8, 8),
            (8, 7), (8, 5), (8, 4), (8, 3), (8, 2), (8, 1), (8, 0)));
        Assert.Equal("100010111111001", Read(qr, (8, 36), (8, 35), (8, 34), (8, 33), (8, 32), (8, 31), (8, 30),
            (29, 8), (30, 8), (31, 8), (32, 8), (33, 8), (34, 8), (35, 8), (36, 8)));
        // Rows top to bottom as '1' (dark) and '0'; the digest is that of an independent encoder's
        // symbol for the same text at version 5-M with mask 4.
        var rows = new StringBuilder();
        for (var y = 0; y < qr.Size; y++)
        {
            for (var x = 0; x < qr.Size; x++)
            {
                rows.Append(qr.GetModule(x, y) ? '1' : '0');
            }
        }

        Assert.Equal("D90A1AE0EDC91C9B6F5DF08220D5FDB05326CDE0ADF5FDD87E5F6F4D1ADCD6AA",
            Convert.ToHexString(SHA256.HashData(Encoding.ASCII.GetBytes(rows.ToString()))));
    }

    [Theory]
    // Mode 0100, count 00000001 (8 bits below version 10), 'a' 01100001, terminator 0000, then
    // the pad codewords 236 and 17 in turn up to 16 data codewords.
    [InlineData(1, new byte[] { 64, 22, 16, 236, 17, 236, 17, 236, 17, 236, 17, 236, 17, 236, 17, 236 })]
    // From version 10 the count takes 16 bits.
    [InlineData(10, new byte[] { 64, 0, 22, 16, 236, 17 })]
    public void ByteModeDataCodewordsFollowTheStandard(int version, byte[] expectedStart)
    {
        var codewords = QrCode.GetDataCodewords(Encoding.ASCII.GetBytes("a"), version);

        Assert.Equal(expectedStart, codewords[..expectedStart.Length]);
        Assert.Equal(version == 1 ? 16 : 216, codewords.Length);
    }

    [Fact]
    public void DataBeyondVersion40MIsRefused()
    {
        Assert.Equal(40, QrCode.EncodeBytes(new byte[2331]).Version);
        Assert.Throws<ArgumentException>(() => QrCode.EncodeBytes(new byte[2332]));
    }

    private static string Read(QrCode qr, params (int X, int Y)[] modules)
    {
        return string.Concat(modules.Select(m => qr.GetModule(m.X, m.Y) ? '1' : '0'));
    }
}
