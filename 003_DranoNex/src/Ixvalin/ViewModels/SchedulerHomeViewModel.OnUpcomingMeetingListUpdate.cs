/*
 * Subscribers to upcoming-meeting list updates are held here. The list the nested delegate
 * receives is handed on to them. Subscriptions change under a lock on this instance. Every handler
 * gets the same list object, not a copy.
 */
using System;
using System.Collections.Generic;
namespace Ixvalin.ViewModels
{
    public partial class SchedulerHomeViewModel
    {
        private ISchedulerHomeViewModel.OnUpcomingMeetingListUpdateDelegate? m_onUpcomingMeetingListUpdate;
        public virtual event ISchedulerHomeViewModel.OnUpcomingMeetingListUpdateDelegate? OnUpcomingMeetingListUpdate
        {
            [System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add 
            {
                // Casting the result of Combine back to the delegate type is safe here because
                // both operands are of that type or null.
                this.m_onUpcomingMeetingListUpdate = (ISchedulerHomeViewModel.OnUpcomingMeetingListUpdateDelegate?)
                    System.Delegate.Combine (this.m_onUpcomingMeetingListUpdate, value);
                GC.KeepAlive (this );
            }
            [System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove 
            {
                this.m_onUpcomingMeetingListUpdate = (ISchedulerHomeViewModel.OnUpcomingMeetingListUpdateDelegate?)
                    System.Delegate.Remove (this.m_onUpcomingMeetingListUpdate, value);
                GC.KeepAlive (this );
            }
        }
        /// <summary>
        /// All subscribers receive the very list object the controller delegate was given. A
        /// handler that adds or removes items changes what later handlers in the chain see.
        /// </summary>
        protected virtual void raise_OnUpcomingMeetingListUpdate (List<UpcomingInfoViewModel> datalist)
        {
             {
                ISchedulerHomeViewModel.OnUpcomingMeetingListUpdateDelegate? handler;
                // Taking a snapshot of the field means subscribers added during the raise do not
                // receive this list.
                handler = m_onUpcomingMeetingListUpdate;
                if ( handler != null ) {
                    handler(datalist);
                }
            }
        }
    }
}
