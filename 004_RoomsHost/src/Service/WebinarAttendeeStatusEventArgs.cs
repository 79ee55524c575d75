/*
 * Event data holding one settable webinar status for subscribers.
 */
using Ixvalin;
using System;

namespace RoomsHost.Service {
    public class WebinarAttendeeStatusEventArgs : EventArgs {
        public WebinarStatus Status { get; set; }
    }
}
