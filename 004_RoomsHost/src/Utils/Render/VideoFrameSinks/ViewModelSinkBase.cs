using System;

namespace RoomsHost.Utils.Render.VideoFrameSinks
{
    /// <summary>
    /// Base of the sinks that the native core calls back for a view model. The view model is held
    /// weakly, so a callback that arrives after the view model is gone finds it null and returns.
    /// </summary>
    public abstract class ViewModelSinkBase<TViewModel> where TViewModel : class
    {
        private readonly WeakReference<TViewModel> _viewModel;

        protected ViewModelSinkBase(TViewModel viewModel)
        {
            _viewModel = new WeakReference<TViewModel>(viewModel);
        }

        protected TViewModel ViewModel => _viewModel.TryGetTarget(out var viewModel) ? viewModel : null;

        protected bool CheckViewModelIsNull()
        {
            return ViewModel == null;
        }
    }
}
