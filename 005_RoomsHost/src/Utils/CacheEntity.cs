namespace RoomsHost.Utils
{
    /// <summary>
    /// Per-window cache kept by <see cref="CacheHelper.GetCacheByKey"/>.
    /// </summary>
    public class CacheEntity
    {
        /// <summary>
        /// Set when the camera preview is asked for before the meeting view exists; the view
        /// clears it when it rings.
        /// </summary>
        public bool TurnOnCameraPreview { get; set; }
    }
}
