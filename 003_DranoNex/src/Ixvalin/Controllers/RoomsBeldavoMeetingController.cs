/*
 * Adapts a meeting controller, either passed in or created by the controller factory, so callers
 * make plain method calls and subscribe to ordinary .NET events instead of implementing the
 * callback interface. At construction the wrapper builds a private delegate object that points
 * back at itself and registers it on the source. Callbacks from the source enter that object's on*
 * methods, which call the protected raise_ methods, which invoke the handlers attached to the
 * matching event field. Outgoing calls take the opposite path through null-conditional forwards to
 * m_source. Dispose cuts the outgoing side by cleaning and then dropping the source.
 */
using System;
using System.Runtime.InteropServices;
using Ixvalin;
using System.Collections.Generic;


#pragma warning disable 1591

namespace Ixvalin.Controllers
{
/// <summary>
/// Wraps an IRoomsBeldavoMeetingController and exposes its callbacks as events. Calls go to m_source
/// and callbacks come back through a private delegate object. Once the source is null, every call
/// does nothing or returns a fixed default.
/// </summary>
public class RoomsBeldavoMeetingController :  IRoomsBeldavoMeetingController, IDisposable {
  /// <summary>
  /// Each of the ten handler fields holds the multicast delegate for one event. A field is null
  /// until its first handler is added and becomes null again when its last handler is removed,
  /// which is why every raise_ method uses ?. before invoking.
  /// </summary>
  private IRoomsBeldavoMeetingController.OnMeetingStageUpdateDelegate m_onMeetingStageUpdate;
  private IRoomsBeldavoMeetingController.OnMeetingInfoUpdateDelegate m_onMeetingInfoUpdate;
  private IRoomsBeldavoMeetingController.OnSwitchDevicesFinishDelegate m_onSwitchDevicesFinish;
  private IRoomsBeldavoMeetingController.OnLiveTranscriptionStatusUpdateDelegate m_onLiveTranscriptionStatusUpdate;
  private IRoomsBeldavoMeetingController.OnPreMeetingCloseDelegate m_onPreMeetingClose;
  private IRoomsBeldavoMeetingController.OnParticipantInfoUpdatedDelegate m_onParticipantInfoUpdated;
  private IRoomsBeldavoMeetingController.OnSuperResolutionUpdatedDelegate m_onSuperResolutionUpdated;
  private IRoomsBeldavoMeetingController.OnBulletReactionAddDelegate m_onBulletReactionAdd;
  private IRoomsBeldavoMeetingController.OnReactionChangedDelegate m_onReactionChanged;
  private IRoomsBeldavoMeetingController.OnRoomConnectionStatusUpdateDelegate m_onRoomConnectionStatusUpdate;
  /// <summary>
  /// Strong reference to the delegate object registered on the source. The object stays reachable
  /// from the wrapper for as long as this field is set, whatever the source does with its own
  /// reference.
  /// </summary>
  private RoomsBeldavoMeetingController.RoomsBeldavoMeetingControllerDelegate m_delegate;
  /// <summary>
  /// The wrapped controller. It is null when a null source was passed in or after Dispose, and
  /// every forwarding member tests it before calling through.
  /// </summary>
  private Ixvalin.IRoomsBeldavoMeetingController m_source;
  /// <summary>
  /// Accepts an existing controller, which may be null. With null, the delegate object is still
  /// created and stored but never registered, so the events exist yet nothing will raise them.
  /// </summary>
  public RoomsBeldavoMeetingController(Ixvalin.IRoomsBeldavoMeetingController source) {
    m_source = source;
    {
      var self = m_source;
      // Registration happens inside the constructor, so callbacks can arrive before the caller has
      // attached any handlers. Such callbacks are dropped, because the event fields are still
      // null.
      var @delegate = new RoomsBeldavoMeetingControllerDelegate(this);
      m_delegate = @delegate;
      self?.setDelegate(@delegate);
    }
    // GC.KeepAlive(this) ends most members. It keeps the wrapper reachable up to that point, so
    // the wrapper cannot be collected while a call into the source is still running.
    GC.KeepAlive(this);
  }
  /// <summary>
  /// Obtains a fresh controller through CreateTargetInstance and then wires it exactly like the
  /// other constructor. If the factory returns null, the wrapper behaves as if it had been
  /// constructed with null.
  /// </summary>
  public RoomsBeldavoMeetingController() {
    m_source = CreateTargetInstance();
    {
      var self = m_source;
      var @delegate = new RoomsBeldavoMeetingControllerDelegate(this);
      m_delegate = @delegate;
      self?.setDelegate(@delegate);
    }
    GC.KeepAlive(this);
  }
  /// <summary>
  /// Order matters here: clean is called while m_source is still set, and only then is the field
  /// cleared so that later calls fall to their defaults. A second call finds m_source null and does
  /// nothing. The delegate object is not disposed here, so its back-reference to this wrapper stays
  /// in place.
  /// </summary>
  private void ReleaseSource() {
    m_delegate = null;
    m_source?.clean();
    m_source = null;
  }
  public virtual event IRoomsBeldavoMeetingController.OnMeetingStageUpdateDelegate OnMeetingStageUpdate {
    // Synchronized on an instance accessor locks on this instance. Add and remove calls on all ten
    // events therefore serialize against one another, so no handler is lost in the
    // read-combine-write of a field.
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    add {
      // Delegate.Combine returns a new delegate with value appended, so handlers run in the order
      // they were added. Adding the same handler twice makes it run twice.
      m_onMeetingStageUpdate = (IRoomsBeldavoMeetingController.OnMeetingStageUpdateDelegate) Delegate.Combine(m_onMeetingStageUpdate, value);
      GC.KeepAlive(this);
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    remove {
      // Delegate.Remove takes out the last occurrence of value and returns the field unchanged if
      // value is not present. Removing the only handler leaves null.
      m_onMeetingStageUpdate = (IRoomsBeldavoMeetingController.OnMeetingStageUpdateDelegate) Delegate.Remove(m_onMeetingStageUpdate, value);
      GC.KeepAlive(this);
    }
  }
  /// <summary>
  /// The raise_ methods are not synchronized. The ?. reads the field once, so a handler removed on
  /// another thread either runs one more time or not at all, but never causes a null dereference.
  /// Handlers run on the thread that delivered the callback, and an exception from one handler
  /// stops the later ones.
  /// </summary>
  [System.Runtime.CompilerServices.SpecialName()]
  protected virtual void raise_OnMeetingStageUpdate(Ixvalin.IMeetingStage oldStage, Ixvalin.IMeetingStage newStage) {
    m_onMeetingStageUpdate?.Invoke(oldStage, newStage);
  }
  public virtual event IRoomsBeldavoMeetingController.OnMeetingInfoUpdateDelegate OnMeetingInfoUpdate {
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    add {
      m_onMeetingInfoUpdate = (IRoomsBeldavoMeetingController.OnMeetingInfoUpdateDelegate) Delegate.Combine(m_onMeetingInfoUpdate, value);
      GC.KeepAlive(this);
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    remove {
      m_onMeetingInfoUpdate = (IRoomsBeldavoMeetingController.OnMeetingInfoUpdateDelegate) Delegate.Remove(m_onMeetingInfoUpdate, value);
      GC.KeepAlive(this);
    }
  }
  /// <summary>
  /// Each raise_ method is protected virtual, so a subclass can override it to filter or transform
  /// a callback before invoking the handlers, or instead of invoking them. The nested delegate
  /// class calls these methods through the virtual slot.
  /// </summary>
  [System.Runtime.CompilerServices.SpecialName()]
  protected virtual void raise_OnMeetingInfoUpdate(Ixvalin.IBeldavoMeetingModel model) {
    m_onMeetingInfoUpdate?.Invoke(model);
  }
  public virtual event IRoomsBeldavoMeetingController.OnSwitchDevicesFinishDelegate OnSwitchDevicesFinish {
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    add {
      m_onSwitchDevicesFinish = (IRoomsBeldavoMeetingController.OnSwitchDevicesFinishDelegate) Delegate.Combine(m_onSwitchDevicesFinish, value);
      GC.KeepAlive(this);
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    remove {
      m_onSwitchDevicesFinish = (IRoomsBeldavoMeetingController.OnSwitchDevicesFinishDelegate) Delegate.Remove(m_onSwitchDevicesFinish, value);
      GC.KeepAlive(this);
    }
  }
  [System.Runtime.CompilerServices.SpecialName()]
  protected virtual void raise_OnSwitchDevicesFinish(Ixvalin.EMeetingError err) {
    // err reaches handlers exactly as the source sent it; the wrapper does not interpret success
    // or failure values.
    m_onSwitchDevicesFinish?.Invoke(err);
  }
  public virtual event IRoomsBeldavoMeetingController.OnLiveTranscriptionStatusUpdateDelegate OnLiveTranscriptionStatusUpdate {
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    add {
      m_onLiveTranscriptionStatusUpdate = (IRoomsBeldavoMeetingController.OnLiveTranscriptionStatusUpdateDelegate) Delegate.Combine(m_onLiveTranscriptionStatusUpdate, value);
      GC.KeepAlive(this);
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    remove {
      m_onLiveTranscriptionStatusUpdate = (IRoomsBeldavoMeetingController.OnLiveTranscriptionStatusUpdateDelegate) Delegate.Remove(m_onLiveTranscriptionStatusUpdate, value);
      GC.KeepAlive(this);
    }
  }
  [System.Runtime.CompilerServices.SpecialName()]
  protected virtual void raise_OnLiveTranscriptionStatusUpdate(Ixvalin.ELiveTranscriptionStatus state) {
    m_onLiveTranscriptionStatusUpdate?.Invoke(state);
  }
  public virtual event IRoomsBeldavoMeetingController.OnPreMeetingCloseDelegate OnPreMeetingClose {
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    add {
      m_onPreMeetingClose = (IRoomsBeldavoMeetingController.OnPreMeetingCloseDelegate) Delegate.Combine(m_onPreMeetingClose, value);
      GC.KeepAlive(this);
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    remove {
      m_onPreMeetingClose = (IRoomsBeldavoMeetingController.OnPreMeetingCloseDelegate) Delegate.Remove(m_onPreMeetingClose, value);
      GC.KeepAlive(this);
    }
  }
  [System.Runtime.CompilerServices.SpecialName()]
  protected virtual void raise_OnPreMeetingClose() {
    m_onPreMeetingClose?.Invoke();
  }
  public virtual event IRoomsBeldavoMeetingController.OnParticipantInfoUpdatedDelegate OnParticipantInfoUpdated {
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    add {
      m_onParticipantInfoUpdated = (IRoomsBeldavoMeetingController.OnParticipantInfoUpdatedDelegate) Delegate.Combine(m_onParticipantInfoUpdated, value);
      GC.KeepAlive(this);
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    remove {
      m_onParticipantInfoUpdated = (IRoomsBeldavoMeetingController.OnParticipantInfoUpdatedDelegate) Delegate.Remove(m_onParticipantInfoUpdated, value);
      GC.KeepAlive(this);
    }
  }
  [System.Runtime.CompilerServices.SpecialName()]
  protected virtual void raise_OnParticipantInfoUpdated(long modelId, string pid) {
    // modelId and pid are passed through untouched; the wrapper does not look anything up from
    // them.
    m_onParticipantInfoUpdated?.Invoke(modelId, pid);
  }
  public virtual event IRoomsBeldavoMeetingController.OnSuperResolutionUpdatedDelegate OnSuperResolutionUpdated {
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    add {
      m_onSuperResolutionUpdated = (IRoomsBeldavoMeetingController.OnSuperResolutionUpdatedDelegate) Delegate.Combine(m_onSuperResolutionUpdated, value);
      GC.KeepAlive(this);
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    remove {
      m_onSuperResolutionUpdated = (IRoomsBeldavoMeetingController.OnSuperResolutionUpdatedDelegate) Delegate.Remove(m_onSuperResolutionUpdated, value);
      GC.KeepAlive(this);
    }
  }
  [System.Runtime.CompilerServices.SpecialName()]
  protected virtual void raise_OnSuperResolutionUpdated(Ixvalin.ESuperResolutionStatus state) {
    m_onSuperResolutionUpdated?.Invoke(state);
  }
  public virtual event IRoomsBeldavoMeetingController.OnBulletReactionAddDelegate OnBulletReactionAdd {
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    add {
      m_onBulletReactionAdd = (IRoomsBeldavoMeetingController.OnBulletReactionAddDelegate) Delegate.Combine(m_onBulletReactionAdd, value);
      GC.KeepAlive(this);
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    remove {
      m_onBulletReactionAdd = (IRoomsBeldavoMeetingController.OnBulletReactionAddDelegate) Delegate.Remove(m_onBulletReactionAdd, value);
      GC.KeepAlive(this);
    }
  }
  [System.Runtime.CompilerServices.SpecialName()]
  protected virtual void raise_OnBulletReactionAdd(List<BulletReaction> reactions) {
    // The same list instance goes to every handler. A handler that changes the list changes what
    // later handlers see.
    m_onBulletReactionAdd?.Invoke(reactions);
  }
  public virtual event IRoomsBeldavoMeetingController.OnReactionChangedDelegate OnReactionChanged {
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    add {
      m_onReactionChanged = (IRoomsBeldavoMeetingController.OnReactionChangedDelegate) Delegate.Combine(m_onReactionChanged, value);
      GC.KeepAlive(this);
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    remove {
      m_onReactionChanged = (IRoomsBeldavoMeetingController.OnReactionChangedDelegate) Delegate.Remove(m_onReactionChanged, value);
      GC.KeepAlive(this);
    }
  }
  [System.Runtime.CompilerServices.SpecialName()]
  protected virtual void raise_OnReactionChanged(Ixvalin.IMeetingReactionModel model) {
    m_onReactionChanged?.Invoke(model);
  }
  public virtual event IRoomsBeldavoMeetingController.OnRoomConnectionStatusUpdateDelegate OnRoomConnectionStatusUpdate {
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    add {
      m_onRoomConnectionStatusUpdate = (IRoomsBeldavoMeetingController.OnRoomConnectionStatusUpdateDelegate) Delegate.Combine(m_onRoomConnectionStatusUpdate, value);
      GC.KeepAlive(this);
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    remove {
      m_onRoomConnectionStatusUpdate = (IRoomsBeldavoMeetingController.OnRoomConnectionStatusUpdateDelegate) Delegate.Remove(m_onRoomConnectionStatusUpdate, value);
      GC.KeepAlive(this);
    }
  }
  [System.Runtime.CompilerServices.SpecialName()]
  protected virtual void raise_OnRoomConnectionStatusUpdate(Ixvalin.ERoomConnectionStatus status) {
    m_onRoomConnectionStatusUpdate?.Invoke(status);
  }
  /// <summary>
  /// Constructing the wrapper only registers the delegate object and never calls initialize on the
  /// source. This call is separate and must be made by the caller.
  /// </summary>
  public virtual void initialize() {
    m_source?.initialize();
    GC.KeepAlive(this);
  }
  /// <summary>
  /// Forwards a caller-supplied delegate straight to the source. The wrapper's own delegate object
  /// in m_delegate is not involved, so this wrapper's events fire only while the source keeps
  /// calling that object.
  /// </summary>
  public virtual void setDelegate(Ixvalin.IRoomsBeldavoMeetingControllerDelegate @delegate) {
    m_source?.setDelegate(@delegate);
    GC.KeepAlive(this);
  }
  /// <summary>
  /// Unlike Dispose, this forwards clean but keeps m_source, so later calls still reach the source.
  /// </summary>
  public virtual void clean() {
    m_source?.clean();
    GC.KeepAlive(this);
  }
  public virtual Ixvalin.IBeldavoMeetingModel getMeetingModel() {
    {
      // With no source the result is null, so callers must check for null before using the model.
      var result = m_source?.getMeetingModel();
      GC.KeepAlive(this);
      return result;
    }
  }
  public virtual Ixvalin.ERoomParticipantRole getCurrentUserRole() {
    {
      // Without a source the role reported is NORMAL.
      var result = m_source != null ? m_source.getCurrentUserRole() : ERoomParticipantRole.NORMAL;
      GC.KeepAlive(this);
      return result;
    }
  }
  /// <summary>
  /// MarshalAs U1 describes the bool as one byte when it is marshalled to unmanaged code; managed
  /// callers see an ordinary bool.
  /// </summary>
  [return: MarshalAs(UnmanagedType.U1)]
  public virtual bool recoverMeeting() {
    {
      // A false result here cannot be told apart from the source reporting failure. The join and
      // leave methods below share this behavior.
      var result = m_source != null ? m_source.recoverMeeting() : false;
      GC.KeepAlive(this);
      return result;
    }
  }
  [return: MarshalAs(UnmanagedType.U1)]
  public virtual bool joinMeeting(string meetingId) {
    {
      var result = m_source != null ? m_source.joinMeeting(meetingId) : false;
      GC.KeepAlive(this);
      return result;
    }
  }
  [return: MarshalAs(UnmanagedType.U1)]
  public virtual bool joinMeetingWithPwd(string meetingId, string password) {
    {
      // The password goes to the source unchanged; the wrapper neither stores nor checks it.
      var result = m_source != null ? m_source.joinMeetingWithPwd(meetingId, password) : false;
      GC.KeepAlive(this);
      return result;
    }
  }
  [return: MarshalAs(UnmanagedType.U1)]
  public virtual bool leaveMeeting(Ixvalin.ELeaveMeetingReason reason) {
    {
      var result = m_source != null ? m_source.leaveMeeting(reason) : false;
      GC.KeepAlive(this);
      return result;
    }
  }
  public virtual void createMeeting() {
    m_source?.createMeeting();
    GC.KeepAlive(this);
  }
  public virtual Ixvalin.EMeetingLayoutType getPreloadLayoutType(Ixvalin.EMeetingLayoutType type) {
    {
      // Without a source the type argument is ignored and NONE is returned.
      var result = m_source != null ? m_source.getPreloadLayoutType(type) : EMeetingLayoutType.NONE;
      GC.KeepAlive(this);
      return result;
    }
  }
  public virtual void endMeeting(Ixvalin.ELeaveMeetingReason reason) {
    m_source?.endMeeting(reason);
    GC.KeepAlive(this);
  }
  public virtual void startLocalShare() {
    m_source?.startLocalShare();
    GC.KeepAlive(this);
  }
  public virtual void cancelLocalShare() {
    m_source?.cancelLocalShare();
    GC.KeepAlive(this);
  }
  public virtual void stopPresentation() {
    m_source?.stopPresentation();
    GC.KeepAlive(this);
  }
  public virtual void verifyMeetingPassword(string paswd) {
    m_source?.verifyMeetingPassword(paswd);
    GC.KeepAlive(this);
  }
  public virtual Ixvalin.ESuperResolutionStatus getSuperResolutionStatus() {
    {
      // Without a source this reports K_NOT_AVAILABLE.
      var result = m_source != null ? m_source.getSuperResolutionStatus() : ESuperResolutionStatus.K_NOT_AVAILABLE;
      GC.KeepAlive(this);
      return result;
    }
  }
  /// <summary>
  /// The two push methods send data into the source and are the outgoing counterparts of
  /// OnBulletReactionAdd and OnReactionChanged. The wrapper raises nothing itself here, so those
  /// events fire only if the source calls back.
  /// </summary>
  public virtual void pushBulletReaction(string callerSource, System.Collections.Generic.List<Ixvalin.BulletReaction> reactions) {
    m_source?.pushBulletReaction(callerSource, reactions);
    GC.KeepAlive(this);
  }
  public virtual void pushReactionChanged(string callerSource, Ixvalin.IMeetingReactionModel model) {
    m_source?.pushReactionChanged(callerSource, model);
    GC.KeepAlive(this);
  }
  public virtual Ixvalin.ERoomConnectionStatus getRoomConnectionStatus() {
    {
      // Without a source this reports K_CONNECTED rather than a disconnected state. A disposed
      // wrapper therefore looks connected to any caller that polls it.
      var result = m_source != null ? m_source.getRoomConnectionStatus() : ERoomConnectionStatus.K_CONNECTED;
      GC.KeepAlive(this);
      return result;
    }
  }
  /// <summary>
  /// Used only by the parameterless constructor, before m_delegate is set. The factory singleton is
  /// fetched anew on each call.
  /// </summary>
  private Ixvalin.IRoomsBeldavoMeetingController CreateTargetInstance() {
    {
      var result = IControllerFactory.getInstance().createRoomsBeldavoMeetingController();
      GC.KeepAlive(this);
      return result;
    }
  }
  /// <summary>
  /// disposing is true only when called from Dispose(). No finalizer is shown, so the false path releases
  /// nothing.
  /// </summary>
  protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing) {
    if (disposing) {
      ReleaseSource();
    }
  }
  /// <summary>
  /// Calling Dispose twice does no harm, because ReleaseSource then finds m_source null. This
  /// method is not virtual, so subclasses override Dispose(bool) and must call the base version to
  /// keep ReleaseSource running.
  /// </summary>
  public void Dispose() {
    Dispose(true);
    GC.SuppressFinalize(this);
    GC.KeepAlive(this);
  }


  /// <summary>
  /// Implements the callback interface the source calls and turns each call into a raise_ on the
  /// owning wrapper. Because the class is private, code outside the wrapper cannot build one that
  /// points at a wrapper.
  /// </summary>
  private class RoomsBeldavoMeetingControllerDelegate :  IRoomsBeldavoMeetingControllerDelegate, IDisposable {
    /// <summary>
    /// Back-reference to the owning wrapper. Once Dispose sets it to null, every on* method becomes
    /// a no-op.
    /// </summary>
    private RoomsBeldavoMeetingController m_controller;
    public RoomsBeldavoMeetingControllerDelegate(RoomsBeldavoMeetingController controller) {
      m_controller = controller;
    }
    /// <summary>
    /// The nested class can call the protected raise_ methods because a nested type can use its
    /// container's protected members.
    /// </summary>
    public virtual void onMeetingStageUpdate(Ixvalin.IMeetingStage oldStage, Ixvalin.IMeetingStage newStage) {
      m_controller?.raise_OnMeetingStageUpdate(oldStage, newStage);
      GC.KeepAlive(this);
    }
    public virtual void onMeetingInfoUpdate(Ixvalin.IBeldavoMeetingModel model) {
      m_controller?.raise_OnMeetingInfoUpdate(model);
      GC.KeepAlive(this);
    }
    public virtual void onSwitchDevicesFinish(Ixvalin.EMeetingError err) {
      m_controller?.raise_OnSwitchDevicesFinish(err);
      GC.KeepAlive(this);
    }
    public virtual void onLiveTranscriptionStatusUpdate(Ixvalin.ELiveTranscriptionStatus state) {
      m_controller?.raise_OnLiveTranscriptionStatusUpdate(state);
      GC.KeepAlive(this);
    }
    public virtual void onPreMeetingClose() {
      m_controller?.raise_OnPreMeetingClose();
      GC.KeepAlive(this);
    }
    public virtual void onParticipantInfoUpdated(long modelId, string pid) {
      m_controller?.raise_OnParticipantInfoUpdated(modelId, pid);
      GC.KeepAlive(this);
    }
    public virtual void onSuperResolutionUpdated(Ixvalin.ESuperResolutionStatus state) {
      m_controller?.raise_OnSuperResolutionUpdated(state);
      GC.KeepAlive(this);
    }
    public virtual void onBulletReactionAdd(System.Collections.Generic.List<Ixvalin.BulletReaction> reactions) {
      m_controller?.raise_OnBulletReactionAdd(reactions);
      GC.KeepAlive(this);
    }
    public virtual void onReactionChanged(Ixvalin.IMeetingReactionModel model) {
      m_controller?.raise_OnReactionChanged(model);
      GC.KeepAlive(this);
    }
    public virtual void onRoomConnectionStatusUpdate(Ixvalin.ERoomConnectionStatus status) {
      m_controller?.raise_OnRoomConnectionStatusUpdate(status);
      GC.KeepAlive(this);
    }
    /// <summary>
    /// Only the true path clears the back-reference. No finalizer is declared for this class, so
    /// false never arrives from inside it.
    /// </summary>
    protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing) {
      if (disposing) {
        m_controller = null;
      }
    }
    public void Dispose() {
      Dispose(true);
      GC.SuppressFinalize(this);
      GC.KeepAlive(this);
    }
  }
}
}
#pragma warning restore 1591
