/*
 * Extends a moveable container so that, when a drag ends on mouse-up, it reports the parent bounds
 * and its own bounds to MoveFinished subscribers; content size changes pull it back within its
 * limits.
 */
using System;
using System.Windows;
using RoomsHost.Utils;

namespace RoomsHost.UserControls
{
    public class ThumbnailMoveableContainer : MoveableContainer
    {
        public class MoveFinishedEventArgs : EventArgs
        {
            public Rect ParentRect { get; private set; } = new Rect();
            public Rect ElementRect { get; private set; } = new Rect();
            public MoveFinishedEventArgs(Rect parentRect, Rect elementRect)
            {
                ParentRect = parentRect;
                ElementRect = elementRect;
            }
        }

        public event EventHandler<MoveFinishedEventArgs> MoveFinished;

        protected override void HandleMouseUp(Point transformPoint, Size parentSize)
        {
            base.HandleMouseUp(transformPoint, parentSize);
            // Read only after base.HandleMouseUp has run, so it holds whatever value that base
            // step leaves.
            var parentRect = _parentBounds;
            // 关于 Element 的坐标，使用 Bounds 以实现模式切换不会改变缩略窗口位置存储的数据
            var elementRect = VisualTreeUtil.GetFrameworkElementBounds(this);
            MoveFinished?.Invoke(this, new MoveFinishedEventArgs(parentRect, elementRect));
        }

        /// <summary>
        /// Call after the content's size changes so the container's bounds are clamped back to the
        /// limit.
        /// </summary>
        public void OnContentSizeChanged()
        {
            ResetBoundsToLimit();
        }
    }
}
