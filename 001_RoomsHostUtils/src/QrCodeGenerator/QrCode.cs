using System;
using System.Collections.Generic;
using System.Text;

namespace RoomsHost.Utils.QrCodeGenerator;

/// <summary>
/// A QR code symbol (ISO/IEC 18004) holding its data in byte mode at error-correction level M,
/// versions 1 to 40. The smallest version that holds the data is used, and the mask with the
/// lowest penalty score.
/// </summary>
public sealed class QrCode
{
    /// <summary>
    /// The largest version.
    /// </summary>
    public const int MaxVersion = 40;

    // Level M, indexed by version: error-correction codewords per block and number of blocks.
    private static readonly byte[] EccPerBlock =
    {
        0, 10, 16, 26, 18, 24, 16, 18, 22, 22, 26, 30, 22, 22, 24, 24, 28, 28, 26, 26, 26,
        26, 28, 28, 28, 28, 28, 28, 28, 28, 28, 28, 28, 28, 28, 28, 28, 28, 28, 28, 28,
    };

    private static readonly byte[] BlockCount =
    {
        0, 1, 1, 1, 2, 2, 4, 4, 4, 5, 5, 5, 8, 9, 9, 10, 10, 11, 13, 14, 16,
        17, 17, 18, 20, 21, 23, 25, 26, 28, 29, 31, 33, 35, 37, 38, 40, 43, 45, 47, 49,
    };

    /// <summary>
    /// Modules indexed [y, x]; true is dark.
    /// </summary>
    private readonly bool[,] _modules;

    private readonly bool[,] _isFunction;

    private QrCode(int version, byte[] codewords)
    {
        Version = version;
        Size = version * 4 + 17;
        _modules = new bool[Size, Size];
        _isFunction = new bool[Size, Size];
        DrawFunctionPatterns();
        PlaceCodewords(codewords);

        var bestPenalty = int.MaxValue;
        for (var mask = 0; mask < 8; mask++)
        {
            ApplyMask(mask);
            DrawFormatBits(mask);
            var penalty = GetPenalty();
            if (penalty < bestPenalty)
            {
                bestPenalty = penalty;
                Mask = mask;
            }

            ApplyMask(mask);
        }

        ApplyMask(Mask);
        DrawFormatBits(Mask);
    }

    /// <summary>
    /// Gets the version, 1 to 40.
    /// </summary>
    public int Version { get; }

    /// <summary>
    /// Gets the width and height in modules.
    /// </summary>
    public int Size { get; }

    /// <summary>
    /// Gets the mask pattern, 0 to 7.
    /// </summary>
    public int Mask { get; }

    /// <summary>
    /// Encodes a text as UTF-8 bytes.
    /// </summary>
    /// <param name="text">The text.</param>
    /// <returns>The QR code.</returns>
    /// <exception cref="ArgumentException">Thrown if the text does not fit in version 40.</exception>
    public static QrCode EncodeText(string text)
    {
        return EncodeBytes(Encoding.UTF8.GetBytes(Objects.RequireNonNull(text)));
    }

    /// <summary>
    /// Encodes bytes in the smallest version that holds them.
    /// </summary>
    /// <param name="data">The bytes.</param>
    /// <returns>The QR code.</returns>
    /// <exception cref="ArgumentException">Thrown if the data does not fit in version 40.</exception>
    public static QrCode EncodeBytes(byte[] data)
    {
        Objects.RequireNonNull(data);
        var version = 1;
        while (4 + CountBits(version) + data.Length * 8 > GetDataCodewordCount(version) * 8)
        {
            if (++version > MaxVersion)
            {
                throw new ArgumentException("Data too long for a QR code", nameof(data));
            }
        }

        return new QrCode(version, AddErrorCorrection(GetDataCodewords(data, version), version));
    }

    /// <summary>
    /// Gets whether the module at column x, row y is dark; outside the symbol it is light.
    /// </summary>
    public bool GetModule(int x, int y)
    {
        return x >= 0 && x < Size && y >= 0 && y < Size && _modules[y, x];
    }

    /// <summary>
    /// Builds the data codewords: mode 0100, character count, the bytes, terminator and padding.
    /// </summary>
    internal static byte[] GetDataCodewords(byte[] data, int version)
    {
        var buffer = new byte[GetDataCodewordCount(version)];
        var capacity = buffer.Length * 8;
        var length = 0;

        void Append(int value, int bits)
        {
            for (var i = bits - 1; i >= 0; i--, length++)
            {
                buffer[length >> 3] |= (byte)(((value >> i) & 1) << (7 - (length & 7)));
            }
        }

        Append(0b0100, 4);
        Append(data.Length, CountBits(version));
        foreach (var value in data)
        {
            Append(value, 8);
        }

        length = (length + Math.Min(4, capacity - length) + 7) & ~7;
        for (var pad = 0xEC; length < capacity; pad ^= 0xEC ^ 0x11)
        {
            Append(pad, 8);
        }

        return buffer;
    }

    private static int CountBits(int version) => version < 10 ? 8 : 16;

