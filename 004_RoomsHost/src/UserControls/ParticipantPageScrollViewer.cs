/*
 * A horizontal ScrollViewer that snaps touch swipes to whole pages of a participant page source. A
 * touch move sets a flag, and the following touch-up compares the offset with the current page
 * index to go forward one page, back one page, or return to the start of the same page.
 * ScrollToPage tells the source to navigate and then scrolls to pageNo × PageWidth.
 * OnScrollChanged keeps the offset within MaxContentWidth and within one page either side of the
 * current index. SetParticipantPageSource must be called before touch input arrives, because the
 * touch-down and touch-move handlers read its KeyWord.
 */
using RoomsHost.Utils.Logger;
using RoomsHost.Utils.VirtualKeyboard;
using System.Windows.Controls;
using System.Windows.Input;

namespace RoomsHost.UserControls
{
    public interface IParticipantPageSource
    {
        string KeyWord { get; }
        double MaxContentWidth { get; }
        double PageWidth { get; }
        int NowPageIndex { get; }

        void NavigatePage(int pageNo);
    }

    public class ParticipantPageScrollViewer : ScrollViewer
    {
        /// <summary>
        /// Set on the first touch move. While it is false, OnTouchUp returns before snapping and
        /// before calling the base handler.
        /// </summary>
        private bool isMoved = false;

        private IParticipantPage _participantPage;

        public void SetParticipantPageSource(IParticipantPage participantPage)
        {
            _participantPage = participantPage;
        }

        protected override void OnTouchDown(TouchEventArgs e)
        {
            base.OnTouchDown(e);

            // Touching the strip hides an open virtual keyboard, and the call is tagged with the
            // source's KeyWord.
            if (VirtualKeyboardHelper.IsVirtualKeyboardShow)
            {
                VirtualKeyboardHelper.HideVirtualKeyboard("Source=" + _participantPage.KeyWord + ",ParticipantPageScrollViewer.OnTouchDown");
            }

            Log.Instance.Info("Source=" + _participantPage.KeyWord);
        }

        protected override void OnTouchUp(TouchEventArgs e)
        {
            if (!isMoved)
            {
                return;
            }

            if(_participantPage == null)
            {
                return;
            }

            int pageNo = _participantPage.NowPageIndex;
            // The thresholds sit a tenth of a page either side of the current page's start. With
            // page 2 and PageWidth 800, an offset above 1680 advances to page 3, one below 1520
            // goes back to page 1, and anything between stays on page 2.
            double nextPageOffsetStart = (pageNo + 0.1) * _participantPage.PageWidth;
            double lastPageOffsetEnd = (pageNo - 0.1) * _participantPage.PageWidth;

            // 滚动到下一页
            if (this.HorizontalOffset > nextPageOffsetStart)
            {
                ++pageNo;

                Log.Instance.Info($"go to next page,pageNo={pageNo},HorizontalOffset={this.HorizontalOffset},nextPageOffsetStart={nextPageOffsetStart},Source={_participantPage.KeyWord}");
            }
            // 滚动到上一页
            else if (this.HorizontalOffset < lastPageOffsetEnd)
            {
                --pageNo;

                Log.Instance.Info($"go to last page,pageNo={pageNo},HorizontalOffset={this.HorizontalOffset},lastPageOffsetEnd={lastPageOffsetEnd},Source={_participantPage.KeyWord}");
            }

            // This runs even when no threshold was crossed, so a short drag springs back to the
            // current page's left edge.
            this.ScrollToPage(pageNo);

            base.OnTouchUp(e);
        }

        protected override void OnTouchMove(TouchEventArgs e)
        {
            base.OnTouchMove(e);

            this.isMoved = true;

            Log.Instance.Info($"Source={_participantPage.KeyWord},isMoved={this.isMoved}");
        }

        public void ScrollToPage(int pageNo)
        {
            if(_participantPage == null)
            {
                return;
            }

            Log.Instance.Info($"Start,Source={_participantPage.KeyWord},pageNo={pageNo}");

            // The source is told first, and the viewer then scrolls to the page's left edge; for
            // example, page 3 at width 800 scrolls to 2400.
            _participantPage.NavigatePage(pageNo);


            double offset = pageNo * _participantPage.PageWidth;

            this.ScrollToHorizontalOffset(offset);

            Log.Instance.Info($"End,Source={_participantPage.KeyWord},pageNo={pageNo},offset={offset}");
        }

        protected override void OnScrollChanged(ScrollChangedEventArgs e)
        {
            base.OnScrollChanged(e);

            if(_participantPage == null)
            {
                return;
            }

            if (this.HorizontalOffset > _participantPage.MaxContentWidth)
            {
                this.ScrollToHorizontalOffset(_participantPage.MaxContentWidth);
            }

            // The offset is held within one page of NowPageIndex. For index 0 at width 800,
            // lastOffset becomes −800 and is floored to 0, so the offset is kept between 0 and
            // 800.
            double nextOffset = (_participantPage.NowPageIndex + 1) * _participantPage.PageWidth;
            double lastOffset = (_participantPage.NowPageIndex - 1) * _participantPage.PageWidth;

            if (lastOffset < 0)
            {
                lastOffset = 0;
            }

            if (this.HorizontalOffset > nextOffset)
            {
                Log.Instance.Info($"go to next page,HorizontalOffset={this.HorizontalOffset},nextOffset={nextOffset},Source={_participantPage.KeyWord}");

                this.ScrollToHorizontalOffset(nextOffset);
            }

            if (this.HorizontalOffset < lastOffset)
            {
                Log.Instance.Info($"go to last page,HorizontalOffset={this.HorizontalOffset},lastOffset={lastOffset},Source={_participantPage.KeyWord}");

                this.ScrollToHorizontalOffset(lastOffset);
            }

        }
    }
}
