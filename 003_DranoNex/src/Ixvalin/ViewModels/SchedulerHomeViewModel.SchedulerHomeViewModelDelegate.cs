/*
 * Controller callbacks are turned into the view model's events. The controller calls this object's
 * on* methods, and each one forwards its argument to the matching raise_ method of the view model
 * passed at construction. The back reference is the only state. Once Dispose clears it through
 * cleanUp, every callback becomes a no-op, so a late callback from the controller raises nothing.
 * The view model builds one of these and registers it with the controller through setDelegate.
 */
using System;
using System.Runtime.InteropServices;
using System.Collections.Generic;
namespace Ixvalin.ViewModels
{
    public partial class SchedulerHomeViewModel
    {
        private class SchedulerHomeViewModelDelegate
            : ISchedulerHomeViewModelControllerDelegate, IDisposable
        {
            /// <summary>
            /// The field is nullable so that disposal can cut the link to the view model. Each
            /// callback checks it before forwarding.
            /// </summary>
            private SchedulerHomeViewModel? m_viewModel;
            public SchedulerHomeViewModelDelegate(SchedulerHomeViewModel viewModel) 
            {
                 m_viewModel = viewModel;
            }
            /// <summary>
            /// Clearing the reference is all disposal does. The view model itself is neither
            /// disposed nor notified.
            /// </summary>
            private void cleanUp()
            {
                m_viewModel = null;
            }
            /// <summary>
            /// The list is forwarded by reference, so subscribers see the same object the
            /// controller passed in.
            /// </summary>
            public virtual void onUpcomingMeetingListUpdate(List<UpcomingInfoViewModel> datalist)
            {
                 {
                    SchedulerHomeViewModel? viewModel;
                    // Reading the field once means a concurrent Dispose that nulls it cannot cause
                    // a null call between the check and the forward.
                    viewModel = m_viewModel;
                    if ( viewModel != null ) {
                        viewModel.raise_OnUpcomingMeetingListUpdate(datalist);
                    }
                }
                // Keeps this delegate object reachable until the forward to the view model has
                // returned.
                GC.KeepAlive (this );
            }
            /// <summary>
            /// The status is forwarded to raise_OnRoomsStatusUpdate unchanged. After Dispose, the
            /// status is dropped.
            /// </summary>
            public virtual void onRoomsStatusUpdate(ESchedulerRoomStatus status)
            {
                 {
                    SchedulerHomeViewModel? viewModel;
                    viewModel = m_viewModel;
                    if ( viewModel != null ) {
                        viewModel.raise_OnRoomsStatusUpdate(status);
                    }
                }
                GC.KeepAlive (this );
            }
            /// <summary>
            /// The reserve status goes to raise_OnReserveStatusUpdate as given, with no filtering
            /// of repeated values.
            /// </summary>
            public virtual void onReserveStatusUpdate(ESchedulerReserveStatus status)
            {
                 {
                    SchedulerHomeViewModel? viewModel;
                    viewModel = m_viewModel;
                    if ( viewModel != null ) {
                        viewModel.raise_OnReserveStatusUpdate(status);
                    }
                }
                GC.KeepAlive (this );
            }
            /// <summary>
            /// The success flag is forwarded as received. With a cleared back reference, the
            /// outcome reaches no subscriber.
            /// </summary>
            public virtual void onReserveRoomsResult([MarshalAs (UnmanagedType.U1)] bool success)
            {
                 {
                    SchedulerHomeViewModel? viewModel;
                    viewModel = m_viewModel;
                    if ( viewModel != null ) {
                        viewModel.raise_OnReserveRoomsResult(success);
                    }
                }
                GC.KeepAlive (this );
            }
            /// <summary>
            /// Mirrors onReserveRoomsResult but feeds the cancel-rooms event.
            /// </summary>
            public virtual void onCancelRoomsResult([MarshalAs (UnmanagedType.U1)] bool success)
            {
                 {
                    SchedulerHomeViewModel? viewModel;
                    viewModel = m_viewModel;
                    if ( viewModel != null ) {
                        viewModel.raise_OnCancelRoomsResult(success);
                    }
                }
                GC.KeepAlive (this );
            }
            /// <summary>
            /// startTime is a long passed through unchanged. No conversion or range check is
            /// applied, so 0 or a negative value reaches subscribers as-is.
            /// </summary>
            public virtual void onBookOtherStartTime(long startTime)
            {
                 {
                    SchedulerHomeViewModel? viewModel;
                    viewModel = m_viewModel;
                    if ( viewModel != null ) {
                        viewModel.raise_OnBookOtherStartTime(startTime);
                    }
                }
                GC.KeepAlive (this );
            }
            /// <summary>
            /// The flag is forwarded to raise_OnUpdateEventTimeResult. Like every callback here, it
            /// checks the back reference first.
            /// </summary>
            public virtual void onUpdateEventTimeResult([MarshalAs (UnmanagedType.U1)] bool success)
            {
                 {
                    SchedulerHomeViewModel? viewModel;
                    viewModel = m_viewModel;
                    if ( viewModel != null ) {
                        viewModel.raise_OnUpdateEventTimeResult(success);
                    }
                }
                GC.KeepAlive (this );
            }
            /// <summary>
            /// With disposing false nothing happens, because the only work is clearing a managed
            /// reference.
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
                // Calling Dispose again just clears an already-null reference, so repeat calls are
                // harmless.
                Dispose (true);
                GC.SuppressFinalize (this);
                GC.KeepAlive (this );
            }
        }
    }
}
