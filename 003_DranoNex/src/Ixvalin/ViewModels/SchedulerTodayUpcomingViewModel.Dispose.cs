/*
 * Dispose runs cleanUp, which has the controller clean up and drops it. Later calls find no
 * controller and only clear the delegate reference again.
 */
using System;
using System.Runtime.InteropServices;
namespace Ixvalin.ViewModels
{
    public partial class SchedulerTodayUpcomingViewModel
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