    /// <summary>
    /// Counts the modules left for codewords: all but finders with separators (3 x 64), format
    /// information and dark module (31), timing patterns, alignment patterns (25 each, less the
    /// 5 shared with a timing pattern) and version information (36).
    /// </summary>
    private static int GetRawModuleCount(int version)
    {
        var size = version * 4 + 17;
        var result = size * size - 192 - 31 - 2 * (size - 16);
        if (version >= 2)
        {
            var count = version / 7 + 2;
            result -= 25 * (count * count - 3) - 10 * (count - 2);
        }

        return version >= 7 ? result - 36 : result;
    }

    private static int GetDataCodewordCount(int version)
    {
        return GetRawModuleCount(version) / 8 - BlockCount[version] * EccPerBlock[version];
    }

    /// <summary>
    /// Splits the data codewords into blocks, appends each block's error correction and
    /// interleaves the blocks.
    /// </summary>
    private static byte[] AddErrorCorrection(byte[] data, int version)
    {
        var blockCount = BlockCount[version];
        var total = GetRawModuleCount(version) / 8;
        var shortBlocks = blockCount - total % blockCount;
        var shortLength = total / blockCount - EccPerBlock[version];
        var generator = new ReedSolomonGenerator(EccPerBlock[version]);
        var dataBlocks = new byte[blockCount][];
        var eccBlocks = new byte[blockCount][];
        for (int block = 0, offset = 0; block < blockCount; block++)
        {
            var length = block < shortBlocks ? shortLength : shortLength + 1;
            dataBlocks[block] = data[offset..(offset + length)];
            eccBlocks[block] = generator.GetRemainder(dataBlocks[block]);
            offset += length;
        }

        var result = new List<byte>(total);
        for (var i = 0; i <= shortLength; i++)
        {
            foreach (var block in dataBlocks)
            {
                if (i < block.Length)
                {
                    result.Add(block[i]);
                }
            }
        }

        for (var i = 0; i < EccPerBlock[version]; i++)
        {
            foreach (var block in eccBlocks)
            {
                result.Add(block[i]);
            }
        }

        return result.ToArray();
    }

    private void SetFunction(int x, int y, bool dark)
    {
        _modules[y, x] = dark;
        _isFunction[y, x] = true;
    }

    private void DrawFunctionPatterns()
    {
        for (var i = 0; i < Size; i++)
        {
            SetFunction(6, i, i % 2 == 0);
            SetFunction(i, 6, i % 2 == 0);
        }

        // Finder patterns with their light separators; the ring at distance 2 is light.
        foreach (var (cx, cy) in new[] { (3, 3), (Size - 4, 3), (3, Size - 4) })
        {
            for (var dy = -4; dy <= 4; dy++)
            {
                for (var dx = -4; dx <= 4; dx++)
                {
                    var distance = Math.Max(Math.Abs(dx), Math.Abs(dy));
                    if (cx + dx >= 0 && cx + dx < Size && cy + dy >= 0 && cy + dy < Size)
                    {
                        SetFunction(cx + dx, cy + dy, distance != 2 && distance != 4);
                    }
                }
            }
        }

        var positions = GetAlignmentPositions();
        var last = positions.Length - 1;
        for (var i = 0; i <= last; i++)
        {
            for (var j = 0; j <= last; j++)
            {
                if ((i == 0 && j == 0) || (i == 0 && j == last) || (i == last && j == 0))
                {
                    continue;
                }

                for (var dy = -2; dy <= 2; dy++)
                {
                    for (var dx = -2; dx <= 2; dx++)
                    {
                        SetFunction(positions[i] + dx, positions[j] + dy, Math.Max(Math.Abs(dx), Math.Abs(dy)) != 1);
                    }
                }
            }
        }

        DrawFormatBits(0);
        if (Version >= 7)
        {
            // BCH(18,6) code, generator x^12+x^11+x^10+x^9+x^8+x^5+x^2+1.
            var remainder = Version;
            for (var i = 0; i < 12; i++)
            {
                remainder = (remainder << 1) ^ ((remainder >> 11) * 0x1F25);
            }

            var bits = (Version << 12) | remainder;
            for (var i = 0; i < 18; i++)
            {
                var dark = ((bits >> i) & 1) != 0;
                SetFunction(Size - 11 + i % 3, i / 3, dark);
                SetFunction(i / 3, Size - 11 + i % 3, dark);
            }
        }
    }

    /// <summary>
    /// Centres of the alignment patterns along each axis: 6, then evenly spaced (an even step)
    /// up to Size - 7; version 32 alone uses a step below the rounded-up one.
    /// </summary>
    private int[] GetAlignmentPositions()
    {
        if (Version == 1)
        {
            return Array.Empty<int>();
        }

        var count = Version / 7 + 2;
        var step = Version == 32 ? 26 : (Size - 13 + 2 * count - 3) / (2 * count - 2) * 2;
        var positions = new int[count];
        positions[0] = 6;
        for (var i = 1; i < count; i++)
        {
            positions[i] = Size - 7 - (count - 1 - i) * step;
        }

        return positions;
    }

