/*
 * Each public call is forwarded to the controller in m_source. Each method copies m_source into a
 * local before using it and keeps this instance alive until the call returns. With no controller,
 * as after Dispose, void calls do nothing and the list query returns null.
 */
using System;
using System.Collections.Generic;
namespace Ixvalin.ViewModels
{
    public partial class SchedulerTodayUpcomingViewModel
    {
        public virtual void initialize()
        {
             {
                ISchedulerTodayUpcomingViewModelController? controller;
                controller = m_source;
                if ( controller != null ) {
                    controller.initialize();
                }
            }
            GC.KeepAlive (this );
        }
        /// <summary>
        /// Keeps m_source, unlike Dispose, so later calls still reach the controller. A Dispose
        /// afterwards calls clean on the controller again.
        /// </summary>
        public virtual void clean()
        {
             {
                ISchedulerTodayUpcomingViewModelController? controller;
                controller = m_source;
                if ( controller != null ) {
                    controller.clean();
                }
            }
            GC.KeepAlive (this );
        }
        public virtual void setDelegate(ISchedulerTodayUpcomingViewModelControllerDelegate @delegate)
        {
             {
                ISchedulerTodayUpcomingViewModelController? controller;
                controller = m_source;
                if ( controller != null ) {
                    controller.setDelegate(@delegate);
                }
            }
            GC.KeepAlive (this );
        }
        public virtual void loadUpcomingInfoViewModel()
        {
             {
                ISchedulerTodayUpcomingViewModelController? controller;
                controller = m_source;
                if ( controller != null ) {
                    controller.loadUpcomingInfoViewModel();
                }
            }
            GC.KeepAlive (this );
        }
        /// <summary>
        /// Returns the controller's list as given, not a copy.
        /// </summary>
        public virtual List<UpcomingInfoViewModel>? getUpcomingInfoViewModelList()
        {
            ISchedulerTodayUpcomingViewModelController? controller;
            controller = m_source;
             {
                if ( controller != null ) {
                    List<UpcomingInfoViewModel>? result;
                    result = controller.getUpcomingInfoViewModelList();
                    GC.KeepAlive (this );
                    return result;
                }else {
                    GC.KeepAlive (this );
                    // null means no controller, but a controller returning null looks the same to
                    // the caller.
                    return null;
                }
            }
        }
        /// <summary>
        /// eventId goes to the controller unchanged. The cancel outcome is not returned here.
        /// </summary>
        public virtual void cancelReserve(string eventId)
        {
             {
                ISchedulerTodayUpcomingViewModelController? controller;
                controller = m_source;
                if ( controller != null ) {
                    controller.cancelReserve(eventId);
                }
            }
            GC.KeepAlive (this );
        }
        /// <summary>
        /// Asks the factory singleton for whatever its create method returns, with no null check,
        /// for the parameterless constructor.
        /// </summary>
        private ISchedulerTodayUpcomingViewModelController CreateTargetInstance()
        {
            ISchedulerTodayUpcomingViewModelController result;
            result = Ixvalin.IViewModelControllerFactory.getInstance().createSchedulerTodayUpcomingViewModelController
                ();
             {
                GC.KeepAlive (this );
                return result;
            }
        }
    }
}
