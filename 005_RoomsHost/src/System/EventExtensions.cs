namespace System;

public static class EventExtensions
{
    public static void CLearAllEvent(this EventHandler eventSource)
    {
        if (eventSource == null)
            return;
        // A null delegate has no handlers, so the method returns without doing anything.
        foreach (var handler in eventSource.GetInvocationList())
            if (handler is EventHandler typedHandler)
                eventSource -= typedHandler;
    }
}
