/*
 * Both constructors obtain a controller, wrap this instance in a private delegate object and
 * register it, so the controller's callbacks reach this view model's events. cleanUp, reached
 * through Dispose, has the controller clean up and then releases the controller and the delegate
 * reference.
 */
using System;
namespace Ixvalin.ViewModels
{
    public partial class SchedulerTodayUpcomingViewModel
        : System.ComponentModel.INotifyPropertyChanged, ISchedulerTodayUpcomingViewModel
    {
        private SchedulerTodayUpcomingViewModelDelegate? m_delegate;
        private ISchedulerTodayUpcomingViewModelController? m_source;
        /// <summary>
        /// A null source is accepted. Every forwarding method then does nothing and queries return
        /// their fallbacks.
        /// </summary>
        public SchedulerTodayUpcomingViewModel(ISchedulerTodayUpcomingViewModelController source) 
        {
             m_source = source;
            SchedulerTodayUpcomingViewModelDelegate controllerDelegate;
            controllerDelegate = new SchedulerTodayUpcomingViewModelDelegate(this);
            m_delegate = controllerDelegate;
            ISchedulerTodayUpcomingViewModelController? controller;
            controller = m_source;
            if ( controller != null ) {
                // Registration comes after m_delegate is set, so the controller receives a
                // finished delegate. A null controller skips it.
                controller.setDelegate(controllerDelegate);
            }
            GC.KeepAlive( this );
            
        }
        public SchedulerTodayUpcomingViewModel() 
        {
             // The controller comes from the factory singleton rather than the caller. The rest
             // matches the other constructor.
             m_source = CreateTargetInstance();
            SchedulerTodayUpcomingViewModelDelegate controllerDelegate;
            controllerDelegate = new SchedulerTodayUpcomingViewModelDelegate(this);
            m_delegate = controllerDelegate;
            ISchedulerTodayUpcomingViewModelController? controller;
            controller = m_source;
            if ( controller != null ) {
                controller.setDelegate(controllerDelegate);
            }
            GC.KeepAlive( this );
            
        }
        /// <summary>
        /// The first call cleans the controller and clears m_source. A repeated call finds null and
        /// only clears m_delegate again.
        /// </summary>
        private void cleanUp()
        {
            m_delegate = null;
             {
                ISchedulerTodayUpcomingViewModelController? controller;
                controller = m_source;
                if ( controller != null ) {
                    controller.clean();
                    // Cleared only after clean() returns. If clean() throws, m_source keeps the
                    // controller.
                    m_source = null;
                }
            }
        }
    }
}
