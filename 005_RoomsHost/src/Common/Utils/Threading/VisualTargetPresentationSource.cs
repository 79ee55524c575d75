using System.Windows.Media;

namespace RoomsHost.Common.Utils.Threading
{
    /// <summary>
    /// A presentation source on the child's own thread that renders its root visual into a
    /// <see cref="HostVisual"/> owned by another thread. Create and dispose it on the child's thread.
    /// </summary>
    public class VisualTargetPresentationSource : PresentationSource, IDisposable
    {
        private readonly VisualTarget _visualTarget;
        private bool _isDisposed;

        public VisualTargetPresentationSource(HostVisual hostVisual)
        {
            _visualTarget = new VisualTarget(hostVisual);
            AddSource();
        }

        public override Visual RootVisual
        {
            get => _visualTarget.RootVisual;
            set
            {
                var oldRoot = _visualTarget.RootVisual;
                _visualTarget.RootVisual = value;
                RootChanged(oldRoot, value);
            }
        }

        public override bool IsDisposed => _isDisposed;

        protected override CompositionTarget GetCompositionTargetCore() => _visualTarget;

        public void Dispose()
        {
            if (_isDisposed)
            {
                return;
            }
            RootVisual = null;
            RemoveSource();
            _visualTarget.Dispose();
            _isDisposed = true;
        }
    }
}
