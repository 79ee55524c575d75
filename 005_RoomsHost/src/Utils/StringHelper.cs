/*
 * String extension checks, plus a shortener that cuts display names to a fixed length.
 */
namespace RoomsHost.Utils
{
    using System.Text.RegularExpressions;

    public static class StringHelper
    {
        public static bool IsEnglishLettersAndNumbers(this string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return false;
            }

            // The pattern is anchored, so every character must be an ASCII letter or digit. Null
            // or empty input fails before the regex runs.
            return IsMatch("^[A-Za-z0-9]+$", value);
        }

        private static bool IsMatch(string regex, string value)
        {
            Regex objAlphaPattern = new Regex(regex);
            return objAlphaPattern.IsMatch(value);
        }

        /// <summary>
        /// Determine whether a string is null empty or white space.
        /// </summary>
        public static bool IsNullOrEmptyOrWhiteSpace(this string value)
        {
            // IsNullOrWhiteSpace alone already covers null and empty, so the result equals that
            // call.
            if (string.IsNullOrEmpty(value) || string.IsNullOrWhiteSpace(value))
            {
                return true;
            }

            return false;
        }

        public static string DisplayNameTruncation(string name, int truncationLength)
        {
            if (name.Length <= truncationLength)
            {
                return name;
            }

            // Keeps truncationLength - 1 characters and adds an ellipsis, so the result is exactly
            // truncationLength long. For example, "Conference" with 6 gives "Confe…".
            return name.Substring(0, truncationLength - 1) + "…";
        }
    }
}
