namespace RoomsHost.Utils.VirtualKeyboard
{
    /// <summary>
    /// NotSupported is 0, Hidden is 1, Floating is set to 2, and Docked follows as 3.
    /// </summary>
    public enum DisplayMode
    {
        NotSupported,
        Hidden = 1,
        Floating = 2,
        Docked
    }
}
