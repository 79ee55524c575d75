namespace RoomsHost.Common.Extensions;

/// <summary>
/// Masks personal data (names, ids, titles, urls) before it goes into a log.
/// </summary>
public static class DesensitizationExtensions
{
    /// <summary>
    /// Keeps the first and last character and masks the rest: "Meeting" becomes "M*****g".
    /// </summary>
    public static string SensitiveDesensitization(this string value)
    {
        if (string.IsNullOrEmpty(value))
        {
            return value;
        }
        return value.Length switch
        {
            1 => "*",
            2 => value[0] + "*",
            _ => value[0] + new string('*', value.Length - 2) + value[^1],
        };
    }

    /// <summary>
    /// Keeps scheme, host and path of a url and masks its query and fragment; a string that is
    /// not an absolute url is masked whole.
    /// </summary>
    public static string UrlDesensitization(this string value)
    {
        if (string.IsNullOrEmpty(value))
        {
            return value;
        }
        if (!Uri.TryCreate(value, UriKind.Absolute, out var uri) || string.IsNullOrEmpty(uri.Host))
        {
            return value.SensitiveDesensitization();
        }
        var result = uri.GetLeftPart(UriPartial.Path);
        return uri.Query.Length > 1 || uri.Fragment.Length > 1 ? result + "?***" : result;
    }
}
