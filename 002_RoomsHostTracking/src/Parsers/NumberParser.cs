namespace RoomsHost.Tracking.Parsers
{
    /// <summary>
    /// 数字判断
    /// </summary>
    internal static class NumberParser
    {
        public static bool IsNumber(object value)
        {
            // Only boxed numeric types count; numeric strings, char and bool do not.
            return value is sbyte || value is byte || value is short || value is ushort ||
                   value is int || value is uint || value is long || value is ulong ||
                   value is float || value is double || value is decimal;
        }
    }
}
