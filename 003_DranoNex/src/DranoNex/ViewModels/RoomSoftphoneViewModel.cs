/*
 * Wraps a DranoNex.IRoomSoftphoneViewModel source and exposes its call state to UI code. A private
 * nested sink is registered with the source, and each of its nine callbacks hands its argument to
 * a typed event on the owning instance without storing it. Current values are read on demand
 * through getters that query the source on every call. A non-null source must be set by a
 * constructor or by SetViewModelSource before other members are used. Dispose unregisters the
 * sink, cleans the source and drops it.
 */
using System;

using System.Collections.Generic;


using System.Runtime.CompilerServices;

using System.ComponentModel;

using System.Runtime.InteropServices;



namespace DranoNex.ViewModels

{
	public class RoomSoftphoneViewModel 

		: INotifyPropertyChanged

		,IRoomSoftphoneViewModel

		,IDisposable

	{
        

		/// <summary>
		/// Callback object registered with the source. It sets no property on the owner; each
		/// notification goes straight to the matching raise_ method.
		/// </summary>
		private class RoomSoftphoneViewModelSink

			: IRoomSoftphoneViewModelSink

			,IDisposable

		{

			/// <summary>
			/// Set by the constructor and cleared by Dispose; a callback arriving after that throws
			/// NullReferenceException.
			/// </summary>
			private RoomSoftphoneViewModel m_viewModel;

			public RoomSoftphoneViewModelSink(RoomSoftphoneViewModel viewModel)

			{

				m_viewModel = viewModel;

			}



			

			/// <summary>
			/// Handlers run synchronously inside the source's callback. With no subscribers the
			/// value is dropped, since nothing caches it.
			/// </summary>
			public virtual void onIncomingCallUpdate([MarshalAs(UnmanagedType.U1)] bool isIncomingCalling)

			{

				m_viewModel.raise_OnIncomingCallUpdate(isIncomingCalling);

				GC.KeepAlive(this);

			}



			

			/// <summary>
			/// The managed-call flag is delivered independently of the incoming-call flag, so a
			/// subscriber that needs both must listen to both events or read both getters.
			/// </summary>
			public virtual void onManagedCallUpdate([MarshalAs(UnmanagedType.U1)] bool isManagedCalling)

			{

				m_viewModel.raise_OnManagedCallUpdate(isManagedCalling);

				GC.KeepAlive(this);

			}



			

			/// <summary>
			/// The mute flag passes through unchanged; its current value can also be read through
			/// getIsMute.
			/// </summary>
			public virtual void onMuteUpdate([MarshalAs(UnmanagedType.U1)] bool isMute)

			{

				m_viewModel.raise_OnMuteUpdate(isMute);

				GC.KeepAlive(this);

			}



			

			/// <summary>
			/// The name is passed on exactly as received, so subscribers must handle null or empty
			/// values themselves.
			/// </summary>
			public virtual void onCalleeNameUpdate(string name)

			{

				m_viewModel.raise_OnCalleeNameUpdate(name);

				GC.KeepAlive(this);

			}



			

			public virtual void onPhoneNumberUpdate(string phoneNumber)

			{

				m_viewModel.raise_OnPhoneNumberUpdate(phoneNumber);

				GC.KeepAlive(this);

			}



			

			/// <summary>
			/// The avatar URL is forwarded as a plain string, with no parsing or validation here.
			/// </summary>
			public virtual void onAvatarUrlUpdate(string avatarUrl)

			{

				m_viewModel.raise_OnAvatarUrlUpdate(avatarUrl);

				GC.KeepAlive(this);

			}



			

			/// <summary>
			/// Room-extension state follows the same pass-through path; getIsRoomExtension returns
			/// the source's current value.
			/// </summary>
			public virtual void onRoomExtensionUpdate([MarshalAs(UnmanagedType.U1)] bool isRoomExtension)

			{

				m_viewModel.raise_OnRoomExtensionUpdate(isRoomExtension);

				GC.KeepAlive(this);

			}



			

			/// <summary>
			/// Connection-state changes arrive separately from the incoming and managed call flags,
			/// so subscribers that combine them see each change as its own event.
			/// </summary>
			public virtual void onCallConnectStateUpdate([MarshalAs(UnmanagedType.U1)] bool isCallConnected)

			{

				m_viewModel.raise_OnCallConnectStateUpdate(isCallConnected);

				GC.KeepAlive(this);

			}



			

			/// <summary>
			/// Debug text takes the same path as the other string updates, but this class has no
			/// getter for it.
			/// </summary>
			public virtual void onDebugTextUpdate(string info)

			{

				m_viewModel.raise_OnDebugTextUpdate(info);

				GC.KeepAlive(this);

			}



			/// <summary>
			/// Only clears the back-reference; the owner's cleanup_ unregisters the sink from the
			/// source.
			/// </summary>
			protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)

			{

				if (disposing)

				{

					m_viewModel = null;

				}

			}



			public void Dispose()

			{

				Dispose(true);

				GC.SuppressFinalize(this);

				GC.KeepAlive(this);

			}





			

        }



