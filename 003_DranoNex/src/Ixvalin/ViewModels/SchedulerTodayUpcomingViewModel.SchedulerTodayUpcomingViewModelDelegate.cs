/*
 * Controller callbacks are turned into this view model's events. The controller calls
 * onUpcomingMeetingListUpdate or onCancelRoomsResult, and each forwards its argument to the
 * matching raise_ method of the view model given at construction. The back reference is the only
 * state. After Dispose clears it, both callbacks do nothing, so controller reports arriving later
 * are dropped.
 */
using System;
using System.Runtime.InteropServices;
using System.Collections.Generic;
namespace Ixvalin.ViewModels
{
    public partial class SchedulerTodayUpcomingViewModel
    {
        private class SchedulerTodayUpcomingViewModelDelegate
            : ISchedulerTodayUpcomingViewModelControllerDelegate, IDisposable
        {
            /// <summary>
            /// The field is nullable so disposal can cut the link. Both callbacks check it before
            /// forwarding.
            /// </summary>
            private SchedulerTodayUpcomingViewModel? m_viewModel;
            public SchedulerTodayUpcomingViewModelDelegate(SchedulerTodayUpcomingViewModel viewModel) 
            {
                 m_viewModel = viewModel;
            }
            private void cleanUp()
            {
                m_viewModel = null;
            }
            public virtual void onUpcomingMeetingListUpdate(List<UpcomingInfoViewModel> datalist)
            {
                 {
                    SchedulerTodayUpcomingViewModel? viewModel;
                    // The local copy keeps a concurrent Dispose from nulling the reference between
                    // the check and the forward.
                    viewModel = m_viewModel;
                    if ( viewModel != null ) {
                        viewModel.raise_OnUpcomingMeetingListUpdate(datalist);
                    }
                }
                GC.KeepAlive (this );
            }
            public virtual void onCancelRoomsResult([MarshalAs (UnmanagedType.U1)] bool success)
            {
                 {
                    SchedulerTodayUpcomingViewModel? viewModel;
                    viewModel = m_viewModel;
                    if ( viewModel != null ) {
                        viewModel.raise_OnCancelRoomsResult(success);
                    }
                }
                GC.KeepAlive (this );
            }
            /// <summary>
            /// Only clears the managed back reference, and only when disposing is true. The view
            /// model itself is not disposed.
            /// </summary>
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
                // A second Dispose clears an already-null reference, so repeat calls are harmless.
                Dispose (true);
                GC.SuppressFinalize (this);
                GC.KeepAlive (this );
            }
        }
    }
}
