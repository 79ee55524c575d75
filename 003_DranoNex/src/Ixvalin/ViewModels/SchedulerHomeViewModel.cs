/*
 * Both constructors obtain a controller, wrap this instance in a private delegate object and
 * register that object, so controller callbacks reach the view model's events. cleanUp, reached
 * through Dispose, has the controller clean up and then drops both the controller and the delegate
 * reference.
 */
using System;
namespace Ixvalin.ViewModels
{
    public partial class SchedulerHomeViewModel
        : System.ComponentModel.INotifyPropertyChanged, ISchedulerHomeViewModel
    {
        /// <summary>
        /// References the delegate object registered with the controller. cleanUp drops this
        /// reference but does not dispose the object.
        /// </summary>
        private SchedulerHomeViewModelDelegate? m_delegate;
        private ISchedulerHomeViewModelController? m_source;
        /// <summary>
        /// The caller supplies the controller. A null source leaves every forwarding method a no-op
        /// and every query on its fallback value.
        /// </summary>
        public SchedulerHomeViewModel(ISchedulerHomeViewModelController source) 
        {
             m_source = source;
            SchedulerHomeViewModelDelegate controllerDelegate;
            controllerDelegate = new SchedulerHomeViewModelDelegate(this);
            m_delegate = controllerDelegate;
            ISchedulerHomeViewModelController? controller;
            controller = m_source;
            if ( controller != null ) {
                // Registration comes after m_delegate is set, so the controller receives a fully
                // built delegate. When the controller is null, registration is skipped.
                controller.setDelegate(controllerDelegate);
            }
            GC.KeepAlive( this );
            
        }
        public SchedulerHomeViewModel() 
        {
             // The parameterless form gets its controller from the factory singleton instead of
             // the caller, then registers the delegate the same way.
             m_source = CreateTargetInstance();
            SchedulerHomeViewModelDelegate controllerDelegate;
            controllerDelegate = new SchedulerHomeViewModelDelegate(this);
            m_delegate = controllerDelegate;
            ISchedulerHomeViewModelController? controller;
            controller = m_source;
            if ( controller != null ) {
                controller.setDelegate(controllerDelegate);
            }
            GC.KeepAlive( this );
            
        }
        /// <summary>
        /// Calling cleanUp twice is harmless. The first call cleans the controller and clears
        /// m_source. The second finds null and only clears m_delegate again.
        /// </summary>
        private void cleanUp()
        {
            m_delegate = null;
             {
                ISchedulerHomeViewModelController? controller;
                controller = m_source;
                if ( controller != null ) {
                    controller.clean();
                    // m_source is cleared only after clean() returns. If clean() throws, the
                    // reference stays and a later Dispose tries again.
                    m_source = null;
                }
            }
        }
    }
}
