/*
 * Subscribers to upcoming-meeting list updates are held here, and the list the nested delegate
 * forwards is raised to them. Subscriptions change under a lock on this instance. All handlers
 * share the same list object, so changes one handler makes are visible to the next.
 */
using System;
using System.Collections.Generic;
namespace Ixvalin.ViewModels
{
    public partial class SchedulerTodayUpcomingViewModel
    {
        private ISchedulerTodayUpcomingViewModel.OnUpcomingMeetingListUpdateDelegate? m_onUpcomingMeetingListUpdate;
        public virtual event ISchedulerTodayUpcomingViewModel.OnUpcomingMeetingListUpdateDelegate? OnUpcomingMeetingListUpdate
        {
            [System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add 
            {
                // Combine appends the handler, so handlers run in subscription order. Subscribing
                // the same handler twice makes it run twice.
                this.m_onUpcomingMeetingListUpdate = (ISchedulerTodayUpcomingViewModel.OnUpcomingMeetingListUpdateDelegate?)
                    System.Delegate.Combine (this.m_onUpcomingMeetingListUpdate, value);
                GC.KeepAlive (this );
            }
            [System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove 
            {
                this.m_onUpcomingMeetingListUpdate = (ISchedulerTodayUpcomingViewModel.OnUpcomingMeetingListUpdateDelegate?)
                    System.Delegate.Remove (this.m_onUpcomingMeetingListUpdate, value);
                GC.KeepAlive (this );
            }
        }
        /// <summary>
        /// The list is passed by reference, not copied. Handlers receive the exact object the
        /// controller gave the delegate.
        /// </summary>
        protected virtual void raise_OnUpcomingMeetingListUpdate (List<UpcomingInfoViewModel> datalist)
        {
             {
                ISchedulerTodayUpcomingViewModel.OnUpcomingMeetingListUpdateDelegate? handler;
                // Taking the snapshot first means handlers added during this raise do not receive
                // this list.
                handler = m_onUpcomingMeetingListUpdate;
                if ( handler != null ) {
                    handler(datalist);
                }
            }
        }
    }
}
