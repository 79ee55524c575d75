/*
 * Uses default interface methods to show either a normal view of type TView or a touch view of
 * type TViewTouch, chosen by IOC.RoomsApplication.IsTouchMode. InitMultipleView stores the parent
 * and constructor arguments, loads the matching view and subscribes to display mode changes;
 * Dispose unsubscribes. Each mode change reloads the content, and the implementing type supplies
 * SetContent and RemoveContent to place and remove the created element. As default
 * implementations, these methods are reached through an IRoomsMultipleView reference.
 */
using CommunityToolkit.Mvvm.Messaging;
using RoomsHost.Event;
using RoomsHost.Utils.Logger;
using RoomsHost.Views.Bases;

namespace RoomsHost.Views
{
    public interface IRoomsMultipleView<TView, TViewTouch> where TView : IRoomsViewLifecycle where TViewTouch : IRoomsViewLifecycle
    {
        protected UIElement ParentElement { get; set; }

        protected object[] NormalViewArgs { get; set; }
        protected object[] TouchViewArgs { get; set; }
        /// <summary>
        /// Holds the type of the view currently shown, or null if none was set successfully;
        /// LoadContent compares against it to skip rebuilding the same view.
        /// </summary>
        protected Type ContentClass { get; set; }

        bool SetContent(LogTransInfo logTransInfo, FrameworkElement element);

        void RemoveContent(LogTransInfo logTransInfo);

        public void InitMultipleView(LogTransInfo logTransInfo, UIElement parentElement, object[] normalViewArgs = null, object[] touchViewArgs = null)
        {
            LogTransInfo logTransInfoCache = new(logTransInfo);
            Log.Instance.Info($"RoomsMultipleView,HashCode={GetHashCode()},Start", logTransInfoCache);
            ParentElement = parentElement;
            NormalViewArgs = normalViewArgs;
            TouchViewArgs = touchViewArgs;
            LoadContent(logTransInfoCache);

            // Registered after the first load. This same object is the recipient that Dispose
            // unregisters.
            IOC.RoomsApplication.RegisterDisplayModeChanged(recipient: this, handler: DisplayModeUpdated);

            Log.Instance.Info($"RoomsMultipleView,HashCode={GetHashCode()},End", logTransInfoCache);
        }

        public void Dispose()
        {
            IOC.RoomsApplication.UnRegisterDisplayModeChanged(recipient: this);
            Log.Instance.Info($"RoomsMultipleView,HashCode={GetHashCode()}");
        }

        private FrameworkElement GetView(Type className, object[] args)
        {
            var logger = Log.Instance;
            logger.Info($"Start,HashCode={GetHashCode()},className={className},args==null:{args == null}");
            FrameworkElement? element = null;
            // Null args use the parameterless constructor; otherwise Activator picks a constructor
            // matching the argument types. A type that is not a FrameworkElement gives null.
            if (args == null)
            {
                element = Activator.CreateInstance(className) as FrameworkElement;
            }
            else
            {
                element = Activator.CreateInstance(className, args) as FrameworkElement;
            }
            logger = Log.Instance;
            logger.Info($"End,HashCode={GetHashCode()},FrameworkElement={element?.GetType()}");
            return element;
        }

        private void LoadContent(LogTransInfo logTransInfo)
        {
            var logTransInfoCache = new LogTransInfo(logTransInfo);
            bool isTouchMode = IOC.RoomsApplication.IsTouchMode;
            var logger = Log.Instance;
            logger.Info($"Start,HashCode={GetHashCode()},isTouchMode={isTouchMode}", logTransInfoCache);
            Type? view = null;
            object[]? args = null;
            FrameworkElement? element = null;

            if (!isTouchMode)
            {
                view = typeof(TView);
                args = NormalViewArgs;
            }
            else
            {
                view = typeof(TViewTouch);
                args = TouchViewArgs;
            }

            // Example: if touch mode is still off and TView is already shown, nothing is
            // recreated. If touch mode is now on, view is TViewTouch, which differs, so the
            // content is rebuilt.
            if (ContentClass != null && ContentClass.Equals(view))
            {

                logger = Log.Instance;
                logger.Info($"End,HashCode={GetHashCode()},Return", logTransInfoCache);
                return;
            }

            element = GetView(className: view, args: args);
            RemoveContent(logTransInfo: logTransInfoCache);
            // Cleared before SetContent so a failed set leaves no type recorded, and the next mode
            // change tries again.
            ContentClass = null;
            if (SetContent(logTransInfo: logTransInfoCache, element: element))
            {
                ContentClass = view;
            }

            logger = Log.Instance;
            logger.Info($"End,HashCode={GetHashCode()},ContentClass={ContentClass}", logTransInfoCache);
            return;
        }

        private void DisplayModeUpdated(object sender, RoomsEvent roomsEvent)
        {
            // Mode change events carry no LogTransInfo, so a new one is started here.
            LogTransInfo logTransInfo = new();
            bool isTouchMode = IOC.RoomsApplication.IsTouchMode;
            Log.Instance.Info($"Start,HashCode={GetHashCode()},isTouchMode={isTouchMode}", logTransInfo);
            LoadContent(logTransInfo: logTransInfo);
            Log.Instance.Info($"End", logTransInfo);
        }
    }
}