		/// <summary>
		/// The sink registered by this instance, held so removeSink can receive the same object;
		/// null after cleanup_.
		/// </summary>
		private RoomSoftphoneViewModelSink m_delegate;

		/// <summary>
		/// Target of every forwarding call. After Dispose it is null, so forwarding members throw
		/// NullReferenceException and cleanup_ returns early.
		/// </summary>
		private DranoNex.IRoomSoftphoneViewModel m_source;

		

		/// <summary>
		/// Both fields are still null, so SetViewModelSource only creates and registers a sink;
		/// passing null throws NullReferenceException at addSink.
		/// </summary>
		public RoomSoftphoneViewModel(DranoNex.IRoomSoftphoneViewModel source)

		{

			SetViewModelSource(source);

		}



		/// <summary>
		/// Builds its own source with the static factory and registers a sink inline, matching
		/// SetViewModelSource without the removal step.
		/// </summary>
		public RoomSoftphoneViewModel()

		{

			DranoNex.IRoomSoftphoneViewModel source = DranoNex.IRoomSoftphoneViewModel.createInstance();



			GC.KeepAlive(this);



			m_source = source;



			RoomSoftphoneViewModelSink sink = new RoomSoftphoneViewModelSink(this);

			m_delegate = sink;

			m_source.addSink(sink);

			GC.KeepAlive(this);

		}



		/// <summary>
		/// Invoked by Dispose(true). removeSink must run before m_delegate is cleared, or it would
		/// be given null rather than the registered sink. The source is then cleaned and released.
		/// </summary>
		void cleanup_()

		{

			if (m_source == null)

			{

				return;

			}

			m_source.removeSink(m_delegate);

			m_delegate = null;

			m_source.clean();

			m_source = null;

		}



		/// <summary>
		/// Init and init are two spellings of the same forwarding, as are Clean and clean. Clean
		/// leaves the source and sink in place, whereas Dispose also unregisters and releases them.
		/// </summary>
		public virtual void Init()

		{

			m_source.init();

			GC.KeepAlive(this);

		}



		public virtual void Clean()

		{

			m_source.clean();

			GC.KeepAlive(this);

		}



		/// <summary>
		/// Swaps the backing source. The old sink is unregistered only when both an old source and
		/// a sink exist; then a new sink is created and added to the new source. The old source is
		/// not cleaned. For example, a view model first built on source A and then given B keeps
		/// delivering events, now from B alone.
		/// </summary>
		public virtual void SetViewModelSource(DranoNex.IRoomSoftphoneViewModel source)

		{

			if (m_source != null && m_delegate != null)

			{

				m_source.removeSink(m_delegate);

			}

			m_source = source;

			RoomSoftphoneViewModelSink sink = new RoomSoftphoneViewModelSink(this);

			m_delegate = sink;

			m_source.addSink(sink);

			GC.KeepAlive(this);

		}



		/// <summary>
		/// Nothing in this class raises PropertyChanged; sink updates reach subscribers only
		/// through the typed events below.
		/// </summary>
		public virtual event PropertyChangedEventHandler PropertyChanged 

		{

			// Synchronized takes a lock on this instance, so two threads adding handlers at once
			// cannot overwrite each other's combined delegate.
			[MethodImpl(MethodImplOptions.Synchronized)]

			add 

			{

				m_propertyChanged = (PropertyChangedEventHandler) System.Delegate.Combine(m_propertyChanged, value);

				GC.KeepAlive(this);

			}



			[MethodImpl(MethodImplOptions.Synchronized)]

			remove 

			{

				m_propertyChanged = (PropertyChangedEventHandler) System.Delegate.Remove(m_propertyChanged, value);

				GC.KeepAlive(this);

			}



		}



