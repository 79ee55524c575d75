/*
 * Subscribers to the reserve-rooms result are kept here, and the result is raised to them as a
 * success flag. The nested delegate's onReserveRoomsResult is what calls the raiser. Subscription
 * changes are serialized by a lock on this instance.
 */
using System;
using System.Runtime.InteropServices;
namespace Ixvalin.ViewModels
{
    public partial class SchedulerHomeViewModel
    {
        private ISchedulerHomeViewModel.OnReserveRoomsResultDelegate? m_onReserveRoomsResult;
        public virtual event ISchedulerHomeViewModel.OnReserveRoomsResultDelegate? OnReserveRoomsResult
        {
            // The lock on this instance keeps concurrent add and remove calls from racing on the
            // read-combine-write of the field.
            [System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add 
            {
                this.m_onReserveRoomsResult = (ISchedulerHomeViewModel.OnReserveRoomsResultDelegate?)
                    System.Delegate.Combine (this.m_onReserveRoomsResult, value);
                GC.KeepAlive (this );
            }
            [System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove 
            {
                this.m_onReserveRoomsResult = (ISchedulerHomeViewModel.OnReserveRoomsResultDelegate?)
                    System.Delegate.Remove (this.m_onReserveRoomsResult, value);
                GC.KeepAlive (this );
            }
        }
        /// <summary>
        /// The flag is marshalled as one byte under U1 and passed as-is. For example, false reaches
        /// every handler as false, and no retry or mapping happens here.
        /// </summary>
        protected virtual void raise_OnReserveRoomsResult ([MarshalAs (UnmanagedType.U1)] bool success)
        {
             {
                ISchedulerHomeViewModel.OnReserveRoomsResultDelegate? handler;
                // Because the field is read once, a handler removed by another thread during the
                // raise may still receive this one call.
                handler = m_onReserveRoomsResult;
                if ( handler != null ) {
                    handler(success);
                }
            }
        }
    }
}
