/*
 * Exposes an IBreakoutRoomViewModelController to .NET bindings. Queries such as enableBRAutoClose,
 * enableBRCountDown and getBRAutoCloseData are forwarded to the wrapped controller. Its update
 * callback arrives through a private delegate object, which stores the value through the
 * BRAutoCloseData property, raising PropertyChanged, and then passes it on through the
 * OnBRAutoCloseData event. The wrapped controller is supplied by the caller or created by
 * IViewModelControllerFactory. Dispose drops the delegate, calls clean on the wrapped controller
 * and releases it, after which the methods do nothing and return false or default values.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Ixvalin;

namespace Ixvalin.ViewModels {

public class BreakoutRoomViewModel : INotifyPropertyChanged, IBreakoutRoomViewModel, IDisposable {

	/// <summary>
	/// Callback target registered with the wrapped controller; it writes incoming data into the
	/// owning view model, and after Dispose clears its back reference, updates are ignored.
	/// </summary>
	private class BreakoutRoomViewModelDelegate : IBreakoutRoomViewModelControllerDelegate, IDisposable {

		private BreakoutRoomViewModel m_viewModel;

		public BreakoutRoomViewModelDelegate(BreakoutRoomViewModel viewModel) {
			m_viewModel = viewModel;
		}

		public virtual void onBRAutoCloseDataUpdated(AutoCloseDataOfBR BRAutoCloseData) {
			BreakoutRoomViewModel eventOwner = m_viewModel;
			if (eventOwner != null) {
				// Assigning through the private setter raises PropertyChanged for
				// "BRAutoCloseData" before the dedicated event fires, so binding listeners see the
				// update first.
				eventOwner.BRAutoCloseData = BRAutoCloseData;
				m_viewModel.raise_OnBRAutoCloseData(BRAutoCloseData);
			}
			GC.KeepAlive(this);
		}

		protected virtual void Dispose(bool disposing) {
			if (disposing) {
				m_viewModel = null;
			}
		}

		public void Dispose() {
			Dispose(true);
			GC.SuppressFinalize(this);
			GC.KeepAlive(this);
		}

	}

	/// <summary>
	/// Handler list for PropertyChanged, changed only inside the synchronized accessors.
	/// </summary>
	private PropertyChangedEventHandler m_propertyChanged;
	private AutoCloseDataOfBR m_BRAutoCloseData;
	/// <summary>
	/// Handler list for OnBRAutoCloseData; null means no subscribers.
	/// </summary>
	private IBreakoutRoomViewModel.OnBRAutoCloseDataDelegate m_onBRAutoCloseData;
	private BreakoutRoomViewModelDelegate m_delegate;
	private IBreakoutRoomViewModelController m_source;

	/// <summary>
	/// A null source is accepted: no delegate is registered and no updates will arrive.
	/// </summary>
	public BreakoutRoomViewModel(IBreakoutRoomViewModelController source) {
		m_source = source;
		BreakoutRoomViewModelDelegate @delegate = new BreakoutRoomViewModelDelegate(this);
		m_delegate = @delegate;
		IBreakoutRoomViewModelController breakoutRoomViewModelController = m_source;
		if (breakoutRoomViewModelController != null) {
			breakoutRoomViewModelController.setDelegate(@delegate);
		}
		GC.KeepAlive(this);
	}

	public BreakoutRoomViewModel() {
		m_source = CreateTargetInstance();
		BreakoutRoomViewModelDelegate @delegate = new BreakoutRoomViewModelDelegate(this);
		m_delegate = @delegate;
		IBreakoutRoomViewModelController breakoutRoomViewModelController = m_source;
		if (breakoutRoomViewModelController != null) {
			breakoutRoomViewModelController.setDelegate(@delegate);
		}
		GC.KeepAlive(this);
	}

	private void ReleaseSource() {
		m_delegate = null;
		IBreakoutRoomViewModelController source = m_source;
		if (source != null) {
			source.clean();
			m_source = null;
		}
	}

	public virtual event PropertyChangedEventHandler PropertyChanged {
		// Synchronized locks on this instance, so concurrent subscriptions cannot drop each
		// other's handler.
		[MethodImpl(MethodImplOptions.Synchronized)]
		add {
			m_propertyChanged =  (PropertyChangedEventHandler)Delegate.Combine(m_propertyChanged, value);
			GC.KeepAlive(this);
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		remove {
			m_propertyChanged =  (PropertyChangedEventHandler)Delegate.Remove(m_propertyChanged, value);
			GC.KeepAlive(this);
		}
	}

	[SpecialName]
	protected virtual void raise_PropertyChanged(Object sender, PropertyChangedEventArgs e) {
		// Copies the list before the null check, so a concurrent unsubscribe cannot leave a null
		// to invoke.
		PropertyChangedEventHandler handler = m_propertyChanged;
		if (handler != null) {
			handler.Invoke(sender, e);
		}
	}

	/// <summary>
	/// The getter asks the wrapped controller again on every read instead of returning the stored
	/// field, so it reports what getBRAutoCloseData returns at that moment, and the default value
	/// once the source is gone.
	/// </summary>
	public virtual AutoCloseDataOfBR BRAutoCloseData {
		get {
			AutoCloseDataOfBR result = getBRAutoCloseData();
			m_BRAutoCloseData = result;
			return result;
		}
		// Only the callback path sets this, and each set notifies listeners even when the value is
		// unchanged.
		private set {
			m_BRAutoCloseData = value;
			raise_PropertyChanged(this, new PropertyChangedEventArgs("BRAutoCloseData"));
		}
	}

	public virtual event IBreakoutRoomViewModel.OnBRAutoCloseDataDelegate OnBRAutoCloseData {
		[MethodImpl(MethodImplOptions.Synchronized)]
		add {
			m_onBRAutoCloseData =  (IBreakoutRoomViewModel.OnBRAutoCloseDataDelegate)Delegate.Combine(m_onBRAutoCloseData, value);
			GC.KeepAlive(this);
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		remove {
			m_onBRAutoCloseData =  (IBreakoutRoomViewModel.OnBRAutoCloseDataDelegate)Delegate.Remove(m_onBRAutoCloseData, value);
			GC.KeepAlive(this);
		}
	}

	[SpecialName]
	protected virtual void raise_OnBRAutoCloseData(AutoCloseDataOfBR BRAutoCloseData) {
		IBreakoutRoomViewModel.OnBRAutoCloseDataDelegate handler = m_onBRAutoCloseData;
		if (handler != null) {
			handler.Invoke(BRAutoCloseData);
		}
	}

	public virtual void initialize() {
		IBreakoutRoomViewModelController source = m_source;
		if (source != null) {
			source.initialize();
		}
		GC.KeepAlive(this);
	}

	public virtual void clean() {
		IBreakoutRoomViewModelController source = m_source;
		if (source != null) {
			source.clean();
		}
		GC.KeepAlive(this);
	}

	public virtual void setDelegate(IBreakoutRoomViewModelControllerDelegate @delegate) {
		IBreakoutRoomViewModelController source = m_source;
		if (source != null) {
			source.setDelegate(@delegate);
		}
		GC.KeepAlive(this);
	}

	/// <summary>
	/// The result crosses the interop boundary as one byte; without a source this returns false.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	public virtual bool enableBRAutoClose() {
		IBreakoutRoomViewModelController source = m_source;
		if (source != null) {
			bool result = source.enableBRAutoClose();
			GC.KeepAlive(this);
			return result;
		}
		GC.KeepAlive(this);
		return default(bool);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	public virtual bool enableBRCountDown() {
		IBreakoutRoomViewModelController source = m_source;
		if (source != null) {
			bool result = source.enableBRCountDown();
			GC.KeepAlive(this);
			return result;
		}
		GC.KeepAlive(this);
		return default(bool);
	}

	/// <summary>
	/// Returns default(AutoCloseDataOfBR) when no source is held, which the property getter above
	/// then passes on.
	/// </summary>
	public virtual AutoCloseDataOfBR getBRAutoCloseData() {
		IBreakoutRoomViewModelController source = m_source;
		if (source != null) {
			AutoCloseDataOfBR result = source.getBRAutoCloseData();
			GC.KeepAlive(this);
			return result;
		}
		GC.KeepAlive(this);
		return default(AutoCloseDataOfBR);
	}

	private IBreakoutRoomViewModelController CreateTargetInstance() {
		// Creates the wrapped controller through the IViewModelControllerFactory singleton; the
		// default constructor registers the delegate with it immediately afterwards.
		IBreakoutRoomViewModelController result = IViewModelControllerFactory.getInstance().createBreakoutRoomViewModelController();
		GC.KeepAlive(this);
		return result;
	}

	/// <summary>
	/// Only the disposing path releases the source; the bool crosses the interop boundary as a
	/// single byte.
	/// </summary>
	protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing) {
		if (disposing) {
			ReleaseSource();
		}
	}

	public void Dispose() {
		Dispose(true);
		GC.SuppressFinalize(this);
		GC.KeepAlive(this);
	}

}

}