		[System.Runtime.CompilerServices.SpecialName]

		protected virtual void raise_PropertyChanged(object sender, PropertyChangedEventArgs e)

		{

			// Reading the field into a local once keeps the null check and the invocation on the
			// same delegate, even if a handler is removed concurrently.
			PropertyChangedEventHandler eventHandler = m_propertyChanged;



			if (eventHandler != null)

			{

				eventHandler(sender, e);

			}

		}



		private PropertyChangedEventHandler m_propertyChanged;

		/// <summary>

		/// Triggers when call state is updated

		/// </summary>

		public virtual event IRoomSoftphoneViewModel.OnIncomingCallUpdateDelegate OnIncomingCallUpdate

		{

			[MethodImpl(MethodImplOptions.Synchronized)]

			add 

			{

				m_onIncomingCallUpdate = (IRoomSoftphoneViewModel.OnIncomingCallUpdateDelegate) System.Delegate.Combine(m_onIncomingCallUpdate, value);

				GC.KeepAlive(this);

			}



			[MethodImpl(MethodImplOptions.Synchronized)]

			remove 

			{

				m_onIncomingCallUpdate = (IRoomSoftphoneViewModel.OnIncomingCallUpdateDelegate) System.Delegate.Remove(m_onIncomingCallUpdate, value);

				GC.KeepAlive(this);

			}



		}



		[System.Runtime.CompilerServices.SpecialName]

		protected virtual void raise_OnIncomingCallUpdate([MarshalAs(UnmanagedType.U1)] bool isIncomingCalling)

		{

			// Same local-copy pattern; with no subscribers the notification is dropped.
			IRoomSoftphoneViewModel.OnIncomingCallUpdateDelegate eventHandler = m_onIncomingCallUpdate;



			if (eventHandler != null)

			{

				eventHandler(isIncomingCalling);

			}

		}



		private IRoomSoftphoneViewModel.OnIncomingCallUpdateDelegate m_onIncomingCallUpdate;

		/// <summary>

		/// Triggers when call state is updated

		/// </summary>

		public virtual event IRoomSoftphoneViewModel.OnManagedCallUpdateDelegate OnManagedCallUpdate

		{

			[MethodImpl(MethodImplOptions.Synchronized)]

			add 

			{

				m_onManagedCallUpdate = (IRoomSoftphoneViewModel.OnManagedCallUpdateDelegate) System.Delegate.Combine(m_onManagedCallUpdate, value);

				GC.KeepAlive(this);

			}



			[MethodImpl(MethodImplOptions.Synchronized)]

			remove 

			{

				m_onManagedCallUpdate = (IRoomSoftphoneViewModel.OnManagedCallUpdateDelegate) System.Delegate.Remove(m_onManagedCallUpdate, value);

				GC.KeepAlive(this);

			}



		}



		[System.Runtime.CompilerServices.SpecialName]

		protected virtual void raise_OnManagedCallUpdate([MarshalAs(UnmanagedType.U1)] bool isManagedCalling)

		{

			IRoomSoftphoneViewModel.OnManagedCallUpdateDelegate eventHandler = m_onManagedCallUpdate;



			if (eventHandler != null)

			{

				eventHandler(isManagedCalling);

			}

		}



		private IRoomSoftphoneViewModel.OnManagedCallUpdateDelegate m_onManagedCallUpdate;

		/// <summary>

		/// Triggered when mute is updated

		/// </summary>

		public virtual event IRoomSoftphoneViewModel.OnMuteUpdateDelegate OnMuteUpdate

		{

			[MethodImpl(MethodImplOptions.Synchronized)]

			add 

			{

				m_onMuteUpdate = (IRoomSoftphoneViewModel.OnMuteUpdateDelegate) System.Delegate.Combine(m_onMuteUpdate, value);

				GC.KeepAlive(this);

			}



			[MethodImpl(MethodImplOptions.Synchronized)]

			remove 

			{

				m_onMuteUpdate = (IRoomSoftphoneViewModel.OnMuteUpdateDelegate) System.Delegate.Remove(m_onMuteUpdate, value);

				GC.KeepAlive(this);

			}



		}



