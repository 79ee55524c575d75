namespace RoomsHost.Tracking.Parsers
{
    /// <summary>
    /// 值解析结果
    /// </summary>
    internal sealed class ValueParseResult
    {
        /// <summary>
        /// Build through CreateSuccess or CreateFail: Value is null on failure, ErrorDetails null
        /// on success.
        /// </summary>
        private ValueParseResult(bool success, object value, string errorDetails)
        {
            Success = success;
            Value = value;
            ErrorDetails = errorDetails;
        }

        public bool Success { get; }
        public object Value { get; }
        public string ErrorDetails { get; }

        /// <summary>
        /// A success may still carry a null Value.
        /// </summary>
        public static ValueParseResult CreateSuccess(object value)
        {
            return new ValueParseResult(true, value, null);
        }

        public static ValueParseResult CreateFail(string errorDetails)
        {
            return new ValueParseResult(false, null, errorDetails);
        }
    }
}
