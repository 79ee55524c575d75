using System;

namespace RoomsHost.Utils.QrCodeGenerator;

/// <summary>
/// Computes the Reed-Solomon error-correction codewords for a sequence of data codewords.
/// </summary>
/// <remarks>
/// Setup consumes the degree; <see cref="GetRemainder"/> consumes the data codewords and
/// produces the ECC codewords. The field is GF(2^8) with primitive polynomial
/// x^8+x^4+x^3+x^2+1. Supports degree 1 through 255.
/// </remarks>
internal class ReedSolomonGenerator
{
    /// <summary>
    /// Stores the coefficients computed at setup time. The order of these is from
    /// highest exponent to lowest exponent.
    /// </summary>
    private readonly byte[] _coefficients;

    /// <summary>
    /// Performs setup for computing remainders with <see cref="GetRemainder"/>.
    /// </summary>
    /// <param name="degree">The degree.</param>
    /// <exception cref="ArgumentOutOfRangeException">Thrown if the degree is out of range.</exception>
    internal ReedSolomonGenerator(int degree)
    {
        // The generator polynomial needs at least one root, and GF(2^8) has only 255 nonzero
        // powers of the generator 0x02.
        if (degree < 1 || degree > 255)
        {
            throw new ArgumentOutOfRangeException(nameof(degree), "Degree out of range");
        }

        // Start with the monomial x^0
        _coefficients = new byte[degree];
        // The array holds every coefficient except the implicit leading 1, so index degree-1 is
        // the x^0 term.
        _coefficients[degree - 1] = 1;

        // Compute the product polynomial (x - r^0) * (x - r^1) * (x - r^2) * ... *
        // (x - r^(degree-1)), dropping the highest term, which is always 1 x^degree.
        // This leaves only the coefficients of the lower-order terms.
        var root = 1u;
        for (var i = 0; i < degree; i++)
        {
            // Multiplying by (x - root) in place: each coefficient becomes coeff*root plus the
            // next lower-order coefficient, and in GF(2^8) subtraction is XOR.
            for (var j = 0; j < _coefficients.Length; j++)
            {
                _coefficients[j] = Multiply(_coefficients[j], root);
                if (j + 1 < _coefficients.Length)
                {
                    _coefficients[j] ^= _coefficients[j + 1];
                }
            }

            // The roots are successive powers of 0x02, that is r^0 = 1, r^1 = 2, r^2 = 4, and so
            // on.
            root = Multiply(root, 0x02);
        }
    }

    /// <summary>
    /// Computes the remainder of the division of the data polynomial by this generator's
    /// polynomial.
    /// </summary>
    /// <param name="data">The data codewords.</param>
    /// <returns>The computed remainder.</returns>
    internal byte[] GetRemainder(byte[] data)
    {
        Objects.RequireNonNull(data);
        var result = new byte[_coefficients.Length];
        foreach (var value in data)
        {
            // This is polynomial long division. The leading remainder term cancels against the
            // incoming data byte, and the result scales the generator for this step.
            var factor = (byte)(value ^ result[0]);
            // Shift the remainder one place toward the high-order end and put zero in the freed
            // low-order slot.
            Array.Copy(result, 1, result, 0, result.Length - 1);
            result[^1] = 0;
            for (var j = 0; j < result.Length; j++)
            {
                result[j] ^= Multiply(_coefficients[j], factor);
            }
        }

        return result;
    }

    /// <summary>
    /// Gets the multiplication product of two bytes in GF(2^8).
    /// </summary>
    /// <param name="x">The first number.</param>
    /// <param name="y">The second number.</param>
    /// <returns>The product x times y.</returns>
    private static byte Multiply(uint x, uint y)
    {
        // Russian peasant multiplication
        var z = 0u;
        // Going from the high bit of y down, shift z left each round and reduce modulo 0x11D when
        // bit 8 would overflow, then add x wherever y has a set bit.
        for (var i = 7; i >= 0; i--)
        {
            // z stays below 0x100 before each shift, so z >> 7 is 0 or 1 and the reduction is
            // applied only when the shift carries out of 8 bits.
            z = (z << 1) ^ ((z >> 7) * 0x11D);
            z ^= ((y >> i) & 1) * x;
        }

        // Every reduction keeps z within 8 bits, so the cast loses no information.
        return (byte)z;
    }
}
