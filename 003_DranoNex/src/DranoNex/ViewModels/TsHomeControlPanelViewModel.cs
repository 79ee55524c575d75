/*
 * Wraps an ITsHomeControlPanelViewModel source and exposes the same interface, forwarding each
 * interface call to the source and republishing the source's callbacks as .NET events. When a
 * source is attached, a private nested sink is registered with it. When the source calls a sink
 * method, the sink calls the matching raise_ method on this wrapper, which runs whatever handlers
 * are subscribed to that event. m_source and m_delegate always change together: SetViewModelSource
 * and Dispose_ take the current sink off the current source before either field changes. After
 * Dispose both fields are null until SetViewModelSource is given another source.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using DranoNex;
namespace DranoNex.ViewModels
{
	/// <summary>
	/// The source is released only through Dispose(), which detaches the sink and cleans the
	/// source; Dispose(false) skips this.
	/// </summary>
	public class TsHomeControlPanelViewModel : System.ComponentModel.INotifyPropertyChanged, DranoNex.ITsHomeControlPanelViewModel, global::System.IDisposable
	{
		/// <summary>
		/// Every event below uses the same pattern. Add and remove are Synchronized, so they lock
		/// on this instance and two threads subscribing at once cannot lose a handler.
		/// Delegate.Combine and Delegate.Remove build a new delegate each time instead of altering
		/// the stored one.
		/// </summary>
		public virtual event global::System.ComponentModel.PropertyChangedEventHandler PropertyChanged
		{
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
				// Combine with a null field returns value itself. Adding the same handler twice
				// makes it run twice until it is removed twice.
				this.m_propertyChanged = (global::System.ComponentModel.PropertyChangedEventHandler)global::System.Delegate.Combine(this.m_propertyChanged, value);
				// Keeps this instance reachable at least until the accessor has stored the new
				// delegate.
				global::System.GC.KeepAlive(this);
			}
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				// Removing a handler that was never added returns the field unchanged. Removing
				// the last handler leaves null.
				this.m_propertyChanged = (global::System.ComponentModel.PropertyChangedEventHandler)global::System.Delegate.Remove(this.m_propertyChanged, value);
				global::System.GC.KeepAlive(this);
			}
		}
		/// <summary>
		/// Null whenever no handler is subscribed; raise_PropertyChanged tests for that.
		/// </summary>
		private global::System.ComponentModel.PropertyChangedEventHandler m_propertyChanged;
		/// <summary>
		/// Copies the field to a local before the null test, so a handler removed on another thread
		/// between the test and the call cannot cause a null invocation. The sender is passed on as
		/// given rather than replaced with this.
		/// </summary>
		protected virtual void raise_PropertyChanged(global::System.Object sender, global::System.ComponentModel.PropertyChangedEventArgs e)
		{
			global::System.ComponentModel.PropertyChangedEventHandler eh = this.m_propertyChanged;
			// Handlers run synchronously in subscription order. An exception from one handler
			// stops the remaining handlers and propagates to the caller.
			if (eh != null) eh(sender, e);
		}	
		/// <summary>
		/// Raised when the source calls the sink's onCardViewEventUpdated, carrying the list the
		/// source supplied.
		/// </summary>
		public virtual event DranoNex.ITsHomeControlPanelViewModel.OnCardViewEventUpdatedDelegate OnCardViewEventUpdated
		{
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
				this.m_onCardViewEventUpdated = (DranoNex.ITsHomeControlPanelViewModel.OnCardViewEventUpdatedDelegate)global::System.Delegate.Combine(this.m_onCardViewEventUpdated, value);
				global::System.GC.KeepAlive(this);
			}
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				this.m_onCardViewEventUpdated = (DranoNex.ITsHomeControlPanelViewModel.OnCardViewEventUpdatedDelegate)global::System.Delegate.Remove(this.m_onCardViewEventUpdated, value);
				global::System.GC.KeepAlive(this);
			}
		}
		private DranoNex.ITsHomeControlPanelViewModel.OnCardViewEventUpdatedDelegate m_onCardViewEventUpdated;
		/// <summary>
		/// The list reference is passed through untouched from the sink, so every handler sees the
		/// same List instance. A handler that modifies it changes what later handlers see, and a
		/// null list reaches handlers as null.
		/// </summary>
		protected virtual void raise_OnCardViewEventUpdated(global::System.Collections.Generic.List<DranoNex.IJoinNowEvent> @event)
		{
			DranoNex.ITsHomeControlPanelViewModel.OnCardViewEventUpdatedDelegate eh = this.m_onCardViewEventUpdated;
			if (eh != null) eh(@event);
		}	
		/// <summary>
		/// ShowInvalidMeetingId, ShowValidMeetingId, ShowMeetingLocaked, ShowCannotJoinMeeting and
		/// ShowNoInternet carry no data. A handler learns only that the source called the matching
		/// sink method.
		/// </summary>
		public virtual event DranoNex.ITsHomeControlPanelViewModel.ShowInvalidMeetingIdDelegate ShowInvalidMeetingId
		{
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
				this.m_showInvalidMeetingId = (DranoNex.ITsHomeControlPanelViewModel.ShowInvalidMeetingIdDelegate)global::System.Delegate.Combine(this.m_showInvalidMeetingId, value);
				global::System.GC.KeepAlive(this);
			}
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				this.m_showInvalidMeetingId = (DranoNex.ITsHomeControlPanelViewModel.ShowInvalidMeetingIdDelegate)global::System.Delegate.Remove(this.m_showInvalidMeetingId, value);
				global::System.GC.KeepAlive(this);
			}
		}
		private DranoNex.ITsHomeControlPanelViewModel.ShowInvalidMeetingIdDelegate m_showInvalidMeetingId;
		/// <summary>
		/// Reached from the sink's showInvalidMeetingId; with no subscribers the notification is
		/// dropped.
		/// </summary>
		protected virtual void raise_ShowInvalidMeetingId()
		{
			DranoNex.ITsHomeControlPanelViewModel.ShowInvalidMeetingIdDelegate eh = this.m_showInvalidMeetingId;
			if (eh != null) eh();
		}	
		public virtual event DranoNex.ITsHomeControlPanelViewModel.ShowValidMeetingIdDelegate ShowValidMeetingId
		{
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
				this.m_showValidMeetingId = (DranoNex.ITsHomeControlPanelViewModel.ShowValidMeetingIdDelegate)global::System.Delegate.Combine(this.m_showValidMeetingId, value);
				global::System.GC.KeepAlive(this);
			}
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				this.m_showValidMeetingId = (DranoNex.ITsHomeControlPanelViewModel.ShowValidMeetingIdDelegate)global::System.Delegate.Remove(this.m_showValidMeetingId, value);
				global::System.GC.KeepAlive(this);
			}
		}
		private DranoNex.ITsHomeControlPanelViewModel.ShowValidMeetingIdDelegate m_showValidMeetingId;
		/// <summary>
		/// Reached from the sink's showValidMeetingId, on the thread that called the sink.
		/// </summary>
		protected virtual void raise_ShowValidMeetingId()
		{
			DranoNex.ITsHomeControlPanelViewModel.ShowValidMeetingIdDelegate eh = this.m_showValidMeetingId;
			if (eh != null) eh();
		}	
		public virtual event DranoNex.ITsHomeControlPanelViewModel.ShowMeetingLocakedDelegate ShowMeetingLocaked
		{
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
				this.m_showMeetingLocaked = (DranoNex.ITsHomeControlPanelViewModel.ShowMeetingLocakedDelegate)global::System.Delegate.Combine(this.m_showMeetingLocaked, value);
				global::System.GC.KeepAlive(this);
			}
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				this.m_showMeetingLocaked = (DranoNex.ITsHomeControlPanelViewModel.ShowMeetingLocakedDelegate)global::System.Delegate.Remove(this.m_showMeetingLocaked, value);
				global::System.GC.KeepAlive(this);
			}
		}
		private DranoNex.ITsHomeControlPanelViewModel.ShowMeetingLocakedDelegate m_showMeetingLocaked;
		/// <summary>
		/// Reached from the sink's showMeetingLocaked; the event name keeps the sink method's
		/// spelling.
		/// </summary>
		protected virtual void raise_ShowMeetingLocaked()
		{
			DranoNex.ITsHomeControlPanelViewModel.ShowMeetingLocakedDelegate eh = this.m_showMeetingLocaked;
			if (eh != null) eh();
		}	
		public virtual event DranoNex.ITsHomeControlPanelViewModel.ShowCannotJoinMeetingDelegate ShowCannotJoinMeeting
		{
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
				this.m_showCannotJoinMeeting = (DranoNex.ITsHomeControlPanelViewModel.ShowCannotJoinMeetingDelegate)global::System.Delegate.Combine(this.m_showCannotJoinMeeting, value);
				global::System.GC.KeepAlive(this);
			}
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				this.m_showCannotJoinMeeting = (DranoNex.ITsHomeControlPanelViewModel.ShowCannotJoinMeetingDelegate)global::System.Delegate.Remove(this.m_showCannotJoinMeeting, value);
				global::System.GC.KeepAlive(this);
			}
		}
		private DranoNex.ITsHomeControlPanelViewModel.ShowCannotJoinMeetingDelegate m_showCannotJoinMeeting;
		/// <summary>
		/// Reached from the sink's showCannotJoinMeeting.
		/// </summary>
		protected virtual void raise_ShowCannotJoinMeeting()
		{
			DranoNex.ITsHomeControlPanelViewModel.ShowCannotJoinMeetingDelegate eh = this.m_showCannotJoinMeeting;
			if (eh != null) eh();
		}	
		public virtual event DranoNex.ITsHomeControlPanelViewModel.ShowNoInternetDelegate ShowNoInternet
		{
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
				this.m_showNoInternet = (DranoNex.ITsHomeControlPanelViewModel.ShowNoInternetDelegate)global::System.Delegate.Combine(this.m_showNoInternet, value);
				global::System.GC.KeepAlive(this);
			}
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				this.m_showNoInternet = (DranoNex.ITsHomeControlPanelViewModel.ShowNoInternetDelegate)global::System.Delegate.Remove(this.m_showNoInternet, value);
				global::System.GC.KeepAlive(this);
			}
		}
		private DranoNex.ITsHomeControlPanelViewModel.ShowNoInternetDelegate m_showNoInternet;
		/// <summary>
		/// Reached from the sink's showNoInternet.
		/// </summary>
		protected virtual void raise_ShowNoInternet()
		{
			DranoNex.ITsHomeControlPanelViewModel.ShowNoInternetDelegate eh = this.m_showNoInternet;
			if (eh != null) eh();
		}	
		/// <summary>
		/// Carries leavedByTouch exactly as the source passed it to the sink's onLeaveMeeting.
		/// </summary>
		public virtual event DranoNex.ITsHomeControlPanelViewModel.OnLeaveMeetingDelegate OnLeaveMeeting
		{
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
				this.m_onLeaveMeeting = (DranoNex.ITsHomeControlPanelViewModel.OnLeaveMeetingDelegate)global::System.Delegate.Combine(this.m_onLeaveMeeting, value);
				global::System.GC.KeepAlive(this);
			}
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				this.m_onLeaveMeeting = (DranoNex.ITsHomeControlPanelViewModel.OnLeaveMeetingDelegate)global::System.Delegate.Remove(this.m_onLeaveMeeting, value);
				global::System.GC.KeepAlive(this);
			}
		}
		private DranoNex.ITsHomeControlPanelViewModel.OnLeaveMeetingDelegate m_onLeaveMeeting;
		/// <summary>
		/// The U1 attribute describes the Boolean as a one-byte value for interop marshaling. In
		/// managed calls it changes nothing.
		/// </summary>
		protected virtual void raise_OnLeaveMeeting([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)] global::System.Boolean leavedByTouch)
		{
			DranoNex.ITsHomeControlPanelViewModel.OnLeaveMeetingDelegate eh = this.m_onLeaveMeeting;
			if (eh != null) eh(leavedByTouch);
		}	
		/// <summary>
		/// Carries the isShow flag from the sink's onUpdateLocalShareAlertStatus unchanged.
		/// </summary>
		public virtual event DranoNex.ITsHomeControlPanelViewModel.OnUpdateLocalShareAlertStatusDelegate OnUpdateLocalShareAlertStatus
		{
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
				this.m_onUpdateLocalShareAlertStatus = (DranoNex.ITsHomeControlPanelViewModel.OnUpdateLocalShareAlertStatusDelegate)global::System.Delegate.Combine(this.m_onUpdateLocalShareAlertStatus, value);
				global::System.GC.KeepAlive(this);
			}
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				this.m_onUpdateLocalShareAlertStatus = (DranoNex.ITsHomeControlPanelViewModel.OnUpdateLocalShareAlertStatusDelegate)global::System.Delegate.Remove(this.m_onUpdateLocalShareAlertStatus, value);
				global::System.GC.KeepAlive(this);
			}
		}
		private DranoNex.ITsHomeControlPanelViewModel.OnUpdateLocalShareAlertStatusDelegate m_onUpdateLocalShareAlertStatus;
		protected virtual void raise_OnUpdateLocalShareAlertStatus([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)] global::System.Boolean isShow)
		{
			DranoNex.ITsHomeControlPanelViewModel.OnUpdateLocalShareAlertStatusDelegate eh = this.m_onUpdateLocalShareAlertStatus;
			if (eh != null) eh(isShow);
		}	
		/// <summary>
		/// Carries two flags and an EMeetingErrorStatus from the sink's
		/// onShowStartPresentationError. No combination of them is filtered here.
		/// </summary>
		public virtual event DranoNex.ITsHomeControlPanelViewModel.OnShowStartPresentationErrorDelegate OnShowStartPresentationError
		{
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
				this.m_onShowStartPresentationError = (DranoNex.ITsHomeControlPanelViewModel.OnShowStartPresentationErrorDelegate)global::System.Delegate.Combine(this.m_onShowStartPresentationError, value);
				global::System.GC.KeepAlive(this);
			}
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				this.m_onShowStartPresentationError = (DranoNex.ITsHomeControlPanelViewModel.OnShowStartPresentationErrorDelegate)global::System.Delegate.Remove(this.m_onShowStartPresentationError, value);
				global::System.GC.KeepAlive(this);
			}
		}
		private DranoNex.ITsHomeControlPanelViewModel.OnShowStartPresentationErrorDelegate m_onShowStartPresentationError;
		/// <summary>
		/// timeout and isMeetingIdEmpty map to the sink's timeout and isMeetingIdEmpty flags, and meetingErrorStatus maps
		/// to meetingErrorStatus, in that order.
		/// </summary>
		protected virtual void raise_OnShowStartPresentationError([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)] global::System.Boolean timeout, [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)] global::System.Boolean isMeetingIdEmpty, DranoNex.EMeetingErrorStatus meetingErrorStatus)
		{
			DranoNex.ITsHomeControlPanelViewModel.OnShowStartPresentationErrorDelegate eh = this.m_onShowStartPresentationError;
			if (eh != null) eh(timeout, isMeetingIdEmpty, meetingErrorStatus);
		}	
		/// <summary>
		/// Carries the isShow flag from the sink's onUpdateLocalShareButtonStatus unchanged; it is
		/// separate from the alert event above.
		/// </summary>
		public virtual event DranoNex.ITsHomeControlPanelViewModel.OnUpdateLocalShareButtonStatusDelegate OnUpdateLocalShareButtonStatus
		{
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
				this.m_onUpdateLocalShareButtonStatus = (DranoNex.ITsHomeControlPanelViewModel.OnUpdateLocalShareButtonStatusDelegate)global::System.Delegate.Combine(this.m_onUpdateLocalShareButtonStatus, value);
				global::System.GC.KeepAlive(this);
			}
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				this.m_onUpdateLocalShareButtonStatus = (DranoNex.ITsHomeControlPanelViewModel.OnUpdateLocalShareButtonStatusDelegate)global::System.Delegate.Remove(this.m_onUpdateLocalShareButtonStatus, value);
				global::System.GC.KeepAlive(this);
			}
		}
		private DranoNex.ITsHomeControlPanelViewModel.OnUpdateLocalShareButtonStatusDelegate m_onUpdateLocalShareButtonStatus;
		protected virtual void raise_OnUpdateLocalShareButtonStatus([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)] global::System.Boolean isShow)
		{
			DranoNex.ITsHomeControlPanelViewModel.OnUpdateLocalShareButtonStatusDelegate eh = this.m_onUpdateLocalShareButtonStatus;
			if (eh != null) eh(isShow);
		}	
		/// <summary>
		/// m_source is still null here, so SetViewModelSource skips removal and only registers a
		/// new sink. A null source throws NullReferenceException from addSink.
		/// </summary>
		public TsHomeControlPanelViewModel(DranoNex.ITsHomeControlPanelViewModel source)
		{
			SetViewModelSource(source);
		}
		
///<summary>
///Default constructor. This will create a new view model source.
///</summary>
public TsHomeControlPanelViewModel()
{
	// Does the same attach steps as SetViewModelSource but without the removal check, since no
	// earlier sink can exist on a new object.
	DranoNex.ITsHomeControlPanelViewModel source = DranoNex.ITsHomeControlPanelViewModel.createInstance();
	global::System.GC.KeepAlive(this);
	m_source = source;
	TsHomeControlPanelViewModel.TsHomeControlPanelViewModelSink delegateObj = new TsHomeControlPanelViewModelSink(this);
	// m_delegate is stored so that Dispose_ and SetViewModelSource can later remove exactly this
	// sink object from the source.
	m_delegate = delegateObj;	
	m_source.addSink(delegateObj);
	global::System.GC.KeepAlive(this);
}


/// <summary>
/// The sink is removed before clean so that no notification arrives through it while the source is
/// shutting down. Afterward both fields are null. Any forwarded call made after disposal throws
/// NullReferenceException, and a second Dispose does nothing.
/// </summary>
private void Dispose_()
{
	// If SetViewModelSource failed on a null source, m_source is null while m_delegate may still
	// hold a sink; this check returns without touching it.
	if (m_source == null)
	{
		return;
	}
	m_source.removeSink(m_delegate);
	// The sink is not disposed here and still points at this wrapper; only the source's removeSink
	// stops callbacks through it.
	m_delegate = null;
	// If Clean or clean was already called, the source receives clean a second time here.
	m_source.clean();
	m_source = null;
}

		/// <summary>
		///  Maps to init(void).
		/// </summary>
		public virtual void Init()
		{
			// Init and init forward to the same source method and are interchangeable. Nothing
			// here stops init from reaching the source twice.
			m_source.init();
			global::System.GC.KeepAlive(this);
		}

		/// <summary>
		///  Maps to clean(void).
		/// </summary>
		public virtual void Clean()
		{
			// Clean leaves the sink attached, so events can still fire afterward. Dispose later
			// calls clean on the source again.
			m_source.clean();
			global::System.GC.KeepAlive(this);
		}
		
		/// <summary>
        ///  Maps to init(void).
        /// </summary>
        public virtual void init()
        {
            // Same effect as Init; both casings exist on the public surface.
            m_source.init();
            global::System.GC.KeepAlive(this);
        }

        /// <summary>
        ///  Maps to clean(void).
        /// </summary>
        public virtual void clean()
        {
            // Same effect as Clean; the sink stays registered.
            m_source.clean();
            global::System.GC.KeepAlive(this);
        }

        /// <summary>
        ///  Maps to addSink(ITsHomeControlPanelViewModelSink).
        /// </summary>
        /// <param name="sink">The value for the ITsHomeControlPanelViewModelSink callback parameter.</param>
        public virtual void addSink(DranoNex.ITsHomeControlPanelViewModelSink sink)
        {
            // The given sink is registered on the source directly. It receives callbacks from the
            // source itself, not through this wrapper's events. The wrapper's own sink is private,
            // so callers cannot reach it through this method.
            m_source.addSink(sink);
            global::System.GC.KeepAlive(this);
        }

        /// <summary>
        ///  Maps to removeSink(ITsHomeControlPanelViewModelSink).
        /// </summary>
        /// <param name="sink">The value for the ITsHomeControlPanelViewModelSink callback parameter.</param>
        public virtual void removeSink(DranoNex.ITsHomeControlPanelViewModelSink sink)
        {
            // Needs the same object that was passed to addSink; the wrapper's internal sink is
            // unaffected.
            m_source.removeSink(sink);
            global::System.GC.KeepAlive(this);
        }

        /// <summary>
        ///  Maps to getCardViewEventList(void).
        /// </summary>
        /// <returns>Return value from the source getCardViewEventList() method call.</returns>
        public virtual global::System.Collections.Generic.List<DranoNex.IJoinNowEvent> getCardViewEventList()
        {
            // Returns the source's list as it comes back, without a copy, so changes to it are
            // shared with whatever else holds that list.
            global::System.Collections.Generic.List<DranoNex.IJoinNowEvent> result = m_source.getCardViewEventList();
            global::System.GC.KeepAlive(this);
            return result;
        }

        /// <summary>
        ///  Maps to joinScheduleList(IJoinNowEvent).
        /// </summary>
        /// <param name="event">The value for the IJoinNowEvent callback parameter.</param>
        public virtual void joinScheduleList(DranoNex.IJoinNowEvent @event)
        {
            // The event is passed to the source unchanged; no null check is made here.
            m_source.joinScheduleList(@event);
            global::System.GC.KeepAlive(this);
        }

        /// <summary>
        ///  Maps to getJoinActionByEvent(IJoinNowEvent).
        /// </summary>
        /// <param name="event">The value for the IJoinNowEvent callback parameter.</param>
        /// <returns>Return value from the source getJoinActionByEvent() method call.</returns>
        public virtual DranoNex.EJoinAction getJoinActionByEvent(DranoNex.IJoinNowEvent @event)
        {
            // The EJoinAction comes straight from the source for the given event; nothing is
            // computed here.
            DranoNex.EJoinAction result = m_source.getJoinActionByEvent(@event);
            global::System.GC.KeepAlive(this);
            return result;
        }

        /// <summary>
        ///  Maps to joinMeeting(String).
        /// </summary>
        /// <param name="strMeetingID">The value for the String callback parameter.</param>
        public virtual void joinMeeting(string strMeetingID)
        {
            // The string goes to the source unchanged; null or empty values are not checked here.
            // joinMeeting returns nothing, so the wrapper's subscribers hear from the source only
            // through the sink callbacks and the events above.
            m_source.joinMeeting(strMeetingID);
            global::System.GC.KeepAlive(this);
        }

        /// <summary>
        ///  Maps to leaveMeeting(void).
        /// </summary>
        public virtual void leaveMeeting()
        {
            // Any onLeaveMeeting callback the source makes reaches OnLeaveMeeting subscribers
            // through the sink.
            m_source.leaveMeeting();
            global::System.GC.KeepAlive(this);
        }

        /// <summary>
        ///  Maps to createMeeting(void).
        /// </summary>
        public virtual void createMeeting()
        {
            // Forwards with no arguments; the source decides everything.
            m_source.createMeeting();
            global::System.GC.KeepAlive(this);
        }

        /// <summary>
        ///  Maps to makePhoneCall(String).
        /// </summary>
        /// <param name="strPhoneNumber">The value for the String callback parameter.</param>
        public virtual void makePhoneCall(string strPhoneNumber)
        {
            // The number string is passed unchanged, with no format check here.
            m_source.makePhoneCall(strPhoneNumber);
            global::System.GC.KeepAlive(this);
        }

        /// <summary>
        ///  Maps to receivePhoneCall(void).
        /// </summary>
        public virtual void receivePhoneCall()
        {
            // Forwards with no arguments and returns nothing.
            m_source.receivePhoneCall();
            global::System.GC.KeepAlive(this);
        }

        /// <summary>
        ///  Maps to endPhoeCall(void).
        /// </summary>
        public virtual void endPhoeCall()
        {
            // Keeps the source's method name, endPhoeCall, as it stands.
            m_source.endPhoeCall();
            global::System.GC.KeepAlive(this);
        }

        /// <summary>
        ///  Maps to isShowLcoalShareButton(void).
        /// </summary>
        /// <returns>Return value from the source isShowLcoalShareButton() method call.</returns>
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)]
        public virtual global::System.Boolean isShowLcoalShareButton()
        {
            // The return is marked U1 for interop, like the Boolean parameters. The value is
            // whatever the source reports.
            global::System.Boolean result = m_source.isShowLcoalShareButton();
            global::System.GC.KeepAlive(this);
            return result;
        }

        /// <summary>
        ///  Maps to startLocalShare(void).
        /// </summary>
        public virtual void startLocalShare()
        {
            // startLocalShare returns nothing; local share status reaches subscribers through
            // OnUpdateLocalShareAlertStatus and OnUpdateLocalShareButtonStatus when the source
            // calls the sink.
            m_source.startLocalShare();
            global::System.GC.KeepAlive(this);
        }

        /// <summary>
        ///  Maps to cancelLocalShare(void).
        /// </summary>
        public virtual void cancelLocalShare()
        {
            // Forwards with no arguments and returns nothing.
            m_source.cancelLocalShare();
            global::System.GC.KeepAlive(this);
        }

        /// <summary>
        ///  Maps to startWhiteBoard(void).
        /// </summary>
        public virtual void startWhiteBoard()
        {
            // Forwards with no arguments and returns nothing.
            m_source.startWhiteBoard();
            global::System.GC.KeepAlive(this);
        }

		
		/// <summary>
		///  Sets the view model to a new view model source.
		/// </summary>
		/// <param name="source">The new view model source object.</param>
		public virtual void SetViewModelSource(DranoNex.ITsHomeControlPanelViewModel source)
		{
			// The old sink is removed only when both fields are set. The old source is neither
			// cleaned nor disposed here, so its lifetime stays with whoever created it. Passing
			// the current source again removes its sink and registers a fresh one. Passing null
			// leaves m_source null with m_delegate set to a new sink, and addSink throws
			// NullReferenceException.
			if (m_source != null && m_delegate != null)
			{
				m_source.removeSink(m_delegate);
			}
			m_source = source;
			// A new sink is built each time instead of reusing the old one; the old one is not
			// disposed.
			TsHomeControlPanelViewModel.TsHomeControlPanelViewModelSink delegateObj = new TsHomeControlPanelViewModelSink(this);
			m_delegate = delegateObj;	
			m_source.addSink(delegateObj);
			global::System.GC.KeepAlive(this);

		}
        
        /// <summary>
		///  Maps to checkMeetingId(string).
		/// </summary>
		/// <param name="strMeetingID">The value for the string callback parameter.</param>
		public virtual void checkMeetingId(string strMeetingID)
		{
			// checkMeetingId returns nothing; any verdict from the source can reach subscribers
			// only through sink callbacks and the events above.
			m_source.checkMeetingId(strMeetingID);
			global::System.GC.KeepAlive(this);
        }



		/// <summary>
		/// Every forwarding method dereferences this field, so it must be non-null between attach
		/// and Dispose.
		/// </summary>
		private DranoNex.ITsHomeControlPanelViewModel m_source;
		/// <summary>
		/// The sink currently registered with m_source, kept so exactly that object can be removed.
		/// </summary>
		private TsHomeControlPanelViewModelSink m_delegate;
		/// <summary>
		/// Obtains a source from createInstance without storing it or attaching a sink. Its events
		/// reach this wrapper only after it is passed to SetViewModelSource.
		/// </summary>
		private DranoNex.ITsHomeControlPanelViewModel CreateTargetInstance()
		{
			DranoNex.ITsHomeControlPanelViewModel result = DranoNex.ITsHomeControlPanelViewModel.createInstance();
			global::System.GC.KeepAlive(this);
			return result;
		}

		/// <summary>
		/// Only the disposing path releases anything. A subclass override must call the base with
		/// true for Dispose_ to run.
		/// </summary>
		protected virtual void Dispose([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)] global::System.Boolean disposing)
		{
			if (disposing)
			{
				Dispose_();
			}
		}

		public void Dispose()
		{
			Dispose(true);
			// This class declares no finalizer, so SuppressFinalize matters only for a subclass
			// that adds one.
			global::System.GC.SuppressFinalize(this);
			global::System.GC.KeepAlive(this);
		}
		
						

		/// <summary>
		/// Adapts source callbacks to the wrapper's events. It holds a back-reference to the
		/// wrapper, and each callback calls the matching protected raise_ method, which a nested
		/// class may reach. Handlers therefore run synchronously on whatever thread the source uses
		/// to call the sink.
		/// </summary>
		private class TsHomeControlPanelViewModelSink : DranoNex.ITsHomeControlPanelViewModelSink, global::System.IDisposable
		{
			public TsHomeControlPanelViewModelSink(TsHomeControlPanelViewModel viewModel)
			{
				m_viewModel = viewModel;
			}

			

			/// <summary>
			/// Has the same effect as Dispose(true): it drops the back-reference.
			/// </summary>
			private void Dispose_()
			{
				m_viewModel = null;
			}

			/// <summary>
			///  Maps to onCardViewEventUpdated(List`1).
			/// </summary>
			/// <param name="event">The value for the List`1 callback parameter.</param>
			public virtual void onCardViewEventUpdated(global::System.Collections.Generic.List<DranoNex.IJoinNowEvent> @event)
			{
				// Once the back-reference is null after Dispose, this call throws
				// NullReferenceException, as do the other callbacks.
				m_viewModel.raise_OnCardViewEventUpdated(@event);
				global::System.GC.KeepAlive(this);
			}

			/// <summary>
			///  Maps to showInvalidMeetingId(void).
			/// </summary>
			public virtual void showInvalidMeetingId()
			{
				// Forwards with no data; the wrapper decides whether any handler runs.
				m_viewModel.raise_ShowInvalidMeetingId();
				global::System.GC.KeepAlive(this);
			}

			/// <summary>
			///  Maps to showValidMeetingId(void).
			/// </summary>
			public virtual void showValidMeetingId()
			{
				m_viewModel.raise_ShowValidMeetingId();
				global::System.GC.KeepAlive(this);
			}

			/// <summary>
			///  Maps to showMeetingLocaked(void).
			/// </summary>
			public virtual void showMeetingLocaked()
			{
				m_viewModel.raise_ShowMeetingLocaked();
				global::System.GC.KeepAlive(this);
			}

			/// <summary>
			///  Maps to showCannotJoinMeeting(void).
			/// </summary>
			public virtual void showCannotJoinMeeting()
			{
				m_viewModel.raise_ShowCannotJoinMeeting();
				global::System.GC.KeepAlive(this);
			}

			/// <summary>
			///  Maps to showNoInternet(void).
			/// </summary>
			public virtual void showNoInternet()
			{
				m_viewModel.raise_ShowNoInternet();
				global::System.GC.KeepAlive(this);
			}

			/// <summary>
			///  Maps to onLeaveMeeting(bool).
			/// </summary>
			/// <param name="leavedByTouch">The value for the bool callback parameter.</param>
			public virtual void onLeaveMeeting([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)] global::System.Boolean leavedByTouch)
			{
				// leavedByTouch is forwarded as received.
				m_viewModel.raise_OnLeaveMeeting(leavedByTouch);
				global::System.GC.KeepAlive(this);
			}

			/// <summary>
			///  Maps to onUpdateLocalShareAlertStatus(bool).
			/// </summary>
			/// <param name="isShow">The value for the bool callback parameter.</param>
			public virtual void onUpdateLocalShareAlertStatus([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)] global::System.Boolean isShow)
			{
				m_viewModel.raise_OnUpdateLocalShareAlertStatus(isShow);
				global::System.GC.KeepAlive(this);
			}

			/// <summary>
			///  Maps to onShowStartPresentationError(bool, bool, EMeetingErrorStatus).
			/// </summary>
			/// <param name="timeout">The value for the bool callback parameter.</param>
			/// <param name="isMeetingIdEmpty">The value for the bool callback parameter.</param>
			/// <param name="meetingErrorStatus">The value for the EMeetingErrorStatus callback parameter.</param>
			public virtual void onShowStartPresentationError([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)] global::System.Boolean timeout, [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)] global::System.Boolean isMeetingIdEmpty, DranoNex.EMeetingErrorStatus meetingErrorStatus)
			{
				// The three arguments keep their order from the source through to the event
				// handlers.
				m_viewModel.raise_OnShowStartPresentationError(timeout, isMeetingIdEmpty, meetingErrorStatus);
				global::System.GC.KeepAlive(this);
			}

			/// <summary>
			///  Maps to onUpdateLocalShareButtonStatus(bool).
			/// </summary>
			/// <param name="isShow">The value for the bool callback parameter.</param>
			public virtual void onUpdateLocalShareButtonStatus([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)] global::System.Boolean isShow)
			{
				// isShow is forwarded as received.
				m_viewModel.raise_OnUpdateLocalShareButtonStatus(isShow);
				global::System.GC.KeepAlive(this);
			}

			protected virtual void Dispose([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)] global::System.Boolean disposing)
			{
				if (disposing)
				{
					// Clearing the reference stops the sink from keeping the wrapper reachable.
					// The wrapper's own Dispose_ never calls this.
					m_viewModel = null;
				}
			}

			public void Dispose()
			{
				Dispose(true);
				global::System.GC.SuppressFinalize(this);
				global::System.GC.KeepAlive(this);
			}

			/// <summary>
			/// Set once in the constructor; becomes null only through the sink's Dispose or
			/// Dispose_.
			/// </summary>
			private TsHomeControlPanelViewModel m_viewModel;
		}
	}
}
