/*
 * Subscribers to room status updates are kept here. Each ESchedulerRoomStatus value the nested
 * delegate receives from the controller is raised to them. Handlers are added and removed under a
 * lock on this instance, and the raiser does nothing when the list is empty.
 */
using System;
namespace Ixvalin.ViewModels
{
    public partial class SchedulerHomeViewModel
    {
        private ISchedulerHomeViewModel.OnRoomsStatusUpdateDelegate? m_onRoomsStatusUpdate;
        public virtual event ISchedulerHomeViewModel.OnRoomsStatusUpdateDelegate? OnRoomsStatusUpdate
        {
            [System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add 
            {
                // Combining with a null value leaves the field unchanged, so subscribing null has
                // no effect.
                this.m_onRoomsStatusUpdate = (ISchedulerHomeViewModel.OnRoomsStatusUpdateDelegate?)
                    System.Delegate.Combine (this.m_onRoomsStatusUpdate, value);
                // GC.KeepAlive keeps this instance reachable until the combined delegate has been
                // stored.
                GC.KeepAlive (this );
            }
            [System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove 
            {
                this.m_onRoomsStatusUpdate = (ISchedulerHomeViewModel.OnRoomsStatusUpdateDelegate?)
                    System.Delegate.Remove (this.m_onRoomsStatusUpdate, value);
                GC.KeepAlive (this );
            }
        }
        protected virtual void raise_OnRoomsStatusUpdate (ESchedulerRoomStatus status)
        {
             {
                ISchedulerHomeViewModel.OnRoomsStatusUpdateDelegate? handler;
                // The status is passed through as given. No range check is made on the enum value.
                handler = m_onRoomsStatusUpdate;
                if ( handler != null ) {
                    handler(status);
                }
            }
        }
    }
}
