/*
 * PropertyChanged subscribers are kept in a single multicast field that is changed under a lock on
 * this instance. They are invoked through a protected raiser that passes the sender and arguments
 * through unchanged. The raiser does nothing when there are no subscribers.
 */
using System;
using System.Collections.Generic;
namespace Ixvalin.ViewModels
{
    public partial class SchedulerTodayUpcomingViewModel
    {
        private System.ComponentModel.PropertyChangedEventHandler? m_propertyChanged;
        public virtual event System.ComponentModel.PropertyChangedEventHandler? PropertyChanged
        {
            // The lock on this instance stops two concurrent subscribers from each combining with
            // the same old value and losing one handler.
            [System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add 
            {
                this.m_propertyChanged = (System.ComponentModel.PropertyChangedEventHandler?)System.Delegate.Combine (this.m_propertyChanged, value);
                GC.KeepAlive (this );
            }
            [System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove 
            {
                this.m_propertyChanged = (System.ComponentModel.PropertyChangedEventHandler?)
                    System.Delegate.Remove (this.m_propertyChanged, value);
                GC.KeepAlive (this );
            }
        }
        protected virtual void raise_PropertyChanged (object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
             {
                System.ComponentModel.PropertyChangedEventHandler? handler;
                // The local snapshot lets a handler be removed on another thread mid-raise without
                // a null call. The removed handler may still get this one notification.
                handler = m_propertyChanged;
                if ( handler != null ) {
                    handler(sender, e);
                }
            }
        }
    }
}