		/// <summary>
		/// The raise_ methods are protected virtual, so a subclass can intercept an update before
		/// subscribers see it.
		/// </summary>
		[System.Runtime.CompilerServices.SpecialName]

		protected virtual void raise_OnMuteUpdate([MarshalAs(UnmanagedType.U1)] bool isMute)

		{

			IRoomSoftphoneViewModel.OnMuteUpdateDelegate eventHandler = m_onMuteUpdate;



			if (eventHandler != null)

			{

				eventHandler(isMute);

			}

		}



		private IRoomSoftphoneViewModel.OnMuteUpdateDelegate m_onMuteUpdate;

		/// <summary>

		/// Triggers when call state is updated

		/// </summary>

		public virtual event IRoomSoftphoneViewModel.OnCalleeNameUpdateDelegate OnCalleeNameUpdate

		{

			[MethodImpl(MethodImplOptions.Synchronized)]

			add 

			{

				m_onCalleeNameUpdate = (IRoomSoftphoneViewModel.OnCalleeNameUpdateDelegate) System.Delegate.Combine(m_onCalleeNameUpdate, value);

				GC.KeepAlive(this);

			}



			[MethodImpl(MethodImplOptions.Synchronized)]

			remove 

			{

				m_onCalleeNameUpdate = (IRoomSoftphoneViewModel.OnCalleeNameUpdateDelegate) System.Delegate.Remove(m_onCalleeNameUpdate, value);

				GC.KeepAlive(this);

			}



		}



		[System.Runtime.CompilerServices.SpecialName]

		protected virtual void raise_OnCalleeNameUpdate(string name)

		{

			IRoomSoftphoneViewModel.OnCalleeNameUpdateDelegate eventHandler = m_onCalleeNameUpdate;



			if (eventHandler != null)

			{

				eventHandler(name);

			}

		}



		private IRoomSoftphoneViewModel.OnCalleeNameUpdateDelegate m_onCalleeNameUpdate;

		/// <summary>

		/// Triggers when call state is updated

		/// </summary>

		public virtual event IRoomSoftphoneViewModel.OnPhoneNumberUpdateDelegate OnPhoneNumberUpdate

		{

			[MethodImpl(MethodImplOptions.Synchronized)]

			add 

			{

				m_onPhoneNumberUpdate = (IRoomSoftphoneViewModel.OnPhoneNumberUpdateDelegate) System.Delegate.Combine(m_onPhoneNumberUpdate, value);

				GC.KeepAlive(this);

			}



			[MethodImpl(MethodImplOptions.Synchronized)]

			remove 

			{

				m_onPhoneNumberUpdate = (IRoomSoftphoneViewModel.OnPhoneNumberUpdateDelegate) System.Delegate.Remove(m_onPhoneNumberUpdate, value);

				GC.KeepAlive(this);

			}



		}



		[System.Runtime.CompilerServices.SpecialName]

		protected virtual void raise_OnPhoneNumberUpdate(string phoneNumber)

		{

			IRoomSoftphoneViewModel.OnPhoneNumberUpdateDelegate eventHandler = m_onPhoneNumberUpdate;



			if (eventHandler != null)

			{

				eventHandler(phoneNumber);

			}

		}



		private IRoomSoftphoneViewModel.OnPhoneNumberUpdateDelegate m_onPhoneNumberUpdate;

		/// <summary>

		/// Triggers when call state is updated

		/// </summary>

		public virtual event IRoomSoftphoneViewModel.OnAvatarUrlUpdateDelegate OnAvatarUrlUpdate

		{

			[MethodImpl(MethodImplOptions.Synchronized)]

			add 

			{

				m_onAvatarUrlUpdate = (IRoomSoftphoneViewModel.OnAvatarUrlUpdateDelegate) System.Delegate.Combine(m_onAvatarUrlUpdate, value);

				GC.KeepAlive(this);

			}



			[MethodImpl(MethodImplOptions.Synchronized)]

			remove 

			{

				m_onAvatarUrlUpdate = (IRoomSoftphoneViewModel.OnAvatarUrlUpdateDelegate) System.Delegate.Remove(m_onAvatarUrlUpdate, value);

				GC.KeepAlive(this);

			}



		}



		[System.Runtime.CompilerServices.SpecialName]

		protected virtual void raise_OnAvatarUrlUpdate(string avatarUrl)

