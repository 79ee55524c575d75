namespace RoomsHost.Service.VisibleParticipants
{
   /// <summary>
    /// Composite key for the per-(device, segment) state dictionary.
    /// </summary>
    public readonly record struct SegmentKey(
        string DeviceId,
        VisibleSegmentType SegmentType)
    {
        /// <summary>
        /// True when the segment is the per-device variant that supports
        /// the highlight rule (the user is viewing the device locally and
        /// has explicitly clicked a tile). Two such segments are visible:
        /// the dedicated meeting view (<see cref="VisibleSegmentType.GalleryAll"/>)
        /// and the bottom-strip filmstrip view
        /// (<see cref="VisibleSegmentType.FilmstripBar"/>).
        /// </summary>
        public bool SupportsHighlight => SegmentType is
            VisibleSegmentType.GalleryAll
            or VisibleSegmentType.FilmstripBar;

        /// <summary>
        /// True when this segment participates in the cross-segment
        /// textual-suppression rule: when the device has at least one
        /// tile visible in <see cref="VisibleSegmentType.Main"/> /
        /// <see cref="VisibleSegmentType.Thumbnail"/> /
        /// <see cref="VisibleSegmentType.GalleryAll"/> /
        /// <see cref="VisibleSegmentType.FilmstripBar"/>, the remote
        /// clients' textual states for the device are suppressed by the
        /// service-side textual-aggregate rule.
        ///
        /// Only the slide-share segments are excluded — content-share
        /// is independent surface and is already handled by the
        /// modality-mute rule.
        ///
        /// This also catches the gallery-off fallback case: when the
        /// user has disabled the multi-remote-video gallery and is on
        /// the default single-remote-video layout (Main + Thumbnail
        /// reported), the gallery's own GalleryAll / FilmstripBar
        /// segments don't exist, but the suppression still kicks in
        /// because Main / Thumbnail carry a tile for the device.
        /// </summary>
        public bool SuppressesTextual => SegmentType is not
            VisibleSegmentType.SharingMain;
    }
}
