using RoomsHost.Utils.Base;
using RoomsHost.Utils.Logger;
using System.Windows;
using System.Windows.Media;

namespace RoomsHost.UserControls
{
    /// <summary>
    /// Borderless window owned by a main window that carries the child of a MoveableContainer shown
    /// in its own window; the container moves it natively.
    /// </summary>
    public class MoveableWindow : RoomsBaseWindow
    {
        private MoveableContainer.ITransContent _transContent;

        public MoveableWindow()
        {
            WindowStyle = WindowStyle.None;
            AllowsTransparency = true;
            Background = Brushes.Transparent;
            ResizeMode = ResizeMode.NoResize;
            ShowInTaskbar = false;
            ShowActivated = false;
            SizeToContent = SizeToContent.WidthAndHeight;
            WindowStartupLocation = WindowStartupLocation.CenterOwner;
        }

        /// <summary>
        /// Takes the container's detached child with the DataContext it had, shows itself over the
        /// main window, and tells the control that templates the container (when it wants to know)
        /// that its parts now live here.
        /// </summary>
        public void SetContent(MoveableContainer container, Window mainWindow, UIElement child, object dataContext)
        {
            LogInfo($"SetContent,Container={container.GetHashCode()},MainWindow={mainWindow.GetHashCode()}");
            DataContext = dataContext;
            Content = child;
            Owner = mainWindow;
            Show();
            _transContent = container.TemplatedParent as MoveableContainer.ITransContent ?? container.Parent as MoveableContainer.ITransContent;
            if (child is FrameworkElement frameworkElement)
            {
                _transContent?.OnTransContentToWindow(frameworkElement, this);
            }
        }

        /// <summary>
        /// Lets go of the content and closes; the window is not used again.
        /// </summary>
        public void CleanContent()
        {
            LogInfo("CleanContent");
            if (Content is FrameworkElement frameworkElement)
            {
                _transContent?.OnWindowClean(frameworkElement, this);
            }
            _transContent = null;
            Content = null;
            DataContext = null;
            Close();
        }
    }
}
