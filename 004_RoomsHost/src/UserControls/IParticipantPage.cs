/*
 * Describes a paged participant view with a content width, a page count, the current index, a page
 * width and navigation by page number.
 */
namespace RoomsHost.UserControls
{
    public interface IParticipantPage : IParticipantPageSource
    {
        double MaxContentWidth { get; }

        int PageCount { get; }

        int NowPageIndex { get; }

        double PageWidth { get; }

        void NavigatePage(int pageNo);

        string KeyWord { get; }
    }
}
