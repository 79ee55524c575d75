#pragma warning disable 1591
#pragma warning disable 1573
using System;
using System.Runtime.CompilerServices;

namespace Ixvalin.Controllers
{
#pragma warning disable 108
    public class ScheduleCheckInController : global::Ixvalin.Controllers.IScheduleCheckInController, System.IDisposable
    {
        /// <summary>
        /// Holds the relay handed to the source. It is cleared on Dispose, while the relay itself
        /// stays registered with the source until clean runs.
        /// </summary>
        private ScheduleCheckInControllerDelegate m_delegate;
        /// <summary>
        /// All forwarding methods read this field once into a local. Null means no source or
        /// already disposed, and calls then return defaults: false, 0 or null.
        /// </summary>
        private global::Ixvalin.IScheduleCheckInController m_source;
        public ScheduleCheckInController(global::Ixvalin.IScheduleCheckInController source)
        {
            // A null source is allowed. Every method then does nothing, and the getters return
            // false, 0 or null.
            m_source = source;
            global::Ixvalin.IScheduleCheckInController scheduleCheckInController;
            // The relay must exist before setDelegate, because the source may start delivering
            // callbacks as soon as it is registered.
            var scheduleCheckInControllerDelegate = new ScheduleCheckInControllerDelegate(this);
            m_delegate = scheduleCheckInControllerDelegate;
            scheduleCheckInController = m_source;
            if (scheduleCheckInController != null) {
                // Registers the internal relay. A later public setDelegate call would replace it
                // and silence every event on this controller.
                scheduleCheckInController.setDelegate(scheduleCheckInControllerDelegate);
            }
            GC.KeepAlive(this);
        }
        public ScheduleCheckInController()
        {
            // The source comes from the factory singleton. A null result leaves the controller
            // inert, just like the other constructor given null.
            m_source = CreateTargetInstance();
            global::Ixvalin.IScheduleCheckInController scheduleCheckInController;
            var scheduleCheckInControllerDelegate = new ScheduleCheckInControllerDelegate(this);
            m_delegate = scheduleCheckInControllerDelegate;
            scheduleCheckInController = m_source;
            if (scheduleCheckInController != null) {
                scheduleCheckInController.setDelegate(scheduleCheckInControllerDelegate);
            }
            GC.KeepAlive(this);
        }

		private void ReleaseSource()
		{
			m_delegate = null;
			global::Ixvalin.IScheduleCheckInController source = m_source;
			if (source != null)
			{
				// clean runs at most once per instance, because m_source is set to null right
				// after it and a second Dispose finds nothing to do.
				source.clean();
				m_source = null;
			}
		}

