/*
 * Accepts only a boxed bool and returns it unchanged as a success. Null and every other type,
 * including strings such as "true", fail with a message.
 */
namespace RoomsHost.Tracking.Parsers
{
    /// <summary>
    /// Bool解析器
    /// </summary>
    internal static class BoolParser
    {
        /// <summary>
        /// 解析
        /// </summary>
        /// <param name="rawValue">原始值</param>
        /// <returns>值解析结果</returns>
        public static ValueParseResult Parse(object rawValue)
        {
            switch (rawValue)
            {
                case null:
                    return ValueParseResult.CreateFail("Can't be null.");

                case bool _:
                    return ValueParseResult.CreateSuccess(rawValue);

                default:
                    return ValueParseResult.CreateFail("Expected type is: bool.");
            }
        }
    }
}