		{

			IRoomSoftphoneViewModel.OnAvatarUrlUpdateDelegate eventHandler = m_onAvatarUrlUpdate;



			if (eventHandler != null)

			{

				eventHandler(avatarUrl);

			}

		}



		private IRoomSoftphoneViewModel.OnAvatarUrlUpdateDelegate m_onAvatarUrlUpdate;

		/// <summary>

		/// Triggers when call state is updated

		/// </summary>

		public virtual event IRoomSoftphoneViewModel.OnRoomExtensionUpdateDelegate OnRoomExtensionUpdate

		{

			[MethodImpl(MethodImplOptions.Synchronized)]

			add 

			{

				m_onRoomExtensionUpdate = (IRoomSoftphoneViewModel.OnRoomExtensionUpdateDelegate) System.Delegate.Combine(m_onRoomExtensionUpdate, value);

				GC.KeepAlive(this);

			}



			[MethodImpl(MethodImplOptions.Synchronized)]

			remove 

			{

				m_onRoomExtensionUpdate = (IRoomSoftphoneViewModel.OnRoomExtensionUpdateDelegate) System.Delegate.Remove(m_onRoomExtensionUpdate, value);

				GC.KeepAlive(this);

			}



		}



		[System.Runtime.CompilerServices.SpecialName]

		protected virtual void raise_OnRoomExtensionUpdate([MarshalAs(UnmanagedType.U1)] bool isRoomExtension)

		{

			IRoomSoftphoneViewModel.OnRoomExtensionUpdateDelegate eventHandler = m_onRoomExtensionUpdate;



			if (eventHandler != null)

			{

				eventHandler(isRoomExtension);

			}

		}



		private IRoomSoftphoneViewModel.OnRoomExtensionUpdateDelegate m_onRoomExtensionUpdate;

		/// <summary>

		/// Triggers when call state is updated

		/// </summary>

		public virtual event IRoomSoftphoneViewModel.OnCallConnectStateUpdateDelegate OnCallConnectStateUpdate

		{

			[MethodImpl(MethodImplOptions.Synchronized)]

			add 

			{

				m_onCallConnectStateUpdate = (IRoomSoftphoneViewModel.OnCallConnectStateUpdateDelegate) System.Delegate.Combine(m_onCallConnectStateUpdate, value);

				GC.KeepAlive(this);

			}



			[MethodImpl(MethodImplOptions.Synchronized)]

			remove 

			{

				m_onCallConnectStateUpdate = (IRoomSoftphoneViewModel.OnCallConnectStateUpdateDelegate) System.Delegate.Remove(m_onCallConnectStateUpdate, value);

				GC.KeepAlive(this);

			}



		}



		[System.Runtime.CompilerServices.SpecialName]

		protected virtual void raise_OnCallConnectStateUpdate([MarshalAs(UnmanagedType.U1)] bool isCallConnected)

		{

			IRoomSoftphoneViewModel.OnCallConnectStateUpdateDelegate eventHandler = m_onCallConnectStateUpdate;



			if (eventHandler != null)

			{

				eventHandler(isCallConnected);

			}

		}



		private IRoomSoftphoneViewModel.OnCallConnectStateUpdateDelegate m_onCallConnectStateUpdate;

		/// <summary>

		/// Triggered when DebugInfo is updated

		/// </summary>

		public virtual event IRoomSoftphoneViewModel.OnDebugTextUpdateDelegate OnDebugTextUpdate

		{

			[MethodImpl(MethodImplOptions.Synchronized)]

			add 

			{

				m_onDebugTextUpdate = (IRoomSoftphoneViewModel.OnDebugTextUpdateDelegate) System.Delegate.Combine(m_onDebugTextUpdate, value);

				GC.KeepAlive(this);

			}



			[MethodImpl(MethodImplOptions.Synchronized)]

			remove 

			{

				m_onDebugTextUpdate = (IRoomSoftphoneViewModel.OnDebugTextUpdateDelegate) System.Delegate.Remove(m_onDebugTextUpdate, value);

				GC.KeepAlive(this);

			}



		}



		[System.Runtime.CompilerServices.SpecialName]

		protected virtual void raise_OnDebugTextUpdate(string info)

		{

			IRoomSoftphoneViewModel.OnDebugTextUpdateDelegate eventHandler = m_onDebugTextUpdate;



			if (eventHandler != null)

			{

				eventHandler(info);

			}

		}



