/*
 * Wraps a DranoNex.IRoomHostPairingCodeViewModel source so UI code can bind to its PAC and Airplay
 * pairing codes. A private nested sink is registered with the source. When the source reports a
 * new code, the sink stores it through the private property setter, which raises PropertyChanged,
 * and then fires the matching typed event. Reads of the code properties and the other getters go
 * straight to the source on every call. A non-null source must be set by a constructor before
 * other members are used. Dispose unregisters the sink, cleans the source and drops it, after
 * which forwarding members find m_source null.
 */
using System;

using System.Collections.Generic;


using System.Runtime.CompilerServices;

using System.ComponentModel;

using System.Runtime.InteropServices;



namespace DranoNex.ViewModels

{
    /// <summary>

    /// Room host's pairing code managing class<br />

    /// Mobile app or Web App connects to Room host through PAC (Pairing Access Code)

    /// </summary>

	public class RoomHostPairingCodeViewModel 

		: INotifyPropertyChanged

		,IRoomHostPairingCodeViewModel

		,IDisposable

	{
        

		/// <summary>
		/// Callback object handed to the source. It keeps a back-reference to the owning view model
		/// and turns each notification into a property update plus an event on that owner.
		/// </summary>
		private class RoomHostPairingCodeViewModelSink

			: IRoomHostPairingCodeViewModelSink

			,IDisposable

		{

			/// <summary>
			/// Set once by the constructor and cleared by Dispose; a callback arriving after that
			/// dereferences null and throws NullReferenceException.
			/// </summary>
			private RoomHostPairingCodeViewModel m_viewModel;

			public RoomHostPairingCodeViewModelSink(RoomHostPairingCodeViewModel viewModel)

			{

				m_viewModel = viewModel;

			}



			

			/// <summary>
			/// Order matters for subscribers: the private setter raises PropertyChanged for
			/// PACPairingCode first, then OnPACPairingCode fires with the same string. Both run
			/// synchronously inside this callback, so a slow handler delays the return to the
			/// source.
			/// </summary>
			public virtual void onPACPairingCodeUpdated(string pACPairingCode)

			{

				m_viewModel.PACPairingCode = (pACPairingCode);

				m_viewModel.raise_OnPACPairingCode(pACPairingCode);

				// GC.KeepAlive keeps this sink counted as reachable until the callback body has
				// finished.
				GC.KeepAlive(this);

			}



			

			/// <summary>
			/// Same two-step update as the PAC callback: AirplayPairingCode's setter raises
			/// PropertyChanged, then OnAirplayPairingCode fires.
			/// </summary>
			public virtual void onAirplayPairingCodeUpdated(string airplayPairingCode)

			{

				m_viewModel.AirplayPairingCode = (airplayPairingCode);

				m_viewModel.raise_OnAirplayPairingCode(airplayPairingCode);

				GC.KeepAlive(this);

			}



			/// <summary>
			/// Only drops the back-reference; the sink stays registered with the source until the
			/// owner's cleanup_ removes it.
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
		/// The sink this instance registered with m_source, kept so the same object can be passed
		/// to removeSink later; null after cleanup_.
		/// </summary>
		private RoomHostPairingCodeViewModelSink m_delegate;

		/// <summary>
		/// Target of every forwarding call. After Dispose it is null, which makes cleanup_ return
		/// early and makes other forwarding members throw NullReferenceException.
		/// </summary>
		private DranoNex.IRoomHostPairingCodeViewModel m_source;

		

		/// <summary>

		/// Room host's pairing code managing class<br />

		/// Mobile app or Web App connects to Room host through PAC (Pairing Access Code)

		/// </summary>

		public RoomHostPairingCodeViewModel(DranoNex.IRoomHostPairingCodeViewModel source)

		{

			// m_source and m_delegate are still null here, so SetViewModelSource skips removal and
			// only registers a new sink; a null source throws NullReferenceException at addSink.
			SetViewModelSource(source);

		}



		/// <summary>

		/// Room host's pairing code managing class<br />

		/// Mobile app or Web App connects to Room host through PAC (Pairing Access Code)

		/// </summary>

		public RoomHostPairingCodeViewModel()

		{

			// Builds its own source with the static factory and registers a sink inline, doing the
			// same steps as SetViewModelSource without the removal check.
			DranoNex.IRoomHostPairingCodeViewModel source = DranoNex.IRoomHostPairingCodeViewModel.createInstance();



			GC.KeepAlive(this);



			m_source = source;



			RoomHostPairingCodeViewModelSink sink = new RoomHostPairingCodeViewModelSink(this);

			m_delegate = sink;

			m_source.addSink(sink);

			GC.KeepAlive(this);

		}



		/// <summary>
		/// Runs from Dispose(true). removeSink must come before m_delegate is cleared, or it would
		/// receive null instead of the registered sink. The source is then cleaned and released.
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
		/// Init and init both forward to m_source.init(), and Clean and clean both forward to
		/// clean. Clean leaves the source and sink registered, unlike Dispose.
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
		/// Moves the registration to a new source. The old sink is removed from the old source only
		/// when both exist; a fresh sink is then created and added to the new one. The old source
		/// is not cleaned. For example, switching from source A to B leaves A without this sink and
		/// B with a new sink that points back to this instance.
		/// </summary>
		public virtual void SetViewModelSource(DranoNex.IRoomHostPairingCodeViewModel source)

		{

			if (m_source != null && m_delegate != null)

			{

				m_source.removeSink(m_delegate);

			}

			m_source = source;

			RoomHostPairingCodeViewModelSink sink = new RoomHostPairingCodeViewModelSink(this);

			m_delegate = sink;

			m_source.addSink(sink);

			GC.KeepAlive(this);

		}



		public virtual event PropertyChangedEventHandler PropertyChanged 

		{

			// Synchronized locks on this instance, so concurrent add and remove calls cannot lose
			// a handler while combining delegates.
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

			// Copying the field to a local first means that a handler removed on another thread
			// between the null check and the call cannot turn the call into a null dereference.
			PropertyChangedEventHandler eventHandler = m_propertyChanged;



			if (eventHandler != null)

			{

				eventHandler(sender, e);

			}

		}



		private PropertyChangedEventHandler m_propertyChanged;

		/// <summary>
		/// Every read asks the source and overwrites the cached field but raises no
		/// PropertyChanged; only the sink-driven setter notifies.
		/// </summary>
		public virtual string PACPairingCode

		{

			get {

				string value = getPACPairingCode();

				m_pACPairingCode = value;

				return value;

			}



			private set {

				m_pACPairingCode = value;

				raise_PropertyChanged(this, new PropertyChangedEventArgs("PACPairingCode"));

			}

		}



		private string m_pACPairingCode;

		/// <summary>

		/// On Pairing Access Code is updated event.

		/// </summary>

		public virtual event IRoomHostPairingCodeViewModel.OnPACPairingCodeDelegate OnPACPairingCode

		{

			[MethodImpl(MethodImplOptions.Synchronized)]

			add 

			{

				m_onPACPairingCode = (IRoomHostPairingCodeViewModel.OnPACPairingCodeDelegate) System.Delegate.Combine(m_onPACPairingCode, value);

				GC.KeepAlive(this);

			}



			[MethodImpl(MethodImplOptions.Synchronized)]

			remove 

			{

				m_onPACPairingCode = (IRoomHostPairingCodeViewModel.OnPACPairingCodeDelegate) System.Delegate.Remove(m_onPACPairingCode, value);

				GC.KeepAlive(this);

			}



		}



		[System.Runtime.CompilerServices.SpecialName]

		protected virtual void raise_OnPACPairingCode(string pACPairingCode)

		{

			IRoomHostPairingCodeViewModel.OnPACPairingCodeDelegate eventHandler = m_onPACPairingCode;



			if (eventHandler != null)

			{

				eventHandler(pACPairingCode);

			}

		}



		private IRoomHostPairingCodeViewModel.OnPACPairingCodeDelegate m_onPACPairingCode;

		public virtual string AirplayPairingCode

		{

			get {

				string value = getAirplayPairingCode();

				m_airplayPairingCode = value;

				return value;

			}



			private set {

				m_airplayPairingCode = value;

				raise_PropertyChanged(this, new PropertyChangedEventArgs("AirplayPairingCode"));

			}

		}



		private string m_airplayPairingCode;

		/// <summary>

		/// On Airplay Pairing Code is updated event.

		/// </summary>

		public virtual event IRoomHostPairingCodeViewModel.OnAirplayPairingCodeDelegate OnAirplayPairingCode

		{

			[MethodImpl(MethodImplOptions.Synchronized)]

			add 

			{

				m_onAirplayPairingCode = (IRoomHostPairingCodeViewModel.OnAirplayPairingCodeDelegate) System.Delegate.Combine(m_onAirplayPairingCode, value);

				GC.KeepAlive(this);

			}



			[MethodImpl(MethodImplOptions.Synchronized)]

			remove 

			{

				m_onAirplayPairingCode = (IRoomHostPairingCodeViewModel.OnAirplayPairingCodeDelegate) System.Delegate.Remove(m_onAirplayPairingCode, value);

				GC.KeepAlive(this);

			}



		}



		[System.Runtime.CompilerServices.SpecialName]

		protected virtual void raise_OnAirplayPairingCode(string airplayPairingCode)

		{

			IRoomHostPairingCodeViewModel.OnAirplayPairingCodeDelegate eventHandler = m_onAirplayPairingCode;



			if (eventHandler != null)

			{

				eventHandler(airplayPairingCode);

			}

		}



		private IRoomHostPairingCodeViewModel.OnAirplayPairingCodeDelegate m_onAirplayPairingCode;

		

		/// <summary>

		/// Add view model's data sink

		/// </summary>

		public virtual void addSink(IRoomHostPairingCodeViewModelSink sink)

		{

			



m_source.addSink(sink);

			GC.KeepAlive(this);

		}



		

		/// <summary>

		/// Remove view model's data sink

		/// </summary>

		public virtual void removeSink(IRoomHostPairingCodeViewModelSink sink)

		{

			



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



		

		/// <summary>
		/// Queries the source directly without touching m_pACPairingCode.
		/// </summary>
		public virtual string getPACPairingCode()

		{

			string result = 



m_source.getPACPairingCode()

			;

			GC.KeepAlive(this);

			return result;

		}



		

		public virtual string getAirplayPairingCode()

		{

			string result = 



m_source.getAirplayPairingCode()

			;

			GC.KeepAlive(this);

			return result;

		}



		

		/// <summary>
		/// If this method is called across interop, the bool is marshaled as a single byte.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]

		public virtual bool enableOutOfMeetingAirplayFC()

		{

			bool result = 



m_source.enableOutOfMeetingAirplayFC()

			;

			GC.KeepAlive(this);

			return result;

		}



		

		[return: MarshalAs(UnmanagedType.U1)]

		public virtual bool enableAirplayBetaLabelFC()

		{

			bool result = 



m_source.enableAirplayBetaLabelFC()

			;

			GC.KeepAlive(this);

			return result;

		}



		DranoNex.IRoomHostPairingCodeViewModel CreateTargetInstance()

		{

			DranoNex.IRoomHostPairingCodeViewModel instance = DranoNex.IRoomHostPairingCodeViewModel.createInstance();

			GC.KeepAlive(this);

			return instance;

		}



		/// <summary>
		/// With disposing false nothing happens; this class declares no finalizer.
		/// </summary>
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)

		{

			if (disposing)

			{

				cleanup_();

			}

		}



		/// <summary>
		/// SuppressFinalize runs after cleanup. Calling Dispose a second time reaches cleanup_ with
		/// m_source already null, and cleanup_ then does nothing.
		/// </summary>
		public void Dispose()

		{

			Dispose(true);

			GC.SuppressFinalize(this);

			GC.KeepAlive(this);

		}



    }

}
