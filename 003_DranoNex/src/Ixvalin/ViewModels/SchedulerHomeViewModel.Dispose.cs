/*
 * Disposal runs cleanUp, which has the controller clean up and then drops it. A second Dispose
 * finds no controller and does nothing more.
 */
using System;
using System.Runtime.InteropServices;
namespace Ixvalin.ViewModels
{
    public partial class SchedulerHomeViewModel
        : IDisposable
    {
        protected virtual void Dispose ([MarshalAs (UnmanagedType.U1)] bool disposing)
        {
             {
                if ( disposing )
                {
                    cleanUp();
                }
            }
        }
        public void Dispose ()
        {
            Dispose (true);
            GC.SuppressFinalize (this);
            GC.KeepAlive (this );
        }
    }
}
