/*
 * Subscribers to the update-event-time result are stored here, and a success flag is raised to
 * them. The nested delegate's onUpdateEventTimeResult calls the raiser. Add and remove take a lock
 * on this instance so the multicast field is updated one caller at a time.
 */
using System;
using System.Runtime.InteropServices;
namespace Ixvalin.ViewModels
{
    public partial class SchedulerHomeViewModel
    {
        private ISchedulerHomeViewModel.OnUpdateEventTimeResultDelegate? m_onUpdateEventTimeResult;
        public virtual event ISchedulerHomeViewModel.OnUpdateEventTimeResultDelegate? OnUpdateEventTimeResult
        {
            // Synchronized here locks on this instance, the same lock the remove accessor takes.
            [System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add 
            {
                this.m_onUpdateEventTimeResult = (ISchedulerHomeViewModel.OnUpdateEventTimeResultDelegate?)
                    System.Delegate.Combine (this.m_onUpdateEventTimeResult, value);
                GC.KeepAlive (this );
            }
            [System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove 
            {
                this.m_onUpdateEventTimeResult = (ISchedulerHomeViewModel.OnUpdateEventTimeResultDelegate?)
                    System.Delegate.Remove (this.m_onUpdateEventTimeResult, value);
                GC.KeepAlive (this );
            }
        }
        /// <summary>
        /// The raiser fires once for each result reported through the nested delegate. The U1
        /// attribute only affects how the flag is marshalled as one byte.
        /// </summary>
        protected virtual void raise_OnUpdateEventTimeResult ([MarshalAs (UnmanagedType.U1)] bool success)
        {
             {
                ISchedulerHomeViewModel.OnUpdateEventTimeResultDelegate? handler;
                // With no handlers, the field is null and the result is discarded without error.
                handler = m_onUpdateEventTimeResult;
                if ( handler != null ) {
                    handler(success);
                }
            }
        }
    }
}
