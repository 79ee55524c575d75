/*
 * Subscribers to the cancel-rooms result of this view model are held here and receive its success
 * flag. The nested delegate's onCancelRoomsResult calls the raiser when the controller reports.
 * Add and remove are serialized by a lock on this instance.
 */
using System;
using System.Runtime.InteropServices;
using System.Collections.Generic;
namespace Ixvalin.ViewModels
{
    public partial class SchedulerTodayUpcomingViewModel
    {
        private ISchedulerTodayUpcomingViewModel.OnCancelRoomsResultDelegate? m_onCancelRoomsResult;
        public virtual event ISchedulerTodayUpcomingViewModel.OnCancelRoomsResultDelegate? OnCancelRoomsResult
        {
            [System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add 
            {
                this.m_onCancelRoomsResult = (ISchedulerTodayUpcomingViewModel.OnCancelRoomsResultDelegate?)
                    System.Delegate.Combine (this.m_onCancelRoomsResult, value);
                GC.KeepAlive (this );
            }
            [System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove 
            {
                // Delegate.Remove takes out only the last matching entry. A handler subscribed
                // twice still runs once after one removal, and removing the final handler resets
                // the field to null.
                this.m_onCancelRoomsResult = (ISchedulerTodayUpcomingViewModel.OnCancelRoomsResultDelegate?)
                    System.Delegate.Remove (this.m_onCancelRoomsResult, value);
                GC.KeepAlive (this );
            }
        }
        /// <summary>
        /// The flag is marshalled as one byte under U1 and passed unchanged. Without subscribers,
        /// the result is discarded.
        /// </summary>
        protected virtual void raise_OnCancelRoomsResult ([MarshalAs (UnmanagedType.U1)] bool success)
        {
             {
                ISchedulerTodayUpcomingViewModel.OnCancelRoomsResultDelegate? handler;
                // Reading the field once keeps the check and the call on the same invocation list.
                handler = m_onCancelRoomsResult;
                if ( handler != null ) {
                    handler(success);
                }
            }
        }
    }
}
