/*
 * Each public operation is passed straight to the controller held in m_source, and its result is
 * returned unchanged. When m_source is null, as after Dispose or with a null constructor argument,
 * void calls do nothing and value-returning calls give a fixed fallback instead of throwing. Every
 * method copies m_source into a local before using it and calls GC.KeepAlive before returning. The
 * void calls return nothing, so whatever the controller reports afterwards comes back only through
 * the delegate object and the On* events.
 */
using System;
using System.Runtime.InteropServices;
using System.Collections.Generic;
namespace Ixvalin.ViewModels
{
    public partial class SchedulerHomeViewModel
    {
        /// <summary>
        /// The local copy keeps a concurrent cleanUp that nulls m_source from causing a null call.
        /// The same pattern repeats in every method below.
        /// </summary>
        public virtual void initialize()
        {
             {
                ISchedulerHomeViewModelController? controller;
                controller = m_source;
                if ( controller != null ) {
                    controller.initialize();
                }
            }
            GC.KeepAlive (this );
        }
        /// <summary>
        /// Unlike Dispose, this keeps m_source, so later calls still reach the controller. A
        /// following Dispose calls the controller's clean a second time.
        /// </summary>
        public virtual void clean()
        {
             {
                ISchedulerHomeViewModelController? controller;
                controller = m_source;
                if ( controller != null ) {
                    controller.clean();
                }
            }
            GC.KeepAlive (this );
        }
        /// <summary>
        /// Passes the given delegate to the controller. The delegate object registered by the
        /// constructor is not touched, so its fate depends on how the controller handles a second
        /// setDelegate.
        /// </summary>
        public virtual void setDelegate(ISchedulerHomeViewModelControllerDelegate @delegate)
        {
             {
                ISchedulerHomeViewModelController? controller;
                controller = m_source;
                if ( controller != null ) {
                    controller.setDelegate(@delegate);
                }
            }
            GC.KeepAlive (this );
        }
        /// <summary>
        /// Returns nothing. This method itself delivers no list to the caller.
        /// </summary>
        public virtual void loadUpcomingInfoViewModel()
        {
             {
                ISchedulerHomeViewModelController? controller;
                controller = m_source;
                if ( controller != null ) {
                    controller.loadUpcomingInfoViewModel();
                }
            }
            GC.KeepAlive (this );
        }
        /// <summary>
        /// The controller is read before the branch so both paths see the same value. KeepAlive
        /// runs on each path before returning, so this instance stays reachable through the
        /// controller call.
        /// </summary>
        public virtual ESchedulerRoomStatus getRoomsStatus()
        {
            ISchedulerHomeViewModelController? controller;
            controller = m_source;
             {
                if ( controller != null ) {
                    ESchedulerRoomStatus result;
                    result = controller.getRoomsStatus();
                    GC.KeepAlive (this );
                    return result;
                }else {
                    GC.KeepAlive (this );
                    // With no controller the status falls back to KAVAILABLE. A caller cannot tell
                    // this from a live controller that returned the same member.
                    return ESchedulerRoomStatus.KAVAILABLE;
                }
            }
        }
        /// <summary>
        /// Returns whatever string the controller produces, with no length or format check here.
        /// </summary>
        public virtual string? generatePwd()
        {
            ISchedulerHomeViewModelController? controller;
            controller = m_source;
             {
                if ( controller != null ) {
                    string? result;
                    result = controller.generatePwd();
                    GC.KeepAlive (this );
                    return result;
                }else {
                    GC.KeepAlive (this );
                    // A null here covers both no controller and a controller that returned null.
                    // The caller sees the two cases the same way.
                    return null;
                }
            }
        }
        public virtual long getNextFreeStartTime()
        {
            ISchedulerHomeViewModelController? controller;
            controller = m_source;
             {
                if ( controller != null ) {
                    long result;
                    result = controller.getNextFreeStartTime();
                    GC.KeepAlive (this );
                    return result;
                }else {
                    GC.KeepAlive (this );
                    // 0L is returned when there is no controller, and it cannot be told apart from
                    // a controller answer of 0.
                    return 0L;
                }
            }
        }
        public virtual ESchedulerReserveStatus getReserveStatus()
        {
            ISchedulerHomeViewModelController? controller;
            controller = m_source;
             {
                if ( controller != null ) {
                    ESchedulerReserveStatus result;
                    result = controller.getReserveStatus();
                    GC.KeepAlive (this );
                    return result;
                }else {
                    GC.KeepAlive (this );
                    // Falls back to KRESERVE when there is no controller, so a disposed view model
                    // reports that status.
                    return ESchedulerReserveStatus.KRESERVE;
                }
            }
        }
        /// <summary>
        /// status and title go through unchanged. No null or empty check on title happens here.
        /// </summary>
        public virtual void quickReserve(ESchedulerReserveStatus status, string title)
        {
             {
                ISchedulerHomeViewModelController? controller;
                controller = m_source;
                if ( controller != null ) {
                    controller.quickReserve(status, title);
                }
            }
            GC.KeepAlive (this );
        }
        /// <summary>
        /// eventId is forwarded as given. An unknown or empty id is left to the controller to
        /// handle.
        /// </summary>
        public virtual void cancelReserve(string eventId)
        {
             {
                ISchedulerHomeViewModelController? controller;
                controller = m_source;
                if ( controller != null ) {
                    controller.cancelReserve(eventId);
                }
            }
            GC.KeepAlive (this );
        }
        /// <summary>
        /// All six arguments are forwarded as given, including the attendees list object itself.
        /// The order of the times is not checked, so start 200 and end 100 reach the controller
        /// as-is.
        /// </summary>
        public virtual void reserve(long startTime, long endTime, string title, string pwd, [MarshalAs (UnmanagedType.U1)] bool waitingRoom, List<InviteAttendeeInfo> attendees)
        {
             {
                ISchedulerHomeViewModelController? controller;
                controller = m_source;
                if ( controller != null ) {
                    controller.reserve(startTime, endTime, title, pwd, waitingRoom, attendees);
                }
            }
            GC.KeepAlive (this );
        }
        /// <summary>
        /// The return attribute marshals the result as a one-byte value.
        /// </summary>
        [return: MarshalAs (UnmanagedType.U1)]
        public virtual bool checkReserveConflict(long startTime, long endTime)
        {
            ISchedulerHomeViewModelController? controller;
            controller = m_source;
             {
                if ( controller != null ) {
                    bool result;
                    result = controller.checkReserveConflict(startTime, endTime);
                    GC.KeepAlive (this );
                    return result;
                }else {
                    GC.KeepAlive (this );
                    // With no controller the answer is false, so a disposed view model reports no
                    // conflict for any range, for example start 100 and end 200.
                    return false;
                }
            }
        }
        /// <summary>
        /// The event id and the new start and end go straight through. Nothing is returned to the
        /// caller.
        /// </summary>
        public virtual void updateEventTime(string eventId, long startTime, long endTime)
        {
             {
                ISchedulerHomeViewModelController? controller;
                controller = m_source;
                if ( controller != null ) {
                    controller.updateEventTime(eventId, startTime, endTime);
                }
            }
            GC.KeepAlive (this );
        }
        /// <summary>
        /// The view model keeps no copy of ignored ids. This call, and the remove and clear calls
        /// below, only forward to the controller.
        /// </summary>
        public virtual void addIgnoredEventId(string eventId)
        {
             {
                ISchedulerHomeViewModelController? controller;
                controller = m_source;
                if ( controller != null ) {
                    controller.addIgnoredEventId(eventId);
                }
            }
            GC.KeepAlive (this );
        }
        public virtual void removeIgnoredEventId(string eventId)
        {
             {
                ISchedulerHomeViewModelController? controller;
                controller = m_source;
                if ( controller != null ) {
                    controller.removeIgnoredEventId(eventId);
                }
            }
            GC.KeepAlive (this );
        }
        /// <summary>
        /// Takes no arguments and does nothing without a controller.
        /// </summary>
        public virtual void clearIgnoredEventIds()
        {
             {
                ISchedulerHomeViewModelController? controller;
                controller = m_source;
                if ( controller != null ) {
                    controller.clearIgnoredEventIds();
                }
            }
            GC.KeepAlive (this );
        }
        /// <summary>
        /// The TimeSlot comes from the controller unchanged. null covers both no controller and a
        /// controller that returned null.
        /// </summary>
        public virtual TimeSlot? getNextQuarterHourAvailableSlot()
        {
            ISchedulerHomeViewModelController? controller;
            controller = m_source;
             {
                if ( controller != null ) {
                    TimeSlot? result;
                    result = controller.getNextQuarterHourAvailableSlot();
                    GC.KeepAlive (this );
                    return result;
                }else {
                    GC.KeepAlive (this );
                    return null;
                }
            }
        }
        /// <summary>
        /// Asks the factory singleton for whatever controller its create method returns. The
        /// parameterless constructor stores the result in m_source.
        /// </summary>
        private ISchedulerHomeViewModelController CreateTargetInstance()
        {
            ISchedulerHomeViewModelController result;
            result = Ixvalin.IViewModelControllerFactory.getInstance().createSchedulerHomeViewModelController
                ();
             {
                // No null check is made on the factory result. A null result leaves the view model
                // without a controller, like the null-source case.
                GC.KeepAlive (this );
                return result;
            }
        }
    }
}
