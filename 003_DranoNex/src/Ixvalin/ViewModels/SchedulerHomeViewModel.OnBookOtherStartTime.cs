/*
 * Subscribers to the book-other-start-time notification are stored here, and the notification is
 * raised with the start time it receives. The nested delegate's onBookOtherStartTime calls the
 * raiser. Subscription changes happen under a lock on this instance.
 */
using System;
namespace Ixvalin.ViewModels
{
    public partial class SchedulerHomeViewModel
    {
        private ISchedulerHomeViewModel.OnBookOtherStartTimeDelegate? m_onBookOtherStartTime;
        public virtual event ISchedulerHomeViewModel.OnBookOtherStartTimeDelegate? OnBookOtherStartTime
        {
            [System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add 
            {
                // Delegate.Combine returns value itself when the field is still null. Adding the
                // same handler twice makes it run twice on each raise.
                this.m_onBookOtherStartTime = (ISchedulerHomeViewModel.OnBookOtherStartTimeDelegate?)
                    System.Delegate.Combine (this.m_onBookOtherStartTime, value);
                GC.KeepAlive (this );
            }
            [System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove 
            {
                this.m_onBookOtherStartTime = (ISchedulerHomeViewModel.OnBookOtherStartTimeDelegate?)
                    System.Delegate.Remove (this.m_onBookOtherStartTime, value);
                GC.KeepAlive (this );
            }
        }
        protected virtual void raise_OnBookOtherStartTime (long startTime)
        {
             {
                ISchedulerHomeViewModel.OnBookOtherStartTimeDelegate? handler;
                // Copying to a local keeps the null check and the invocation on the same
                // invocation list, even if a handler is removed concurrently.
                handler = m_onBookOtherStartTime;
                if ( handler != null ) {
                    handler(startTime);
                }
            }
        }
    }
}
