namespace RoomsHost.Common.Extensions;

/// <summary>
/// Comparisons of layout sizes that tolerate rounding noise.
/// </summary>
public static class DoubleExtensions
{
    private const double Epsilon = 2.220446049250313e-16;

    public static bool IsZero(this double value) => Math.Abs(value) < 10.0 * Epsilon;

    public static bool IsCloseTo(this double value, double other)
    {
        if (value == other)
        {
            return true;
        }
        double eps = (Math.Abs(value) + Math.Abs(other) + 10.0) * Epsilon;
        double delta = value - other;
        return -eps < delta && eps > delta;
    }
}
