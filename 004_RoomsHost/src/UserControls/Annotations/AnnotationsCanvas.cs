/*
 * Draws nothing itself: each WPF render pass hands its DrawingContext to OnDraw subscribers, and
 * the InvalidateVisual overload that takes a LogTransInfo wraps the standard repaint request in
 * start and end debug logs.
 */
using RoomsHost.Utils.Logger;
using System.Windows;
using System.Windows.Media;

namespace RoomsHost.UserControls.Annotations
{
    public class AnnotationsCanvas : FrameworkElement
    {
        private readonly string _logKey;

        public event EventHandler<DrawingContext>? OnDraw;

        public AnnotationsCanvas()
        {
            // The hash code gives each instance its own tag in those log lines.
            _logKey = $"<{GetHashCode()}>";
        }

        protected override void OnRender(DrawingContext drawingContext)
        {
            OnDraw?.Invoke(this, drawingContext);
        }

        public void InvalidateVisual(LogTransInfo logTransInfo)
        {
            RoomsHost.Utils.Logger.Log.Instance.Debug($"Start, {_logKey}", logTransInfo);
            base.InvalidateVisual();
            RoomsHost.Utils.Logger.Log.Instance.Debug($"End, {_logKey}", logTransInfo);
        }
    }
}