		private IRoomSoftphoneViewModel.OnDebugTextUpdateDelegate m_onDebugTextUpdate;

		

		/// <summary>

		/// Add view model's data sink

		/// </summary>

		public virtual void addSink(IRoomSoftphoneViewModelSink sink)

		{

			



// External sinks go straight to the source and are not tracked in m_delegate, so cleanup_ does not
// remove them; callers must call removeSink themselves.
m_source.addSink(sink);

			GC.KeepAlive(this);

		}



		

		/// <summary>

		/// Remove view model's data sink

		/// </summary>

		public virtual void removeSink(IRoomSoftphoneViewModelSink sink)

		{

			



// The sink is handed to the source unchanged, because this class keeps no list of external sinks
// of its own.
m_source.removeSink(sink);

			GC.KeepAlive(this);

		}



		

		/// <summary>

		/// Initialize user interface framework, this function should be called after viewModel is constructed

		/// </summary>

		public virtual void init()

		{

			



m_source.init();

			GC.KeepAlive(this);

		}



		

		/// <summary>

		/// Clean user interface framework, this function should be called before viewModel is destructed

		/// </summary>

		public virtual void clean()

		{

			



m_source.clean();

			GC.KeepAlive(this);

		}



		

		[return: MarshalAs(UnmanagedType.U1)]

		public virtual bool getIsIncomingCalling()

		{

			// Each getter asks the source on every call and stores nothing, so repeated reads can
			// differ as the source changes state.
			bool result = 



m_source.getIsIncomingCalling()

			;

			GC.KeepAlive(this);

			return result;

		}



		

		[return: MarshalAs(UnmanagedType.U1)]

		public virtual bool getIsManagedCalling()

		{

			bool result = 



m_source.getIsManagedCalling()

			;

			GC.KeepAlive(this);

			return result;

		}



		

		[return: MarshalAs(UnmanagedType.U1)]

		public virtual bool getIsMute()

		{

			bool result = 



m_source.getIsMute()

			;

			GC.KeepAlive(this);

			return result;

		}



		

		/// <summary>
		/// The returned string comes straight from the source, null included.
		/// </summary>
		public virtual string getCalleeName()

		{

			string result = 



m_source.getCalleeName()

			;

			GC.KeepAlive(this);

			return result;

		}



		

		public virtual string getPhoneNumber()

		{

			string result = 



m_source.getPhoneNumber()

			;

			GC.KeepAlive(this);

			return result;

		}



		

		public virtual string getAvatarUrl()

		{

			string result = 



m_source.getAvatarUrl()

			;

			GC.KeepAlive(this);

			return result;

		}



		

		[return: MarshalAs(UnmanagedType.U1)]

		public virtual bool getIsRoomExtension()

		{

			bool result = 



m_source.getIsRoomExtension()

			;

			GC.KeepAlive(this);

			return result;

		}



		

		/// <summary>
		/// Pairs with OnCallConnectStateUpdate: the event signals changes, and this getter reads
		/// the present state from the source.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]

		public virtual bool getIsCallConnected()

		{

			bool result = 



m_source.getIsCallConnected()

			;

			GC.KeepAlive(this);

			return result;

		}



		

		/// <summary>
		/// The tone path is passed to the source unchecked; this class does nothing else with it.
		/// </summary>
		public virtual void setPlayToneAudio(string tonePath)

		{

			



m_source.setPlayToneAudio(tonePath);

			GC.KeepAlive(this);

		}



		DranoNex.IRoomSoftphoneViewModel CreateTargetInstance()

		{

			DranoNex.IRoomSoftphoneViewModel instance = DranoNex.IRoomSoftphoneViewModel.createInstance();

			GC.KeepAlive(this);

			return instance;

		}



		/// <summary>
		/// With disposing false the method does nothing; this class declares no finalizer.
		/// </summary>
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)

		{

			if (disposing)

			{

				cleanup_();

			}

		}



		/// <summary>
		/// A second Dispose reaches cleanup_ with m_source already null, and cleanup_ then does
		/// nothing.
		/// </summary>
		public void Dispose()

		{

			Dispose(true);

			GC.SuppressFinalize(this);

			// GC.KeepAlive keeps this instance reachable until Dispose has finished its work.
			GC.KeepAlive(this);

		}



    }

}
