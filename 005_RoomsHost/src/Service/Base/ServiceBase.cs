/*
 * Ties a controller's lifetime to the service lifecycle hooks: the controller exists from
 * construction, is initialized after init, and is cleaned, disposed and dropped after clean, then
 * recreated if init runs again.
 */
using RoomsHost.Common.Interfaces;
using RoomsHost.Utils.Base;
using RoomsHost.Utils.Logger;

namespace RoomsHost.Service.Base
{
    public abstract class ServiceBase<T> : RoomsLifecycleClass where T : class, IUIController, new()
    {
        public T Controller { get; private set; } = new T();

        protected override void BeforeOnInit(LogTransInfo logTransInfo)
        {
            // The controller is null only after AfterOnClean, so a re-init gets a fresh
            // controller.
            if (this.Controller == null)
            {
                LogInfo("this Service was Cleaned,Now ReInit,So New One", logTransInfo);
                this.Controller = new T();
            }
        }

        protected override void AfterOnInit(LogTransInfo logTransInfo)
        {
            this.Controller.initialize();
        }

        protected override void AfterOnClean(LogTransInfo logTransInfo)
        {
            this.Controller.clean();
            this.Controller.Dispose();
            this.Controller = null;
        }
    }

    public abstract class ServiceBase : SimpleRoomsLifecycleClass
    {
    }
}
