namespace RoomsHost;

public enum OSApplicationEventLogType
{
    /// <summary>
    /// Value 0 is explicit; later members follow in order, so inserting one shifts the rest.
    /// </summary>
    MicrosoftSystemEvents = 0,
    ExceptionClrStack,
    ApplicationExit,
    ApplicationActionPoint,
    ApplicationUpdate,
    OSRebootCommand,
    CollectSystemInfo,
    RuntimeWarning,
    // Names used by 004 (new members first, then names for existing values).
    Info,
    RoomsHost,
    Exit = ApplicationExit,
    Startup = ApplicationActionPoint,
    Warning = RuntimeWarning,
}
