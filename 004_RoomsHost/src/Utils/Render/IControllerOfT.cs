/*
 * Adds a typed view model to the controller. T must be a class with a parameterless constructor
 * and with Init and Clean, so implementations can construct it and manage its lifetime.
 */
using RoomsHost.Utils.Render.VideoViewPorts;

namespace RoomsHost.Utils.Render
{
    public interface IController<T> : IController, IBounds, IInitClean where T : class, IInitClean, new()
    {
        T ViewModel { get; }

        T CreateViewModel();

        void InitViewModel();

        void CleanViewModel();
    }
}
