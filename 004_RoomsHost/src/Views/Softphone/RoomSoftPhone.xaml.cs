/*
 * Shows the room's softphone UI by following the softphone service's call status. It places an
 * incoming-call control, a managed-call control or nothing as its content, and tells the rooms
 * state service to open or revert the Dialer sub view. It subscribes during initialization, syncs
 * to the service's current status on first load, and unsubscribes in cleanup. Both controls are
 * built on first need and reused afterwards.
 */
using RoomsHost.Common.Enums;
using RoomsHost.Common.Services;
using RoomsHost.Service;
using RoomsHost.Utils.Logger;

namespace RoomsHost.Views.Softphone
{
    public partial class RoomSoftphone
    {
        private IncomingCall _incomingCallControl;
        private ManagedCall _managedCallControl;

        /// <summary>
        /// Last status applied; it starts at None, so a first status of None changes nothing.
        /// </summary>
        private PhoneCallStatus _currentPhoneCallStatus = PhoneCallStatus.None;

        public RoomSoftphone()
        {
            InitializeComponent();
        }

        protected override void OnInitialize(LogTransInfo logTransInfo)
        {
            base.OnInitialize(logTransInfo);

            ServiceCenter.RoomSoftphoneService.OnPhoneCallStatusChange +=
                 OnPhoneCallStatusChange;
        }

        protected override void OnViewFirstLoaded(LogTransInfo logTransInfo)
        {
            base.OnViewFirstLoaded(logTransInfo);

            // Applies the status the service holds now, so the content matches it even when no
            // change event follows.
            OnPhoneCallStatusChange(this,
                new(logTransInfo, ServiceCenter.RoomSoftphoneService.CurrentPhoneCallStatus));
        }

        protected override void OnClean(LogTransInfo logTransInfo)
        {
            ServiceCenter.RoomSoftphoneService.OnPhoneCallStatusChange -= OnPhoneCallStatusChange;

            base.OnClean(logTransInfo);
        }

        private void OnPhoneCallStatusChange(object sender, Common.Models.TransEntity<PhoneCallStatus> e)
        {
            DoPhoneCallStatusChange(e);
        }

        private void DoPhoneCallStatusChange(Common.Models.TransEntity<PhoneCallStatus> entity)
        {
            var logTransInfo = new LogTransInfo(entity.LogTransInfo);
            LogInfo($"Start," +
                $"{nameof(PhoneCallStatus)}={entity.Data}", logTransInfo);

            // Repeated statuses are dropped, so the content and sub view are touched only on a
            // real change; e.g. IncomingCall twice in a row does the work once.
            if (_currentPhoneCallStatus == entity.Data)
            {
                LogInfo("Return,No Change", logTransInfo);
                return;
            }

            var contentStr = "Null";
            switch (entity.Data)
            {
                case PhoneCallStatus.None:
                // Any status not listed below also clears the content, but since it is not None
                // the Dialer sub view is still requested.
                default:
                    {
                        Content = null;
                        contentStr = "null";
                        break;
                    }
                case PhoneCallStatus.IncomingCall:
                    {
                        // The control is created once and bound to the service's view model; later
                        // incoming calls reuse the same instance.
                        if (_incomingCallControl == null)
                        {
                            _incomingCallControl = new IncomingCall();
                            _incomingCallControl.DataContext =
                                ServiceCenter.RoomSoftphoneService.RoomSoftphoneViewModel;
                        }
                        Content = _incomingCallControl;
                        contentStr = nameof(IncomingCall);
                        break;
                    }
                case PhoneCallStatus.ManagedCall:
                    {
                        if (_managedCallControl == null)
                        {
                            _managedCallControl = new ManagedCall();
                            _managedCallControl.DataContext =
                                ServiceCenter.RoomSoftphoneService.RoomSoftphoneViewModel;
                        }
                        Content = _managedCallControl;
                        contentStr = nameof(ManagedCall);
                        break;
                    }
            }

            _currentPhoneCallStatus = entity.Data;

            // None reverts the Dialer sub view and every other status asks for it; e.g.
            // IncomingCall then ManagedCall requests it twice, and a following None reverts it.
            if (_currentPhoneCallStatus != PhoneCallStatus.None)
            {
                CommonServiceCenter.RoomsStateService.ChangeRoomsSubView(
                    logTransInfo, IsPrimaryWindow, RoomsSubView.Dialer);
            }
            else
            {
                CommonServiceCenter.RoomsStateService.RevertRoomsSubView(
                    logTransInfo, IsPrimaryWindow, RoomsSubView.Dialer);
            }

            LogInfo($"End,Content={contentStr}", logTransInfo);
        }
    }
}
