/*
 * PropertyChanged subscribers are kept in one multicast field. Adds and removes happen under a
 * lock on this instance. A protected raiser passes the sender and arguments to every subscriber
 * unchanged, and it does nothing when no one has subscribed.
 */
using System;
namespace Ixvalin.ViewModels
{
    public partial class SchedulerHomeViewModel
    {
        private System.ComponentModel.PropertyChangedEventHandler? m_propertyChanged;
        public virtual event System.ComponentModel.PropertyChangedEventHandler? PropertyChanged
        {
            // Synchronized takes a lock on this instance. Two threads subscribing at once
            // therefore cannot each combine with the old value and overwrite the other's handler.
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
                // The field is read once into a local. If another thread removes the last handler
                // between the null check and the call, the local still holds a delegate that can
                // be invoked.
                handler = m_propertyChanged;
                if ( handler != null ) {
                    handler(sender, e);
                }
            }
        }
    }
}
