namespace RoomsHost.Utils.VirtualKeyboard
{
    /// <summary>
    /// NotSupported is 0, Floating is set to 2, and Docked follows as 3; 1 is not used.
    /// </summary>
    public enum DisplayMode
    {
        NotSupported,
        Floating = 2,
        Docked
    }
}
