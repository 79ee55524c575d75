/*
 * Wraps SipMeetingViewModel as an IUIController whose initialize() just runs the base init().
 */
using DranoNex.ViewModels;
using RoomsHost.Common.Interfaces;
using System.Windows;
using RoomsHost.Utils.Logger;

namespace RoomsHost.Common.UIControllers
{
    public class UISipMeetingViewModel : SipMeetingViewModel, IUIController
    {
        public void initialize()
        {
            init();
        }
    }
}
