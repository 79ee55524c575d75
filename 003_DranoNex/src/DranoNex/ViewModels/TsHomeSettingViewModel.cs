/*
 * Wraps a view-model source object so its commands can be called through an ordinary .NET object,
 * and its callbacks become .NET events. A source comes either from the caller or from the static
 * createInstance factory. Calls flow outward: each public method forwards to m_source and then
 * calls GC.KeepAlive. Callbacks flow inward: the source calls the nested sink, the sink calls a
 * protected raise_ method on its owning wrapper, and that method invokes the handlers stored in a
 * private delegate field. Every event's add and remove accessors are synchronized on the instance,
 * while the raise_ methods take no lock and read a snapshot of the field.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace DranoNex.ViewModels
{ 
  /// <summary>
  /// Wraps a DranoNex.ITsHomeSettingViewModel source and forwards every call to it. Callbacks from
  /// the source reach this object through a private sink and are raised again as .NET events. Each
  /// wrapper registers one sink of its own, and Dispose is what removes it.
  /// </summary>
  public class TsHomeSettingViewModel : INotifyPropertyChanged, ITsHomeSettingViewModel, IDisposable
  {
    /// <summary>
    /// The sink instance registered with m_source; it is kept so the very same object can later be
    /// passed to removeSink.
    /// </summary>
    private TsHomeSettingViewModelSink m_delegate;
    /// <summary>
    /// Target of every forwarded call; set by either constructor or SetViewModelSource, and null
    /// after Dispose.
    /// </summary>
    private global::DranoNex.ITsHomeSettingViewModel m_source;

    public TsHomeSettingViewModel(global::DranoNex.ITsHomeSettingViewModel source)
    {
      // Both fields are still null here, so SetViewModelSource skips its removal step and only
      // creates and registers a new sink.
      SetViewModelSource(source);
    }

    public TsHomeSettingViewModel()
    {
      // Creates its own source through the static factory and then repeats the registration that
      // SetViewModelSource performs, without the removal step, since nothing has been registered
      // yet.
      var source = global::DranoNex.ITsHomeSettingViewModel.createInstance();
      // GC.KeepAlive(this) keeps the wrapper reachable at least until this point, so it cannot be
      // collected while a call into the source is still running; the same call follows every
      // forwarded method below.
      System.GC.KeepAlive(this);
      m_source = source;
      // The sink holds a reference back to this wrapper; its callbacks reach the protected raise_
      // methods through it.
      var sink = new TsHomeSettingViewModelSink(this);
      m_delegate = sink;
      m_source.addSink(sink);
      System.GC.KeepAlive(this);
    }

    /// <summary>
    /// The order matters: the sink is removed first so that callbacks fired during clean do not
    /// reach this object. The field is nulled last, and any call made after Dispose throws
    /// NullReferenceException. A second Dispose does nothing, because m_source is already null.
    /// </summary>
    private void DisposeTsHomeSettingViewModel()
    {
      if (m_source == null)
        return;
      // Uses the stored m_delegate, so exactly the sink that was added is the one removed.
      m_source.removeSink(m_delegate);
      m_delegate = null;
      m_source.clean();
      m_source = null;
    }

    #region Interface
    public virtual void Init()
    {
      // Init and init, and likewise Clean and clean, forward to the same source method; either
      // spelling has the same effect.
      m_source.init();
      System.GC.KeepAlive(this);
    }

    public virtual void Clean()
    {
      m_source.clean();
      System.GC.KeepAlive(this);
    }

    /// <summary>
    /// The earlier sink is unregistered from the earlier source here, so calling this twice leaves
    /// the old source without a sink that raises this object's events.
    /// </summary>
    public virtual void SetViewModelSource(global::DranoNex.ITsHomeSettingViewModel source)
    {
      // Both checks are needed: on the first call from the constructor neither field is set yet.
      if (m_source != null && m_delegate != null)
        m_source.removeSink(m_delegate);
      m_source = source;
      // A new sink is created on every call, so m_delegate always names the sink registered with
      // the current m_source.
      var sink = new TsHomeSettingViewModelSink(this);
      m_delegate = sink;
      m_source.addSink(sink);
      System.GC.KeepAlive(this);
    }

    #endregion /*Interface*/
    #region Behavior
    /// <summary>
    /// Backing delegate for PropertyChanged; it is null while no handler is subscribed.
    /// </summary>
    private PropertyChangedEventHandler PropertyChangedEvent;

    /// <summary>Property changed event handler.</summary>
    public virtual event PropertyChangedEventHandler PropertyChanged
    {
      // Synchronized takes a lock on this instance, so two threads adding or removing at once
      // cannot lose one of the read-combine-write updates.
      [MethodImpl(MethodImplOptions.Synchronized)]
      add
      {
        // Delegate.Combine with a null field returns value itself, so the first subscriber becomes
        // the whole list; a second subscriber yields a two-entry invocation list.
        PropertyChangedEvent = (global::System.ComponentModel.PropertyChangedEventHandler)System.Delegate.Combine(PropertyChangedEvent, value);
        System.GC.KeepAlive(this);
      }
      [MethodImpl(MethodImplOptions.Synchronized)]
      remove
      {
        // Delegate.Remove drops the last matching occurrence; removing a handler that was never
        // added leaves the field unchanged, and removing the only one sets it back to null.
        PropertyChangedEvent = (global::System.ComponentModel.PropertyChangedEventHandler)System.Delegate.Remove(PropertyChangedEvent, value);
        System.GC.KeepAlive(this);
      }
    }

    /// <summary>Raise method for property changed event.</summary>
    protected virtual void raise_PropertyChanged(object sender, global::System.ComponentModel.PropertyChangedEventArgs e)
    {
      // The field is copied to a local because raising takes no lock; a remove on another thread
      // between the null check and the call cannot turn the local into null.
      PropertyChangedEventHandler handler = PropertyChangedEvent;
      if (handler != null)
        handler(sender, e);
    }

    /// <summary>
    /// Each callback event below follows the same pattern as PropertyChanged: a private backing
    /// field, synchronized add and remove, and an unsynchronized protected raise_ method that the
    /// sink calls.
    /// </summary>
    private ITsHomeSettingViewModel.OnVerifyPasscodeResultDelegate OnVerifyPasscodeResultEvent;

    /// <summary>Verify passcode result listener</summary>
    public virtual event ITsHomeSettingViewModel.OnVerifyPasscodeResultDelegate OnVerifyPasscodeResult
    {
      [MethodImpl(MethodImplOptions.Synchronized)]
      add
      {
        OnVerifyPasscodeResultEvent = (global::DranoNex.ITsHomeSettingViewModel.OnVerifyPasscodeResultDelegate)System.Delegate.Combine(OnVerifyPasscodeResultEvent, value);
        System.GC.KeepAlive(this);
      }
      [MethodImpl(MethodImplOptions.Synchronized)]
      remove
      {
        OnVerifyPasscodeResultEvent = (global::DranoNex.ITsHomeSettingViewModel.OnVerifyPasscodeResultDelegate)System.Delegate.Remove(OnVerifyPasscodeResultEvent, value);
        System.GC.KeepAlive(this);
      }
    }

    /// <summary>Raise method for event OnVerifyPasscodeResult.</summary>
    protected virtual void raise_OnVerifyPasscodeResult([MarshalAs(UnmanagedType.U1)] bool isSuccess, string token)
    {
      // Handlers run synchronously, in subscription order, on whatever thread the source used to
      // call the sink; an exception from one handler stops the rest.
      ITsHomeSettingViewModel.OnVerifyPasscodeResultDelegate handler = OnVerifyPasscodeResultEvent;
      if (handler != null)
        handler(isSuccess, token);
    }

    private ITsHomeSettingViewModel.OnShowLockAlertDelegate OnShowLockAlertEvent;

    /// <summary>Lock alert notification listener</summary>
    public virtual event ITsHomeSettingViewModel.OnShowLockAlertDelegate OnShowLockAlert
    {
      [MethodImpl(MethodImplOptions.Synchronized)]
      add
      {
        OnShowLockAlertEvent = (global::DranoNex.ITsHomeSettingViewModel.OnShowLockAlertDelegate)System.Delegate.Combine(OnShowLockAlertEvent, value);
        System.GC.KeepAlive(this);
      }
      [MethodImpl(MethodImplOptions.Synchronized)]
      remove
      {
        OnShowLockAlertEvent = (global::DranoNex.ITsHomeSettingViewModel.OnShowLockAlertDelegate)System.Delegate.Remove(OnShowLockAlertEvent, value);
        System.GC.KeepAlive(this);
      }
    }

    /// <summary>Raise method for event OnShowLockAlert.</summary>
    protected virtual void raise_OnShowLockAlert()
    {
      // Takes no arguments, so handlers only learn that the alert should be shown.
      ITsHomeSettingViewModel.OnShowLockAlertDelegate handler = OnShowLockAlertEvent;
      if (handler != null)
        handler();
    }

    private ITsHomeSettingViewModel.OnShowLockToastDelegate OnShowLockToastEvent;

    /// <summary>Show lock message listener</summary>
    public virtual event ITsHomeSettingViewModel.OnShowLockToastDelegate OnShowLockToast
    {
      [MethodImpl(MethodImplOptions.Synchronized)]
      add
      {
        OnShowLockToastEvent = (global::DranoNex.ITsHomeSettingViewModel.OnShowLockToastDelegate)System.Delegate.Combine(OnShowLockToastEvent, value);
        System.GC.KeepAlive(this);
      }
      [MethodImpl(MethodImplOptions.Synchronized)]
      remove
      {
        OnShowLockToastEvent = (global::DranoNex.ITsHomeSettingViewModel.OnShowLockToastDelegate)System.Delegate.Remove(OnShowLockToastEvent, value);
        System.GC.KeepAlive(this);
      }
    }

    /// <summary>Raise method for event OnShowLockToast.</summary>
    protected virtual void raise_OnShowLockToast()
    {
      // Same snapshot-then-invoke step as the other raise methods, with no arguments passed.
      ITsHomeSettingViewModel.OnShowLockToastDelegate handler = OnShowLockToastEvent;
      if (handler != null)
        handler();
    }

    private ITsHomeSettingViewModel.OnUpdateWelcomePromptDelegate OnUpdateWelcomePromptEvent;

    /// <summary>Update welcome prompt status</summary>
    public virtual event ITsHomeSettingViewModel.OnUpdateWelcomePromptDelegate OnUpdateWelcomePrompt
    {
      [MethodImpl(MethodImplOptions.Synchronized)]
      add
      {
        OnUpdateWelcomePromptEvent = (global::DranoNex.ITsHomeSettingViewModel.OnUpdateWelcomePromptDelegate)System.Delegate.Combine(OnUpdateWelcomePromptEvent, value);
        System.GC.KeepAlive(this);
      }
      [MethodImpl(MethodImplOptions.Synchronized)]
      remove
      {
        OnUpdateWelcomePromptEvent = (global::DranoNex.ITsHomeSettingViewModel.OnUpdateWelcomePromptDelegate)System.Delegate.Remove(OnUpdateWelcomePromptEvent, value);
        System.GC.KeepAlive(this);
      }
    }

    /// <summary>Raise method for event OnUpdateWelcomePrompt.</summary>
    protected virtual void raise_OnUpdateWelcomePrompt([MarshalAs(UnmanagedType.U1)] bool isOn)
    {
      // isOn is passed to handlers exactly as the sink received it from the source.
      ITsHomeSettingViewModel.OnUpdateWelcomePromptDelegate handler = OnUpdateWelcomePromptEvent;
      if (handler != null)
        handler(isOn);
    }

    private ITsHomeSettingViewModel.OnUpdateSmartQrJoinDelegate OnUpdateSmartQrJoinEvent;

    /// <summary>Update smart qr join status</summary>
    public virtual event ITsHomeSettingViewModel.OnUpdateSmartQrJoinDelegate OnUpdateSmartQrJoin
    {
      [MethodImpl(MethodImplOptions.Synchronized)]
      add
      {
        OnUpdateSmartQrJoinEvent = (global::DranoNex.ITsHomeSettingViewModel.OnUpdateSmartQrJoinDelegate)System.Delegate.Combine(OnUpdateSmartQrJoinEvent, value);
        System.GC.KeepAlive(this);
      }
      [MethodImpl(MethodImplOptions.Synchronized)]
      remove
      {
        OnUpdateSmartQrJoinEvent = (global::DranoNex.ITsHomeSettingViewModel.OnUpdateSmartQrJoinDelegate)System.Delegate.Remove(OnUpdateSmartQrJoinEvent, value);
        System.GC.KeepAlive(this);
      }
    }

    /// <summary>Raise method for event OnUpdateSmartQrJoin.</summary>
    protected virtual void raise_OnUpdateSmartQrJoin([MarshalAs(UnmanagedType.U1)] bool isOn)
    {
      // Handlers receive the smart QR join state that the source reported, unchanged.
      ITsHomeSettingViewModel.OnUpdateSmartQrJoinDelegate handler = OnUpdateSmartQrJoinEvent;
      if (handler != null)
        handler(isOn);
    }

    private ITsHomeSettingViewModel.OnNetworkUpdateDelegate OnNetworkUpdateEvent;

    /// <summary>Update network status change</summary>
    public virtual event ITsHomeSettingViewModel.OnNetworkUpdateDelegate OnNetworkUpdate
    {
      [MethodImpl(MethodImplOptions.Synchronized)]
      add
      {
        OnNetworkUpdateEvent = (global::DranoNex.ITsHomeSettingViewModel.OnNetworkUpdateDelegate)System.Delegate.Combine(OnNetworkUpdateEvent, value);
        System.GC.KeepAlive(this);
      }
      [MethodImpl(MethodImplOptions.Synchronized)]
      remove
      {
        OnNetworkUpdateEvent = (global::DranoNex.ITsHomeSettingViewModel.OnNetworkUpdateDelegate)System.Delegate.Remove(OnNetworkUpdateEvent, value);
        System.GC.KeepAlive(this);
      }
    }

    /// <summary>Raise method for event OnNetworkUpdate.</summary>
    protected virtual void raise_OnNetworkUpdate([MarshalAs(UnmanagedType.U1)] bool isAvaiable)
    {
      // The parameter name isAvaiable is kept as in the sink callback and passed through
      // unchanged.
      ITsHomeSettingViewModel.OnNetworkUpdateDelegate handler = OnNetworkUpdateEvent;
      if (handler != null)
        handler(isAvaiable);
    }

    /// <summary>Initializes this instance.</summary>
    public virtual void init()
    {
      // Same effect as Init; both spellings exist on this class and forward to one source method.
      m_source.init();
      System.GC.KeepAlive(this);
    }

    /// <summary>Clean internal states</summary>
    public virtual void clean()
    {
      m_source.clean();
      System.GC.KeepAlive(this);
    }

    /// <summary>Add sink</summary>
    public virtual void addSink(global::DranoNex.ITsHomeSettingViewModelSink sink)
    {
      // A sink added this way sits on the same source beside this wrapper's own sink; Dispose
      // removes only m_delegate, so it stays registered until the caller removes it.
      m_source.addSink(sink);
      System.GC.KeepAlive(this);
    }

    /// <summary>remove sink</summary>
    public virtual void removeSink(global::DranoNex.ITsHomeSettingViewModelSink sink)
    {
      m_source.removeSink(sink);
      System.GC.KeepAlive(this);
    }

    /// <summary>Log out</summary>
    public virtual void logOut()
    {
      m_source.logOut();
      System.GC.KeepAlive(this);
    }

    /// <summary>Set welcome prompt status: On/Off</summary>
    public virtual void setWelcomePrompt([MarshalAs(UnmanagedType.U1)] bool ison)
    {
      // The value is handed to the source as is; any resulting change notification comes back
      // through the sink as OnUpdateWelcomePrompt.
      m_source.setWelcomePrompt(ison);
      System.GC.KeepAlive(this);
    }

    /// <summary>Get current welcome prompt status</summary>
    [return: MarshalAs(UnmanagedType.U1)]
    public virtual bool getWelcomePrompt()
    {
      // The result is stored before KeepAlive so the wrapper stays reachable for the whole source
      // call, then returned unchanged.
      var result = m_source.getWelcomePrompt();
      System.GC.KeepAlive(this);
      return result;
    }

    /// <summary>Set smart QR join feature on/off</summary>
    public virtual void setSmartQrJoinEnabled([MarshalAs(UnmanagedType.U1)] bool ison)
    {
      m_source.setSmartQrJoinEnabled(ison);
      System.GC.KeepAlive(this);
    }

    /// <summary>Check if smart QR join is enabled</summary>
    [return: MarshalAs(UnmanagedType.U1)]
    public virtual bool isSmartQrJoinEnabled()
    {
      var result = m_source.isSmartQrJoinEnabled();
      System.GC.KeepAlive(this);
      return result;
    }

    /// <summary>Check if it is required to verify passcode</summary>
    [return: MarshalAs(UnmanagedType.U1)]
    public virtual bool isShouldPassCode()
    {
      var result = m_source.isShouldPassCode();
      System.GC.KeepAlive(this);
      return result;
    }

    /// <summary>Verify passcode</summary>
    public virtual void verifyPassCode(string code, string token)
    {
      // Nothing is returned here; handlers learn the outcome only when the source calls the sink's
      // onVerifyPasscodeResult, which raises OnVerifyPasscodeResult with isSuccess and a token.
      m_source.verifyPassCode(code, token);
      System.GC.KeepAlive(this);
    }

    /// <summary>Reset passcode lock timer</summary>
    public virtual void resetPassCodeLockTimer()
    {
      m_source.resetPassCodeLockTimer();
      System.GC.KeepAlive(this);
    }

    /// <summary>release lock timer</summary>
    public virtual void disposeLockTimer()
    {
      m_source.disposeLockTimer();
      System.GC.KeepAlive(this);
    }

    /// <summary>Get current network status</summary>
    [return: MarshalAs(UnmanagedType.U1)]
    public virtual bool getNetworkStatus()
    {
      var result = m_source.getNetworkStatus();
      System.GC.KeepAlive(this);
      return result;
    }
    #endregion Behavior
    #region Dispose
    /// <summary>
    /// With disposing false nothing is released. There is no finalizer, so cleanup happens only through
    /// Dispose().
    /// </summary>
    protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
      // A subclass that overrides this to release its own state should call the base method, or
      // the sink is never removed from the source.
      if (disposing) DisposeTsHomeSettingViewModel();
    }

    public void Dispose()
    {
      this.Dispose(true);
      // These calls come after Dispose(true), so the wrapper stays reachable until the source's
      // removeSink and clean have returned.
      System.GC.SuppressFinalize(this);
      System.GC.KeepAlive(this);
    }
    #endregion Dispose
    #region Private
    private global::DranoNex.ITsHomeSettingViewModel CreateTargetInstance()
    {
      // Builds a source through the same static factory the parameterless constructor uses,
      // without registering a sink on it.
      var result = global::DranoNex.ITsHomeSettingViewModel.createInstance();
      System.GC.KeepAlive(this);
      return result;
    }

    /// <summary>
    /// The callback receiver registered with the source; being nested, it can reach the owner's
    /// protected raise_ methods, and each callback simply forwards its arguments to one of them.
    /// </summary>
    private class TsHomeSettingViewModelSink : ITsHomeSettingViewModelSink, IDisposable
    {
      /// <summary>
      /// A strong reference to the owning wrapper, set once in the constructor and cleared only by
      /// Dispose.
      /// </summary>
      private TsHomeSettingViewModel m_viewModel;

      public TsHomeSettingViewModelSink(TsHomeSettingViewModel viewModel)
      {
        m_viewModel = viewModel;
      }

      private void DisposeTsHomeSettingViewModelSink()
      {
        // After this runs, any callback that still reaches the sink throws NullReferenceException,
        // because m_viewModel is null.
        m_viewModel = null;
      }

      #region Interface
      #region Behavior
      /// <summary>Verify passcode result delegate method</summary>
      public virtual void onVerifyPasscodeResult([MarshalAs(UnmanagedType.U1)] bool isSuccess, string token)
      {
        // Both values pass through unchanged, so the token handlers see is the one the source
        // supplied.
        m_viewModel.raise_OnVerifyPasscodeResult(isSuccess, token);
        System.GC.KeepAlive(this);
      }

      /// <summary>Show lock alert delegate method</summary>
      public virtual void onShowLockAlert()
      {
        m_viewModel.raise_OnShowLockAlert();
        System.GC.KeepAlive(this);
      }

      /// <summary>Show lock toast message delegate method</summary>
      public virtual void onShowLockToast()
      {
        m_viewModel.raise_OnShowLockToast();
        System.GC.KeepAlive(this);
      }

      /// <summary>update welcome prompt delegate method</summary>
      public virtual void onUpdateWelcomePrompt([MarshalAs(UnmanagedType.U1)] bool isOn)
      {
        // Forwards the new welcome prompt state to the owner's matching raise method.
        m_viewModel.raise_OnUpdateWelcomePrompt(isOn);
        System.GC.KeepAlive(this);
      }

      /// <summary>update smart qr join delegate method</summary>
      public virtual void onUpdateSmartQrJoin([MarshalAs(UnmanagedType.U1)] bool isOn)
      {
        m_viewModel.raise_OnUpdateSmartQrJoin(isOn);
        System.GC.KeepAlive(this);
      }

      /// <summary>Network status change delegate method, true: available, false: unavailable</summary>
      public virtual void onNetworkUpdate([MarshalAs(UnmanagedType.U1)] bool isAvaiable)
      {
        // Forwards the network state; per the comment above, true means available.
        m_viewModel.raise_OnNetworkUpdate(isAvaiable);
        System.GC.KeepAlive(this);
      }
      #endregion Behavior
      #endregion Interface
      #region Dispose
      protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
      {
        // Same shape as the owner's Dispose(bool): work is done only when disposing is true.
        if (disposing) DisposeTsHomeSettingViewModelSink();
      }

      public void Dispose()
      {
        // Only the back reference is cleared here; unregistering from the source is left to the
        // owning wrapper's removeSink call.
        this.Dispose(true);
        System.GC.SuppressFinalize(this);
        System.GC.KeepAlive(this);
      }
      #endregion Dispose
    }
    #endregion Private
  }
}
