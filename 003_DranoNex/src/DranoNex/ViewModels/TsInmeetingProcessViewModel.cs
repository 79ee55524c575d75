/*
 * Wraps an ITsInmeetingProcessViewModel source and forwards every call to it. It also turns the
 * source's sink callbacks into .NET events. A private nested sink is registered on the source.
 * When the source calls onMeetingRequirePassword or onUpdateCurMeetingErrorType, the sink calls
 * the matching raise_ method on its owning view model, which invokes the subscribed handlers. The
 * source comes from the constructor argument or from createInstance, and SetViewModelSource can
 * swap it later. Dispose unregisters the sink, cleans the source and drops both references, so no
 * forwarding method may be called afterwards.
 */
namespace DranoNex.ViewModels
{
   using System;
   using System.ComponentModel;
   using System.Runtime.CompilerServices;
   using System.Runtime.InteropServices;
   
   
   /// <summary>
   /// Implements the same interface it wraps, so one wrapper can be passed as the source of
   /// another.
   /// </summary>
   public class TsInmeetingProcessViewModel : INotifyPropertyChanged, DranoNex.ITsInmeetingProcessViewModel, System.IDisposable
   {
      
      /// <summary>
      /// The sink currently registered on m_source; it is kept so that exact instance can be
      /// removed again.
      /// </summary>
      private TsInmeetingProcessViewModelSink m_delegate;
      
      /// <summary>
      /// Target of all forwarded calls; it is null only after destructor has run.
      /// </summary>
      private DranoNex.ITsInmeetingProcessViewModel m_source;
      
      /// <summary>
      /// m_source is still null here, so SetViewModelSource skips the removal step and only
      /// registers a new sink; source must be non-null because addSink is called on it.
      /// </summary>
      public TsInmeetingProcessViewModel(DranoNex.ITsInmeetingProcessViewModel source)
      {
         this.SetViewModelSource(source);
      }
      
      public TsInmeetingProcessViewModel()
      {
         // Same steps as SetViewModelSource minus the removal, using a source the wrapper creates
         // itself.
         DranoNex.ITsInmeetingProcessViewModel source = DranoNex.ITsInmeetingProcessViewModel.createInstance();
         // KeepAlive keeps this object reachable until the preceding calls have returned.
         System.GC.KeepAlive(this);
         this.m_source = source;
         TsInmeetingProcessViewModelSink sink = new TsInmeetingProcessViewModelSink(this);
         this.m_delegate = sink;
         this.m_source.addSink(sink);
         System.GC.KeepAlive(this);
      }
      
      private System.ComponentModel.PropertyChangedEventHandler m_propertyChanged;

      /// <summary>
      /// The null check makes repeated Dispose calls harmless: the first call nulls m_source, so
      /// later calls return here. The sink is removed before the source is cleaned, and both
      /// references are cleared last.
      /// </summary>
      private void destructor()
      {
         if (this.m_source == null)
         {
            return;
         }
         this.m_source.removeSink(this.m_delegate);
         this.m_delegate = null;
         this.m_source.clean();
         this.m_source = null;
      }
      
      /// <summary>
      /// Init and init, and likewise Clean and clean, forward to the same source method.
      /// </summary>
      public virtual void Init()
      {
         this.m_source.init();
         System.GC.KeepAlive(this);
      }
      
      public virtual void Clean()
      {
         this.m_source.clean();
         System.GC.KeepAlive(this);
      }
      
      /// <summary>
      /// Removes the previous sink from the previous source, then replaces the source and
      /// registers a fresh sink on it.
      /// </summary>
      public virtual void SetViewModelSource(DranoNex.ITsInmeetingProcessViewModel source)
      {
         // Both fields must be set before the old sink is removed. Passing the current source
         // again removes the old sink and adds a fresh one, so one sink from this wrapper stays
         // registered.
         if (this.m_source != null && this.m_delegate != null)
         {
            this.m_source.removeSink(this.m_delegate);
         }
         this.m_source = source;
         TsInmeetingProcessViewModelSink delegateSink = new TsInmeetingProcessViewModelSink(this);
         this.m_delegate = delegateSink;
         this.m_source.addSink(delegateSink);
         System.GC.KeepAlive(this);
      }
      
