using DranoNex.ViewModels;
using RoomsHost.Common.Interfaces;
using RoomsHost.Common.Commands;
using System.Windows;
using RoomsHost.Common.Analytics;
using RoomsHost.Utils.Logger;
using DranoNex.Services;

namespace RoomsHost.Common.UIControllers
{
    /// <summary>
    /// Exposes the base init() through IUIController's initialize().
    /// </summary>
    public class UISipMeetingViewModel : SipMeetingViewModel, IUIController
    {
        public void initialize()
        {
            init();
        }
    }
}
