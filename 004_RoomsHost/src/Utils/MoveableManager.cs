namespace RoomsHost.Utils
{
    /// <summary>
    /// Layout of the movable parts inside the room window.
    /// </summary>
    public static class MoveableManager
    {
        /// <summary>
        /// Width of the window's design size, in which the movable parts are placed.
        /// </summary>
        public const double WINDOW_WIDTH = 1920;
    }
}