      public virtual event PropertyChangedEventHandler PropertyChanged
      {
         // Synchronized locks on the instance, so two threads subscribing at once cannot lose a
         // handler while Combine builds the new delegate.
         [MethodImpl(MethodImplOptions.Synchronized)]
         add
         {
            this.m_propertyChanged = ((System.ComponentModel.PropertyChangedEventHandler)(System.Delegate.Combine(m_propertyChanged, value)));
            System.GC.KeepAlive(this);
         }
         [MethodImpl(MethodImplOptions.Synchronized)]
         remove
         {
            this.m_propertyChanged = ((System.ComponentModel.PropertyChangedEventHandler)(System.Delegate.Remove(m_propertyChanged, value)));
            System.GC.KeepAlive(this);
         }
      }
      
      [SpecialName]
      protected virtual void raise_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
      {
         // Reading the field into a local means an unsubscribe between the null check and the call
         // cannot turn the invocation into a null call.
         PropertyChangedEventHandler delegateCopy = this.m_propertyChanged;
         if ((delegateCopy != null))
         {
            delegateCopy(sender, e);
         }
      }
      
      private DranoNex.ITsInmeetingProcessViewModel.OnMeetingRequirePasswordDelegate m_onMeetingRequirePassword;
      
      public virtual event DranoNex.ITsInmeetingProcessViewModel.OnMeetingRequirePasswordDelegate OnMeetingRequirePassword
      {
         [MethodImpl(MethodImplOptions.Synchronized)]
         add
         {
            this.m_onMeetingRequirePassword = ((DranoNex.ITsInmeetingProcessViewModel.OnMeetingRequirePasswordDelegate)(System.Delegate.Combine(m_onMeetingRequirePassword, value)));
            System.GC.KeepAlive(this);
         }
         [MethodImpl(MethodImplOptions.Synchronized)]
         remove
         {
            this.m_onMeetingRequirePassword = ((DranoNex.ITsInmeetingProcessViewModel.OnMeetingRequirePasswordDelegate)(System.Delegate.Remove(m_onMeetingRequirePassword, value)));
            System.GC.KeepAlive(this);
         }
      }
      
      [SpecialName]
      protected virtual void raise_OnMeetingRequirePassword([MarshalAs(UnmanagedType.U1)] bool needPassword, [MarshalAs(UnmanagedType.U1)] bool invalidePassword)
      {
         DranoNex.ITsInmeetingProcessViewModel.OnMeetingRequirePasswordDelegate delegateCopy = this.m_onMeetingRequirePassword;
         if ((delegateCopy != null))
         {
            delegateCopy(needPassword, invalidePassword);
         }
      }
      
      private DranoNex.ITsInmeetingProcessViewModel.OnUpdateCurMeetingErrorTypeDelegate m_onUpdateCurMeetingErrorType;
      
      public virtual event DranoNex.ITsInmeetingProcessViewModel.OnUpdateCurMeetingErrorTypeDelegate OnUpdateCurMeetingErrorType
      {
         [MethodImpl(MethodImplOptions.Synchronized)]
         add
         {
            this.m_onUpdateCurMeetingErrorType = ((DranoNex.ITsInmeetingProcessViewModel.OnUpdateCurMeetingErrorTypeDelegate)(System.Delegate.Combine(m_onUpdateCurMeetingErrorType, value)));
            System.GC.KeepAlive(this);
         }
         [MethodImpl(MethodImplOptions.Synchronized)]
         remove
         {
            this.m_onUpdateCurMeetingErrorType = ((DranoNex.ITsInmeetingProcessViewModel.OnUpdateCurMeetingErrorTypeDelegate)(System.Delegate.Remove(m_onUpdateCurMeetingErrorType, value)));
            System.GC.KeepAlive(this);
         }
      }
      
      [SpecialName]
      protected virtual void raise_OnUpdateCurMeetingErrorType(DranoNex.EInMeetingProcessType curMeetingErrorType)
      {
         DranoNex.ITsInmeetingProcessViewModel.OnUpdateCurMeetingErrorTypeDelegate delegateCopy = this.m_onUpdateCurMeetingErrorType;
         if ((delegateCopy != null))
         {
            delegateCopy(curMeetingErrorType);
         }
      }
      
      /// <summary>
      /// Lower-case interface members forward directly to m_source with no extra logic.
      /// </summary>
      public virtual void init()
      {
         this.m_source.init();
         System.GC.KeepAlive(this);
      }
      
      public virtual void clean()
      {
         this.m_source.clean();
         System.GC.KeepAlive(this);
      }
      
