/*
 * The cancel-rooms result event is raised with a success flag. The nested delegate's
 * onCancelRoomsResult calls the raiser when the controller reports that result. Subscribers are
 * combined and removed under a lock on this instance.
 */
using System;
using System.Runtime.InteropServices;
namespace Ixvalin.ViewModels
{
    public partial class SchedulerHomeViewModel
    {
        private ISchedulerHomeViewModel.OnCancelRoomsResultDelegate? m_onCancelRoomsResult;
        public virtual event ISchedulerHomeViewModel.OnCancelRoomsResultDelegate? OnCancelRoomsResult
        {
            [System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add 
            {
                this.m_onCancelRoomsResult = (ISchedulerHomeViewModel.OnCancelRoomsResultDelegate?)
                    System.Delegate.Combine (this.m_onCancelRoomsResult, value);
                GC.KeepAlive (this );
            }
            [System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove 
            {
                // Delegate.Remove drops only the last matching entry. A handler added twice still
                // runs once after one removal. Removing the final handler sets the field back to
                // null.
                this.m_onCancelRoomsResult = (ISchedulerHomeViewModel.OnCancelRoomsResultDelegate?)
                    System.Delegate.Remove (this.m_onCancelRoomsResult, value);
                GC.KeepAlive (this );
            }
        }
        /// <summary>
        /// The U1 attribute marshals the flag as a single byte. success goes unchanged to each
        /// subscriber. With no subscribers, the result is simply dropped.
        /// </summary>
        protected virtual void raise_OnCancelRoomsResult ([MarshalAs (UnmanagedType.U1)] bool success)
        {
             {
                ISchedulerHomeViewModel.OnCancelRoomsResultDelegate? handler;
                handler = m_onCancelRoomsResult;
                if ( handler != null ) {
                    handler(success);
                }
            }
        }
    }
}
