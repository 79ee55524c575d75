namespace RoomsHost.Common.Constants;

/// <summary>
/// UI automation ids set from code.
/// </summary>
public static class AutomationKey
{
    public const string SC_View = "SC_View";
}
