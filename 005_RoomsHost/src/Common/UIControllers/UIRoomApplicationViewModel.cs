using DranoNex.ViewModels;
using RoomsHost.Common.Interfaces;

namespace RoomsHost.Common.UIControllers
{
    /// <summary>
    /// One application view model for the process, shared by the services and the windows.
    /// </summary>
    public class UIRoomApplicationViewModel : RoomApplicationViewModel, IUIController
    {
        public static UIRoomApplicationViewModel Instance { get; } = new UIRoomApplicationViewModel();

        public void initialize()
        {
            init();
        }

        /// <summary>
        /// Debug panel hooks: each raises the event the native core would send, so the app's
        /// handlers run as they would for the real change.
        /// </summary>
        public string MockBgImageChanged()
        {
            var imageLocation = getCurrentBgImage();
            raise_OnBgImageChanged(imageLocation);
            return $"OnBgImageChanged raised, imageLocation={imageLocation}";
        }

        public void MockEnterDigitalSignageMode(string url)
        {
            raise_OnEnterDigtialsignageMode(url);
        }

        public void MockLeaveDigtialsignageMode()
        {
            raise_OnLeaveDigtialsignageMode();
        }

        public void MockEnterDimMode()
        {
            raise_OnDim();
        }

        public void MockAwake()
        {
            raise_OnAwake();
        }
    }
}
