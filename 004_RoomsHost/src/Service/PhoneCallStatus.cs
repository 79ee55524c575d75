/*
 * Defines three phone call states, with None as the default zero value.
 */
using RoomsHost.Tracking;
using RoomsHost.Utils;
using RoomsHost.Utils.Logger;
using System.Windows.Automation;
using System.Windows;

namespace RoomsHost.Service
{
    public enum PhoneCallStatus
    {
        None,
        IncomingCall,
        ManagedCall
    }
}
