/*
 * Maps the error that a sign-in redirect URI carries in its query string to an ErrorType. The
 * error parameter is tried first as JSON, and its code field is compared to a fixed value. If that
 * parameter is missing or is not JSON, error_description is checked for a leading error code.
 * Every other case is UNKNOWN. UriParameter holds the query and JSON key names and the values they
 * are matched against.
 */
namespace RoomsHost.Utils
{
    using System;
    using System.Text.Json;

    public class UriParameter
    {
        public const string CODE = "code";

        public const string ERROR = "error";

        public const string T = "t";

        public const string ERROR_DESCRIPTION = "error_description";

        public const string JSON_NAME_CODE = "code";

        public const string JSON_NAME_CODE_VALUE = "no_rc_teams_account";

        public const string BRAND_DOES_NOT_SUPPORT_ERROR_CODE = "OAU-233";

        public const string DISCOVERY_URL = "discovery_uri";

        public const string TOKEN_URL = "token_uri";
    }

    public static class SignInUriParserHelper
    {
        public static ErrorType ParseValidationError(Uri uri)
        {
            // GetQueryParameter returns the value unescaped, so percent-encoded JSON arrives here
            // as plain JSON text.
            var error = uri.GetQueryParameter(UriParameter.ERROR);
            var errorJSON = StringToJSON(error);
            if (errorJSON != null)
            {
                // Once the error parameter parses as JSON, the result comes from it alone, and
                // error_description is never read.
                return ParseErrorJSON(errorJSON);
            }

            var errorDescription = uri.GetQueryParameter(UriParameter.ERROR_DESCRIPTION);
            if (!string.IsNullOrEmpty(errorDescription))
            {
                return ParseErrorDescription(errorDescription);
            }

            return ErrorType.UNKNOWN;
        }

        private static JsonDocument StringToJSON(string json)
        {
            if (string.IsNullOrEmpty(json))
            {
                return null;
            }

            try
            {
                return JsonDocument.Parse(json);
            }
            catch (JsonException)
            {
                // Text that is not valid JSON gives null, which sends the caller on to
                // error_description.
                return null;
            }
        }

        private static ErrorType ParseErrorJSON(JsonDocument errorJSON)
        {
            var isNonRCAccount = false;

            try
            {
                if (errorJSON.RootElement.TryGetProperty(UriParameter.JSON_NAME_CODE, out var element))
                {
                    // If the root is not an object, or code is not a string, the exception is
                    // logged and the result stays UNKNOWN.
                    isNonRCAccount = element.GetString() == UriParameter.JSON_NAME_CODE_VALUE;
                }
            }
            catch (Exception e)
            {
                Logger.Log.Instance.Error(e.ToString());
            }

            if (!isNonRCAccount)
            {
                return ErrorType.UNKNOWN;
            }

            return ErrorType.NON_RC_ACCOUNT;
        }

        private static ErrorType ParseErrorDescription(string errorDescription)
        {
            // Example: a description that begins with OAU-233 gives BRAND_NOT_SUPPORT, whatever
            // text follows the code.
            if (errorDescription.StartsWith(UriParameter.BRAND_DOES_NOT_SUPPORT_ERROR_CODE))
            {
                return ErrorType.BRAND_NOT_SUPPORT;
            }

            return ErrorType.UNKNOWN;
        }
    }
}
