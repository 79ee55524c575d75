namespace System;

public static class EventExtensions
{
    // Takes the field by ref so removing handlers clears the caller's delegate, not a copy.
    public static void CLearAllEvent(ref EventHandler eventSource)
    {
        // A null delegate has no handlers, so the method returns without doing anything.
        if (eventSource == null)
            return;
        foreach (var handler in eventSource.GetInvocationList())
            if (handler is EventHandler typedHandler)
                eventSource -= typedHandler;
    }
}
