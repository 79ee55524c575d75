/*
 * Subscribers to reserve status updates are held here, and each ESchedulerReserveStatus value the
 * nested delegate forwards is raised to them. Adding and removing handlers lock this instance. The
 * raiser invokes handlers in the order they were added.
 */
using System;
namespace Ixvalin.ViewModels
{
    public partial class SchedulerHomeViewModel
    {
        private ISchedulerHomeViewModel.OnReserveStatusUpdateDelegate? m_onReserveStatusUpdate;
        public virtual event ISchedulerHomeViewModel.OnReserveStatusUpdateDelegate? OnReserveStatusUpdate
        {
            [System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add 
            {
                // Combine appends the new handler after the existing ones, so it runs last on the
                // next raise.
                this.m_onReserveStatusUpdate = (ISchedulerHomeViewModel.OnReserveStatusUpdateDelegate?)
                    System.Delegate.Combine (this.m_onReserveStatusUpdate, value);
                GC.KeepAlive (this );
            }
            [System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove 
            {
                this.m_onReserveStatusUpdate = (ISchedulerHomeViewModel.OnReserveStatusUpdateDelegate?)
                    System.Delegate.Remove (this.m_onReserveStatusUpdate, value);
                GC.KeepAlive (this );
            }
        }
        protected virtual void raise_OnReserveStatusUpdate (ESchedulerReserveStatus status)
        {
             {
                ISchedulerHomeViewModel.OnReserveStatusUpdateDelegate? handler;
                // The local copy keeps a concurrent removal from turning the field null between
                // the check and the call.
                handler = m_onReserveStatusUpdate;
                if ( handler != null ) {
                    handler(status);
                }
            }
        }
    }
}
