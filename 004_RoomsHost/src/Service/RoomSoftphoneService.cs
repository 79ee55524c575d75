/*
 * Combines two flags from the softphone view model's controller, one for an incoming call and one
 * for a managed call, into a single PhoneCallStatus. OnInit subscribes to both controller updates
 * and then starts the view model. OnClean detaches the same handlers and cleans the view model.
 * Each update stores its flag and recomputes the status from both flags. Only a real status change
 * publishes an active or inactive room event and raises OnPhoneCallStatusChange.
 */
using System;
using RoomsHost.Common.Models;
using RoomsHost.Common.Services;
using RoomsHost.Event;
using RoomsHost.Service.Base;
using RoomsHost.Utils.Logger;
using RoomsHost.ViewModels.Softphone;

namespace RoomsHost.Service
{
    public class RoomSoftphoneService : ServiceBase
    {
        /// <summary>
        /// These hold the last value each controller event reported, and every recompute reads
        /// both, so an update to one flag keeps the other's last value.
        /// </summary>
        private bool _isIncomingCalling;
        private bool _isManagedCalling;

        public RoomSoftphoneViewModel RoomSoftphoneViewModel { get; }= new RoomSoftphoneViewModel();
        public PhoneCallStatus CurrentPhoneCallStatus { get; private set; }

        public event EventHandler<TransEntity<PhoneCallStatus>> OnPhoneCallStatusChange;

        protected override void OnInit(LogTransInfo logTransInfo)
        {
            // Handlers are attached before Init and Start, so any update raised while the view
            // model starts up already reaches them.
            RoomSoftphoneViewModel.ViewModelController.OnIncomingCallUpdate += OnIncomingCallUpdate;
            RoomSoftphoneViewModel.ViewModelController.OnManagedCallUpdate += OnManagedCallUpdate;
            this.RoomSoftphoneViewModel.Init(logTransInfo);
            this.RoomSoftphoneViewModel.Start(logTransInfo);
        }

        protected override void OnClean(LogTransInfo logTransInfo)
        {
            RoomSoftphoneViewModel.ViewModelController.OnIncomingCallUpdate -= OnIncomingCallUpdate;
            RoomSoftphoneViewModel.ViewModelController.OnManagedCallUpdate -= OnManagedCallUpdate;
            this.RoomSoftphoneViewModel.Clean(logTransInfo);
        }

        private void OnIncomingCallUpdate(bool isIncomingCalling)
        {
            var transInfo = new LogTransInfo();
            LogInfo($"Start,{nameof(isIncomingCalling)}={isIncomingCalling}", transInfo);
            _isIncomingCalling = isIncomingCalling;
            TriggerPhoneCallStatusChange(transInfo);
            LogInfo($"End", transInfo);
        }

        private void OnManagedCallUpdate(bool isManagedCalling)
        {
            var transInfo = new LogTransInfo();
            LogInfo($"Start,{nameof(isManagedCalling)}={isManagedCalling}", transInfo);
            _isManagedCalling = isManagedCalling;
            TriggerPhoneCallStatusChange(transInfo);
            LogInfo($"End", transInfo);
        }

        private void TriggerPhoneCallStatusChange(LogTransInfo logTransInfo)
        {
            var transInfo = new LogTransInfo(logTransInfo);
            LogInfo($"Start,isIncomingCalling={_isIncomingCalling}," +
                $"isManagedCalling={_isManagedCalling}," +
                $"{nameof(CurrentPhoneCallStatus)}={CurrentPhoneCallStatus}",
                transInfo);
            // The debug text is cleared on every recompute, even when the status then turns out to
            // be unchanged.
            RoomSoftphoneViewModel.DebugInfo = string.Empty;

            var nextState = PhoneCallStatus.None;
            // A managed call outranks an incoming call: if incoming is true and managed then
            // becomes true, the status goes from IncomingCall to ManagedCall, and when managed
            // later becomes false it returns to IncomingCall.
            if (_isManagedCalling)
            {
                nextState = PhoneCallStatus.ManagedCall;
            }
            else if (_isIncomingCalling)
            {
                nextState = PhoneCallStatus.IncomingCall;
            }
            else
            {
                nextState = PhoneCallStatus.None;
            }

            //Same state
            if (nextState == CurrentPhoneCallStatus)
            {
                LogInfo($"Return,{nameof(nextState)}={nameof(CurrentPhoneCallStatus)}={CurrentPhoneCallStatus}", transInfo);
                return;
            }

            CurrentPhoneCallStatus = nextState;
            // ManagedCall and IncomingCall both count as active, so a move between them publishes
            // PhoneCallStatusActive again.
            if (CurrentPhoneCallStatus != PhoneCallStatus.None)
            {
                RoomsEventManager.Publish(RoomsEventType.PhoneCallStatusActive, nameof(TriggerPhoneCallStatusChange));
            }
            else
            {
                RoomsEventManager.Publish(RoomsEventType.PhoneCallStatusInActive, nameof(TriggerPhoneCallStatusChange));
            }
               
            // The event carries this recompute's log transaction, so subscribers can link their
            // logs to it.
            OnPhoneCallStatusChange?.Invoke(this, new TransEntity<PhoneCallStatus>(transInfo, CurrentPhoneCallStatus));

            LogInfo($"End,{nameof(CurrentPhoneCallStatus)}={CurrentPhoneCallStatus}", transInfo);
        }
    }
}