		/// <summary>
		/// Notifies of a check-in action.
		///  Arguments are:
		///     id - The Id of the meeting which the user attempted to check-in.
		///     success - Indicated whether the check-in action was successful or not.
		/// </summary>
        public virtual event IScheduleCheckInController.OnCheckInResultDelegate OnCheckInResult
        {
            // The event accessors are Synchronized on this instance, so handler lists change under
            // the controller's own lock.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                OnCheckInResult_Delegate += value;
                GC.KeepAlive(this);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                OnCheckInResult_Delegate -= value;
                GC.KeepAlive(this);
            }
        }
        private IScheduleCheckInController.OnCheckInResultDelegate OnCheckInResult_Delegate;
		/// <summary>
        /// Raise the Notifies of a check-in action. event
		///  Arguments are:
		///     id - The Id of the meeting which the user attempted to check-in.
		///     success - Indicated whether the check-in action was successful or not.
        /// </summary>
		protected virtual void raise_OnCheckInResult(string id, bool success)
		{
			// The handler list is snapshotted into a local before invoking, so concurrent removal
			// cannot make the call hit null. A handler removed just before the call may still run
			// once.
			IScheduleCheckInController.OnCheckInResultDelegate handler = OnCheckInResult_Delegate;
			if (handler != null)
			{
				handler(id, success);
			}
		}
		/// <summary>
		/// Notifies of a check-out action.
		///  Arguments are:
		///     id - The Id of the meeting which the user attempted to check-out of.
		///     success - Indicated whether the check-out action was successful or not.
		/// </summary>
        public virtual event IScheduleCheckInController.OnCheckOutResultDelegate OnCheckOutResult
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                OnCheckOutResult_Delegate += value;
                GC.KeepAlive(this);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                OnCheckOutResult_Delegate -= value;
                GC.KeepAlive(this);
            }
        }
        private IScheduleCheckInController.OnCheckOutResultDelegate OnCheckOutResult_Delegate;
		/// <summary>
        /// Raise the Notifies of a check-out action. event
		///  Arguments are:
		///     id - The Id of the meeting which the user attempted to check-out of.
		///     success - Indicated whether the check-out action was successful or not.
        /// </summary>
		protected virtual void raise_OnCheckOutResult(string id, bool success)
		{
			IScheduleCheckInController.OnCheckOutResultDelegate handler = OnCheckOutResult_Delegate;
			if (handler != null)
			{
				handler(id, success);
			}
		}
		/// <summary>
		/// Notifies of possible changes in check-in/check status.
		///  Arguments are:
		///     list - Optional list of Id's of changes.
		/// </summary>
        public virtual event IScheduleCheckInController.OnCheckInStatusUpdateDelegate OnCheckInStatusUpdate
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                OnCheckInStatusUpdate_Delegate += value;
                GC.KeepAlive(this);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                OnCheckInStatusUpdate_Delegate -= value;
                GC.KeepAlive(this);
            }
        }
        private IScheduleCheckInController.OnCheckInStatusUpdateDelegate OnCheckInStatusUpdate_Delegate;
		/// <summary>
        /// Raise the Notifies of possible changes in check-in/check status. event
		///  Arguments are:
		///     list - Optional list of Id's of changes.
        /// </summary>
		protected virtual void raise_OnCheckInStatusUpdate(global::System.Collections.Generic.List<global::Ixvalin.CheckInEventInfo> list)
		{
			// The list from the source is passed straight through, so subscribers share that same
			// list object. Per the event description it is optional and may be null.
			IScheduleCheckInController.OnCheckInStatusUpdateDelegate handler = OnCheckInStatusUpdate_Delegate;
			if (handler != null)
			{
				handler(list);
			}
		}
		/// <summary>
		/// Notifies of a change to the feature flag of CheckInEnabled.
		///  Arguments are:
		///     enabled - Value of the setting.
		/// </summary>
        public virtual event IScheduleCheckInController.OnCheckInFeatureEnabledChangedDelegate OnCheckInFeatureEnabledChanged
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                OnCheckInFeatureEnabledChanged_Delegate += value;
                GC.KeepAlive(this);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                OnCheckInFeatureEnabledChanged_Delegate -= value;
                GC.KeepAlive(this);
            }
        }
        private IScheduleCheckInController.OnCheckInFeatureEnabledChangedDelegate OnCheckInFeatureEnabledChanged_Delegate;
		/// <summary>
        /// Raise the Notifies of a change to the feature flag of CheckInEnabled. event
		///  Arguments are:
		///     enabled - Value of the setting.
        /// </summary>
		protected virtual void raise_OnCheckInFeatureEnabledChanged(bool enabled)
		{
			IScheduleCheckInController.OnCheckInFeatureEnabledChangedDelegate handler = OnCheckInFeatureEnabledChanged_Delegate;
			if (handler != null)
			{
				handler(enabled);
			}
		}
		/// <summary>
		/// Notifies of a change to the AutoReleaseEnabled setting.
		///  Arguments are:
		///     show - Value of the setting.
		///     countDownSeconds - Seconds remaining before auto release becomes active.
		/// </summary>
        public virtual event IScheduleCheckInController.OnAutoReleaseWarningUpdateDelegate OnAutoReleaseWarningUpdate
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                OnAutoReleaseWarningUpdate_Delegate += value;
                GC.KeepAlive(this);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                OnAutoReleaseWarningUpdate_Delegate -= value;
                GC.KeepAlive(this);
            }
        }
        private IScheduleCheckInController.OnAutoReleaseWarningUpdateDelegate OnAutoReleaseWarningUpdate_Delegate;
		/// <summary>
        /// Raise the Notifies of a change to the AutoReleaseEnabled setting. event
		///  Arguments are:
		///     show - Value of the setting.
		///     countDownSeconds - Seconds remaining before auto release becomes active.
        /// </summary>
		protected virtual void raise_OnAutoReleaseWarningUpdate(bool show, int countDownSeconds)
		{
			// The countdown is passed through unchanged in seconds. For example, show true and
			// countDownSeconds 90 means auto release becomes active in 90 seconds.
			IScheduleCheckInController.OnAutoReleaseWarningUpdateDelegate handler = OnAutoReleaseWarningUpdate_Delegate;
			if (handler != null)
			{
				handler(show, countDownSeconds);
			}
		}
		/// <summary>
		/// Notifies of a change to the CheckInAdvanceTime setting.
		///  Arguments are:
		///     durationInMin - Duration of the duration in minutes.
		/// </summary>
        public virtual event IScheduleCheckInController.OnCheckinAdvanceTimeUpdatedDelegate OnCheckinAdvanceTimeUpdated
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                OnCheckinAdvanceTimeUpdated_Delegate += value;
                GC.KeepAlive(this);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                OnCheckinAdvanceTimeUpdated_Delegate -= value;
                GC.KeepAlive(this);
            }
        }
        private IScheduleCheckInController.OnCheckinAdvanceTimeUpdatedDelegate OnCheckinAdvanceTimeUpdated_Delegate;
		/// <summary>
        /// Raise the Notifies of a change to the CheckInAdvanceTime setting. event
		///  Arguments are:
		///     durationInMin - Duration of the duration in minutes.
        /// </summary>
		protected virtual void raise_OnCheckinAdvanceTimeUpdated(int durationInMin)
		{
			// The value is in minutes, not seconds, unlike the auto-release countdown.
			IScheduleCheckInController.OnCheckinAdvanceTimeUpdatedDelegate handler = OnCheckinAdvanceTimeUpdated_Delegate;
			if (handler != null)
			{
				handler(durationInMin);
			}
		}
		/// <summary>
		/// Notifies of a change to the CheckinTimeout setting.
		///  Arguments are:
		///     durationInMin - Duration of the duration in minutes.
		/// </summary>
        public virtual event IScheduleCheckInController.OnCheckinTimeoutUpdatedDelegate OnCheckinTimeoutUpdated
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                OnCheckinTimeoutUpdated_Delegate += value;
                GC.KeepAlive(this);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                OnCheckinTimeoutUpdated_Delegate -= value;
                GC.KeepAlive(this);
            }
        }
        private IScheduleCheckInController.OnCheckinTimeoutUpdatedDelegate OnCheckinTimeoutUpdated_Delegate;
		/// <summary>
        /// Raise the Notifies of a change to the CheckinTimeout setting. event
		///  Arguments are:
		///     durationInMin - Duration of the duration in minutes.
        /// </summary>
		protected virtual void raise_OnCheckinTimeoutUpdated(int durationInMin)
		{
			IScheduleCheckInController.OnCheckinTimeoutUpdatedDelegate handler = OnCheckinTimeoutUpdated_Delegate;
			if (handler != null)
			{
				handler(durationInMin);
			}
		}
        public virtual event IScheduleCheckInController.OnCheckOutStartingDelegate OnCheckOutStarting
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                OnCheckOutStarting_Delegate += value;
                GC.KeepAlive(this);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                OnCheckOutStarting_Delegate -= value;
                GC.KeepAlive(this);
            }
        }
        private IScheduleCheckInController.OnCheckOutStartingDelegate OnCheckOutStarting_Delegate;
		/// <summary>
		/// Arguments are the meeting id and whether the check-out was automatic, as passed by the
		/// relay's onCheckOutStarting.
		/// </summary>
		protected virtual void raise_OnCheckOutStarting(string id, bool isAuto)
		{
			IScheduleCheckInController.OnCheckOutStartingDelegate handler = OnCheckOutStarting_Delegate;
			if (handler != null)
			{
				handler(id, isAuto);
			}
		}
        /// <summary>
        /// Initialize the ScheduleCheckInController
        /// </summary>
        /// <returns>void</returns>
        public virtual void initialize()
        {
			global::Ixvalin.IScheduleCheckInController source = m_source;
            if (source != null){
                source.initialize();
            }
            GC.KeepAlive(this);
        }
        /// <summary>
        /// Clean (unload) the ScheduleCheckInController for the current session
        /// </summary>
        /// <returns>void</returns>
        public virtual void clean()
        {
			global::Ixvalin.IScheduleCheckInController source = m_source;
            if (source != null){
                source.clean();
            }
            GC.KeepAlive(this);
        }
        /// <summary>
        /// Set the ScheduleCheckInController delegate
        /// </summary>
        /// <returns>void</returns>
        /// <param name="delegate">IScheduleCheckInControllerDelegate</param>
        public virtual void setDelegate(IScheduleCheckInControllerDelegate @delegate)
        {
			global::Ixvalin.IScheduleCheckInController source = m_source;
            if (source != null){
                source.setDelegate(@delegate);
            }
            GC.KeepAlive(this);
        }
		/// <summary>
		/// Perform the check-in process.
		/// </summary>
		/// <param name="eventId">
		/// Id of the event to check-in to.
		/// </param>
		/// <param name="isAuto">
		/// When set to true, the check-in isn't a user initiated action.
		/// </param>
        /// <returns>void</returns>
        public virtual void checkIn(string eventId, bool isAuto)
        {
			global::Ixvalin.IScheduleCheckInController source = m_source;
            if (source != null){
                // The call only forwards. The result arrives later through OnCheckInResult, not as
                // a return value.
                source.checkIn(eventId, isAuto);
            }
            GC.KeepAlive(this);
        }
		/// <summary>
		/// Perform the check-in process.
		/// </summary>
		/// <param name="meetingLink">
		/// Full meeting link to event to check in to.
		/// </param>
        /// <returns>void</returns>
        public virtual void checkInWithMeetingLink(string meetingLink)
        {
			global::Ixvalin.IScheduleCheckInController source = m_source;
            if (source != null){
                source.checkInWithMeetingLink(meetingLink);
            }
            GC.KeepAlive(this);
        }
		/// <summary>
		/// Perform the check-out process.
		/// </summary>
		/// <param name="eventId">
		/// Id of the event to check-out from.
		/// </param>
        /// <returns>void</returns>
        public virtual void checkOut(string eventId)
        {
			global::Ixvalin.IScheduleCheckInController source = m_source;
            if (source != null){
                source.checkOut(eventId);
            }
            GC.KeepAlive(this);
        }
		/// <summary>
		/// Perform the check-out process.
		/// </summary>
		/// <param name="meetingLink">
		/// Full meeting link to event to check out from.
		/// </param>
        /// <returns>void</returns>
        public virtual void checkOutWithMeetingLink(string meetingLink)
        {
			global::Ixvalin.IScheduleCheckInController source = m_source;
            if (source != null){
                // The outcome is reported asynchronously through OnCheckOutResult. Nothing is
                // returned here.
                source.checkOutWithMeetingLink(meetingLink);
            }
            GC.KeepAlive(this);
        }
		/// <summary>
		/// Returns current value of CheckInFeatureEnabled feature flag
		/// </summary>
        /// <returns>bool</returns>
        public virtual bool getCheckInFeatureEnabled()
        {
			global::Ixvalin.IScheduleCheckInController source = m_source;
            if (source != null){
                var result = source.getCheckInFeatureEnabled();
                GC.KeepAlive(this);
                return result;
            }
            else{
                GC.KeepAlive(this);
				// Without a source this reports false, which looks the same as the feature being
				// off.
				return default(bool);
            }
        }
		/// <summary>
		/// Sets Check in advance time
		/// </summary>
		/// <param name="durationInMin">
		/// duration
		/// </param>
        /// <returns>void</returns>
        public virtual void setCheckinAdvanceTime(int durationInMin)
        {
			global::Ixvalin.IScheduleCheckInController source = m_source;
            if (source != null){
                // The value is forwarded as is, in minutes, with no range check. Validation, if
                // any, is left to the source.
                source.setCheckinAdvanceTime(durationInMin);
            }
            GC.KeepAlive(this);
        }
		/// <summary>
		/// Sets Check in Timeout
		/// </summary>
		/// <param name="durationInMin">
		/// duration
		/// </param>
        /// <returns>void</returns>
        public virtual void setCheckinTimeout(int durationInMin)
        {
			global::Ixvalin.IScheduleCheckInController source = m_source;
            if (source != null){
                source.setCheckinTimeout(durationInMin);
            }
            GC.KeepAlive(this);
        }
		/// <summary>
		/// Returns current value of CheckinAdvanceTime in minutes
		/// </summary>
        /// <returns>int</returns>
        public virtual int getCheckinAdvanceTime()
        {
			global::Ixvalin.IScheduleCheckInController source = m_source;
            if (source != null){
                var result = source.getCheckinAdvanceTime();
                GC.KeepAlive(this);
                return result;
            }
            else{
                GC.KeepAlive(this);
				// Returns 0 when there is no source, which cannot be told apart from a configured
				// advance time of 0 minutes.
				return default(int);
            }
        }
		/// <summary>
		/// Returns current value of CheckinTimeout in minutes
		/// </summary>
        /// <returns>int</returns>
        public virtual int getCheckinTimeout()
        {
			global::Ixvalin.IScheduleCheckInController source = m_source;
            if (source != null){
                var result = source.getCheckinTimeout();
                GC.KeepAlive(this);
                return result;
            }
            else{
                GC.KeepAlive(this);
				return default(int);
            }
        }
		/// <summary>
		/// Returns list of events and their state based on check in
		/// </summary>
        /// <returns>System.Collections.Generic.List<Ixvalin.CheckInEventInfo></returns>
        public virtual global::System.Collections.Generic.List<global::Ixvalin.CheckInEventInfo> getCheckInStatus()
        {
			global::Ixvalin.IScheduleCheckInController source = m_source;
            if (source != null){
                var result = source.getCheckInStatus();
                GC.KeepAlive(this);
                return result;
            }
            else{
                GC.KeepAlive(this);
                // Null means no source. An empty list, by contrast, would come from the source
                // itself.
                return null;
            }
        }
		/// <summary>
		/// Returns current value of countdown in seconds
		/// </summary>
        /// <returns>int</returns>
        public virtual int getAutoReleaseCountDown()
        {
			global::Ixvalin.IScheduleCheckInController source = m_source;
            if (source != null){
                var result = source.getAutoReleaseCountDown();
                GC.KeepAlive(this);
                return result;
            }
            else{
                GC.KeepAlive(this);
				// Returns 0 when there is no source, and a countdown of 0 seconds looks the same.
				return default(int);
            }
        }
        /// <summary>
        /// creates an instance of an Ixvalin.IScheduleCheckInController object
        /// </summary>
        private global::Ixvalin.IScheduleCheckInController CreateTargetInstance()
        {
            // The factory singleton must be available before the parameterless constructor runs.
            var result = global::Ixvalin.IControllerFactory.getInstance().createScheduleCheckInController();
            GC.KeepAlive(this);
            return result;
        }
        /// <summary>
        /// Receives callbacks from the source and forwards them to the controller's protected raise
        /// methods. After Dispose clears m_controller, every callback does nothing.
        /// </summary>
        private class ScheduleCheckInControllerDelegate : IScheduleCheckInControllerDelegate, System.IDisposable
        {
            private ScheduleCheckInController m_controller;
            public ScheduleCheckInControllerDelegate(ScheduleCheckInController controller)
			{
				m_controller = controller;
            }
            #region onCheckInResult
            public virtual void onCheckInResult(string id, bool success)
            {
                // The back reference is read once, so a concurrent Dispose of the relay cannot
                // null it between the check and the call.
                var controller = m_controller;
                if (!ReferenceEquals(controller, null)) {
                    controller.raise_OnCheckInResult(id, success);
                }
                GC.KeepAlive(this);
            }
            #endregion
            #region onCheckOutResult
            public virtual void onCheckOutResult(string id, bool success)
            {
                var controller = m_controller;
                if (!ReferenceEquals(controller, null)) {
                    controller.raise_OnCheckOutResult(id, success);
                }
                GC.KeepAlive(this);
            }
            #endregion
            #region onCheckInStatusUpdate
            public virtual void onCheckInStatusUpdate(global::System.Collections.Generic.List<global::Ixvalin.CheckInEventInfo> list)
            {
                var controller = m_controller;
                if (!ReferenceEquals(controller, null)) {
                    controller.raise_OnCheckInStatusUpdate(list);
                }
                GC.KeepAlive(this);
            }
            #endregion
            #region onCheckInFeatureEnabledChanged
            public virtual void onCheckInFeatureEnabledChanged(bool enabled)
            {
                var controller = m_controller;
                if (!ReferenceEquals(controller, null)) {
                    controller.raise_OnCheckInFeatureEnabledChanged(enabled);
                }
                GC.KeepAlive(this);
            }
            #endregion
            #region onAutoReleaseWarningUpdate
            public virtual void onAutoReleaseWarningUpdate(bool show, int countDownSeconds)
            {
                var controller = m_controller;
                if (!ReferenceEquals(controller, null)) {
                    controller.raise_OnAutoReleaseWarningUpdate(show, countDownSeconds);
                }
                GC.KeepAlive(this);
            }
            #endregion
            #region onCheckinAdvanceTimeUpdated
            public virtual void onCheckinAdvanceTimeUpdated(int durationInMin)
            {
                var controller = m_controller;
                if (!ReferenceEquals(controller, null)) {
                    controller.raise_OnCheckinAdvanceTimeUpdated(durationInMin);
                }
                GC.KeepAlive(this);
            }
            #endregion
            #region onCheckinTimeoutUpdated
            public virtual void onCheckinTimeoutUpdated(int durationInMin)
            {
                var controller = m_controller;
                if (!ReferenceEquals(controller, null)) {
                    controller.raise_OnCheckinTimeoutUpdated(durationInMin);
                }
                GC.KeepAlive(this);
            }
            #endregion
            #region onCheckOutStarting
            public virtual void onCheckOutStarting(string id, bool isAuto)
            {
                var controller = m_controller;
                if (!ReferenceEquals(controller, null)) {
                    controller.raise_OnCheckOutStarting(id, isAuto);
                }
                GC.KeepAlive(this);
            }
            #endregion

            protected virtual void Dispose(bool disposing)
			{
				if (disposing)
				{
					// Only the back reference is dropped. The source may keep calling this relay,
					// and those calls are then ignored.
					m_controller = null;
				}
			}

			public void Dispose()
			{
				Dispose(true);
				GC.SuppressFinalize(this);
                GC.KeepAlive(this);
			}
        }
        protected virtual void Dispose(bool disposing)
		{
			if (disposing)
			{
				// Managed cleanup only. There is no finalizer, so clean is never called on the
				// source unless Dispose is invoked.
				ReleaseSource();
			}
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
            GC.KeepAlive(this);
		}
    }
#pragma warning restore 108
}
#pragma warning restore 1591
#pragma warning restore 1573