      /// <summary>
      /// The caller's sink is registered on the source itself, so its callbacks bypass this
      /// wrapper's raise_ methods and events.
      /// </summary>
      public virtual void addSink(DranoNex.ITsInmeetingProcessViewModelSink sink)
      {
         this.m_source.addSink(sink);
         System.GC.KeepAlive(this);
      }
      
      public virtual void removeSink(DranoNex.ITsInmeetingProcessViewModelSink sink)
      {
         this.m_source.removeSink(sink);
         System.GC.KeepAlive(this);
      }
      
      public virtual void continueWithPassword(string strMeetingPassword)
      {
         this.m_source.continueWithPassword(strMeetingPassword);
         System.GC.KeepAlive(this);
      }
      
      public virtual void leaveMeeting()
      {
         this.m_source.leaveMeeting();
         System.GC.KeepAlive(this);
      }
      
      public virtual void hideDeclineJoinAlert()
      {
         this.m_source.hideDeclineJoinAlert();
         System.GC.KeepAlive(this);
      }
      
      /// <summary>
      /// Each getter returns whatever the current source reports, so the value changes after
      /// SetViewModelSource switches sources.
      /// </summary>
      public virtual DranoNex.EInMeetingProcessType getCurMeetingErrorType()
      {
         DranoNex.EInMeetingProcessType ret = this.m_source.getCurMeetingErrorType();
         System.GC.KeepAlive(this);
         return ret;
      }
      
      public virtual System.String getPmn()
      {
         System.String ret = this.m_source.getPmn();
         System.GC.KeepAlive(this);
         return ret;
      }
      
      public virtual System.String getMeetingName()
      {
         System.String ret = this.m_source.getMeetingName();
         System.GC.KeepAlive(this);
         return ret;
      }
      
      /// <summary>
      /// Returns a new source from createInstance without storing it or attaching a sink.
      /// </summary>
      private DranoNex.ITsInmeetingProcessViewModel CreateTargetInstance()
      {
         DranoNex.ITsInmeetingProcessViewModel ret = DranoNex.ITsInmeetingProcessViewModel.createInstance();
         System.GC.KeepAlive(this);
         return ret;
      }
      
      /// <summary>
      /// Cleanup runs only when disposing is true; this class declares no finalizer, so the false
      /// path does nothing.
      /// </summary>
      protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
      {
         if (disposing)
         {
            this.destructor();
         }
      }
      
      public void Dispose()
      {
         this.Dispose(true);
         // SuppressFinalize tells the runtime no finalization is needed once cleanup has run.
         System.GC.SuppressFinalize(this);
         System.GC.KeepAlive(this);
      }
      
      /// <summary>
      /// Bridges the source's callbacks to the owning view model's events; it holds a back
      /// reference set at construction.
      /// </summary>
      private class TsInmeetingProcessViewModelSink : DranoNex.ITsInmeetingProcessViewModelSink, System.IDisposable
      {
         
         private TsInmeetingProcessViewModel m_viewModel;
         
         public TsInmeetingProcessViewModelSink(TsInmeetingProcessViewModel viewModel)
         {
            m_viewModel = viewModel;
         }
         
         /// <summary>
         /// Clearing the back reference means later callbacks on this sink would have no view model
         /// to raise events on.
         /// </summary>
         private void destructor()
         {
            this.m_viewModel = null;
         }
         
         public virtual void onMeetingRequirePassword([MarshalAs(UnmanagedType.U1)] bool needPassword, [MarshalAs(UnmanagedType.U1)] bool invalidePassword)
         {
            // Re-raises the callback as the OnMeetingRequirePassword event with the same two
            // arguments.
            this.m_viewModel.raise_OnMeetingRequirePassword(needPassword, invalidePassword);
            System.GC.KeepAlive(this);
         }
         
         public virtual void onUpdateCurMeetingErrorType(DranoNex.EInMeetingProcessType curMeetingErrorType)
         {
            // Re-raises the new error type as the OnUpdateCurMeetingErrorType event.
            this.m_viewModel.raise_OnUpdateCurMeetingErrorType(curMeetingErrorType);
            System.GC.KeepAlive(this);
         }
         
         /// <summary>
         /// Only the back reference is released; the sink is not removed from any source here.
         /// </summary>
         protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
         {
            if (disposing)
            {
               this.m_viewModel = null;
            }
         }
         
         public void Dispose()
         {
            this.Dispose(true);
            System.GC.SuppressFinalize(this);
            System.GC.KeepAlive(this);
         }
      }
   }
}
