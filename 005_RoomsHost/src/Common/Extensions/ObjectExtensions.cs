namespace RoomsHost.Common.Extensions;

public static class ObjectExtensions
{
    /// <summary>
    /// Runs the action on the value only when the value is not null.
    /// </summary>
    public static void IfNotNull<T>(this T value, Action<T> action) where T : class
    {
        if (value != null)
        {
            action(value);
        }
    }
}