    /// <summary>
    /// Draws both copies of the format information (level M = 00, then the mask) and the dark
    /// module.
    /// </summary>
    private void DrawFormatBits(int mask)
    {
        // BCH(15,5) code, generator x^10+x^8+x^5+x^4+x^2+x+1, then XOR with 101010000010010.
        var remainder = mask;
        for (var i = 0; i < 10; i++)
        {
            remainder = (remainder << 1) ^ ((remainder >> 9) * 0x537);
        }

        var bits = ((mask << 10) | remainder) ^ 0x5412;
        bool Bit(int i) => ((bits >> i) & 1) != 0;
        for (var i = 0; i < 6; i++)
        {
            SetFunction(8, i, Bit(i));
            SetFunction(5 - i, 8, Bit(i + 9));
        }

        SetFunction(8, 7, Bit(6));
        SetFunction(8, 8, Bit(7));
        SetFunction(7, 8, Bit(8));
        for (var i = 0; i < 8; i++)
        {
            SetFunction(Size - 1 - i, 8, Bit(i));
        }

        for (var i = 8; i < 15; i++)
        {
            SetFunction(8, Size - 15 + i, Bit(i));
        }

        SetFunction(8, Size - 8, true);
    }

    /// <summary>
    /// Places the codeword bits, most significant first, in two-module-wide columns from the
    /// right, going up and down in turn and skipping the vertical timing pattern.
    /// </summary>
    private void PlaceCodewords(byte[] codewords)
    {
        var bit = 0;
        var upward = true;
        for (var right = Size - 1; right > 0; right -= 2)
        {
            if (right == 6)
            {
                right--;
            }

            for (var n = 0; n < Size; n++)
            {
                var y = upward ? Size - 1 - n : n;
                for (var x = right; x >= right - 1; x--)
                {
                    if (!_isFunction[y, x] && bit < codewords.Length * 8)
                    {
                        _modules[y, x] = ((codewords[bit >> 3] >> (7 - (bit & 7))) & 1) != 0;
                        bit++;
                    }
                }
            }

            upward = !upward;
        }
    }

    /// <summary>
    /// Inverts the non-function modules where the mask condition holds (row i, column j); applying
    /// it twice undoes it.
    /// </summary>
    private void ApplyMask(int mask)
    {
        for (var i = 0; i < Size; i++)
        {
            for (var j = 0; j < Size; j++)
            {
                var invert = mask switch
                {
                    0 => (i + j) % 2 == 0,
                    1 => i % 2 == 0,
                    2 => j % 3 == 0,
                    3 => (i + j) % 3 == 0,
                    4 => (i / 2 + j / 3) % 2 == 0,
                    5 => i * j % 2 + i * j % 3 == 0,
                    6 => (i * j % 2 + i * j % 3) % 2 == 0,
                    _ => ((i + j) % 2 + i * j % 3) % 2 == 0,
                };
                _modules[i, j] ^= invert && !_isFunction[i, j];
            }
        }
    }

    /// <summary>
    /// Scores the symbol: runs of five or more (3 + excess), 2x2 blocks of one colour (3 each),
    /// 1:1:3:1:1 finder-like patterns beside four light modules (40 each) and the deviation of
    /// the dark share from 50 % (10 per whole 5 %).
    /// </summary>
    private int GetPenalty()
    {
        var penalty = 0;
        var dark = 0;
        for (var a = 0; a < Size; a++)
        {
            penalty += GetLinePenalty(i => _modules[a, i]) + GetLinePenalty(i => _modules[i, a]);
        }

        for (var y = 0; y < Size; y++)
        {
            for (var x = 0; x < Size; x++)
            {
                dark += _modules[y, x] ? 1 : 0;
                if (x > 0 && y > 0 && _modules[y, x] == _modules[y - 1, x] && _modules[y, x] == _modules[y, x - 1]
                    && _modules[y, x] == _modules[y - 1, x - 1])
                {
                    penalty += 3;
                }
            }
        }

        var total = Size * Size;
        return penalty + Math.Abs(dark * 20 - total * 10) / total * 10;
    }

    private int GetLinePenalty(Func<int, bool> module)
    {
        var penalty = 0;
        var run = 1;
        for (var i = 1; i <= Size; i++)
        {
            if (i < Size && module(i) == module(i - 1))
            {
                run++;
                continue;
            }

            penalty += run >= 5 ? run - 2 : 0;
            run = 1;
        }

        bool IsLight(int from, int to)
        {
            for (var i = Math.Max(from, 0); i < Math.Min(to, Size); i++)
            {
                if (module(i))
                {
                    return false;
                }
            }

            return true;
        }

        for (var i = 0; i + 7 <= Size; i++)
        {
            if (module(i) && !module(i + 1) && module(i + 2) && module(i + 3) && module(i + 4) && !module(i + 5)
                && module(i + 6) && (IsLight(i - 4, i) || IsLight(i + 7, i + 11)))
            {
                penalty += 40;
            }
        }

        return penalty;
    }
}
