/*
 * Defines controllers that own a render host control and, in the generic variant, a view model.
 * Construction creates them and Clean tears them down. The base constructor calls the virtual
 * InitInternal, so both are built before any derived constructor body runs. Init is a separate
 * step after construction.
 */
using RoomsHost.Utils.Base;
using RoomsHost.Utils.Render.VideoViewPorts;

namespace RoomsHost.Utils.Render
{
    public abstract class BaseController:RoomsBaseClass,IController
    {

        public BaseController()
        {
            // InitInternal is virtual and runs from here, so overrides execute before the body of
            // any derived constructor and must not depend on state that such a body sets.
            InitInternal();
        }

        protected virtual void InitInternal()
        {
            HostControl = InitHostControl();
            LogInfo("init end.");
        }

        public abstract ControllerType ControllerType { get; }

        public abstract BaseRenderControl InitHostControl();



        public virtual void Init()
        {
        }

        public BaseRenderControl HostControl { get; set; }

        public virtual void SetHostBounds(int x, int y, int width, int height)
        {
            HostControl?.SetHostBounds(x, y, width, height);
            LogInfo($" x,y,width,height:{x},{y},{width},{height}");
        }


        public virtual void Clean()
        {
            LogInfo("BaseController clean start.");
            // Clearing the reference after cleaning makes a second Clean call skip the host
            // control instead of cleaning it twice.
            if (HostControl != null)
            {
                HostControl.Clean();
                HostControl = null;
            }
            LogWarn("BaseController clean end.");
        }
    }


    public abstract class BaseController<T>:BaseController, IController<T> where T:class,IInitClean,new()
    {
        public BaseController()
        {
        }
        /// <summary>
        /// The view model is created before base.InitInternal builds the host control, so
        /// InitHostControl overrides can already read ViewModel.
        /// </summary>
        protected override void InitInternal()
        {
            ViewModel = CreateViewModel();
            base.InitInternal();
        }
        public abstract T CreateViewModel();

        public T ViewModel { get; set; }

        public virtual void InitViewModel()
        {
            ViewModel?.Init();
        }

        public virtual void CleanViewModel()
        {
            if (ViewModel != null)
            {
                ViewModel.Clean();
                ViewModel = null;
            }
        }

        public override void Init()
        {
            InitViewModel();
            base.Init();
        }

        /// <summary>
        /// The view model is cleaned and dropped before the host control, which is the reverse of
        /// their creation order.
        /// </summary>
        public override void Clean()
        {
            CleanViewModel();
            base.Clean();
        }
    }
}
