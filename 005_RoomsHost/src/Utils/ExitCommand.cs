using RoomsHost.Event;
using System;
using System.Windows;
using System.Windows.Input;

namespace RoomsHost.Utils
{
    /// <summary>
    /// ExitCommand operates the API that terminates RoomsHost.exe.
    /// </summary>
    public class ExitCommand : ICommand
    {
        public event EventHandler? CanExecuteChanged;

        /// <summary>
        /// This Command always Execute.
        /// </summary>
        public bool CanExecute(object? parameter)
        {
            return true;
        }

        /// <summary>
        /// Executes the command that terminates RoomsHost.exe.
        /// </summary>
        public void Execute(object? parameter)
        {
         
            var appDispatcher = Application.Current?.Dispatcher;
            // The exit request is published asynchronously on the UI dispatcher. If no Application
            // exists, nothing happens.
            appDispatcher?.InvokeAsync(() =>
            {
                RoomsEventManager.Publish(new RoomsEvent(Event.RoomsEventType.AltF4ExitApplication));
            });
        }
    }
}
