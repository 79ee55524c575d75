/*
 * Holds three enums for visible participants: the display view type, whose explicit values run
 * from Gallery at 0 to ActiveSpeaker at 3, so an unset value reads as Gallery; the speaking
 * indicator action; and the visible segment type.
 */
using RoomsHost.Common.Interfaces;
using RoomsHost.ViewModels.Meeting;

namespace RoomsHost.Service.VisibleParticipants
{
    public enum DisplayViewType
    {
        Gallery = 0,
        Filmstrip = 1,
        ContentOnly = 2,
        ActiveSpeaker = 3
    }

    public enum SpeakingIndicatorAction
    {
        None,
        Highlight,
        Textual
    }

    public enum VisibleSegmentType
    {
        GalleryAll,
        FilmstripBar,
        Main,
        SharingMain,
        Thumbnail
    }
}
