namespace DranoNex.ViewModels
{
  /// <summary>
  /// <para>A view model which serves for BX1P specific UI.</para>
  /// </summary>
  public class RoomHomeViewModel : System.ComponentModel.INotifyPropertyChanged, IRoomHomeViewModel, System.IDisposable
  {
    private class RoomHomeViewModelSink : IRoomHomeViewModelSink, System.IDisposable
    {
            private DranoNex.ViewModels.RoomHomeViewModel m_viewModel;
            public RoomHomeViewModelSink(DranoNex.ViewModels.RoomHomeViewModel viewModel)
            {
              m_viewModel = viewModel;
            }
            private void Detach()
            {
              m_viewModel = null;
            }
      protected virtual void Dispose(bool disposing)
      {
        if (disposing)
        {
          m_viewModel = null;
        }
      }
      public void Dispose()
      {
        Dispose(true);
        System.GC.SuppressFinalize(this);
      }
      public virtual void onCameraPreview(bool isShow)
      {
        m_viewModel.raise_OnCameraPreview(isShow);
      }
      public virtual void onEnableShareHDMIAudioUpdated(bool isEnable)
      {
        m_viewModel.raise_OnEnableShareHDMIAudioUpdated(isEnable);
      }
      public virtual void onHdmiCaptureVideoDeviceStatusChanged(bool isHDMICaptureDeviceSignaled, bool isSupportManualHdmi, bool isAutoHdmi)
      {
        m_viewModel.raise_OnHdmiCaptureVideoDeviceStatusChanged(isHDMICaptureDeviceSignaled, isSupportManualHdmi, isAutoHdmi);
      }
      public virtual void onHideShareGuide()
      {
        m_viewModel.raise_OnHideShareGuide();
      }
      public virtual void onIncomingCallUpdate(bool isIncomingCalling)
      {
        m_viewModel.raise_OnIncomingCallUpdate(isIncomingCalling);
      }
      public virtual void onIsHideCardViewUpdated(bool isHideCardView)
      {
        m_viewModel.IsHideCardView = isHideCardView;
        m_viewModel.raise_OnIsHideCardView(isHideCardView);
      }
      public virtual void onJoinSipMeeting(string meetId)
      {
        m_viewModel.raise_OnJoinSipMeeting(meetId);
      }
      public virtual void onJoinWebinar()
      {
        m_viewModel.raise_OnJoinWebinar();
      }
      public virtual void onEnterView()
      {
        m_viewModel.raise_OnEnterView();
      }
      public virtual void onLeaveView()
      {
        m_viewModel.raise_OnLeaveView();
      }
      public virtual void onSwap()
      {
        m_viewModel.raise_OnSwap();
      }
      public virtual void onLeaveMeetingErrorPage()
      {
        m_viewModel.raise_OnLeaveMeetingErrorPage();
      }
      public virtual void onManagedCallUpdate(bool isManagedCalling)
      {
        m_viewModel.raise_OnManagedCallUpdate(isManagedCalling);
      }
      public virtual void onMeetingJoin(string id)
      {
        m_viewModel.raise_OnMeetingJoin(id);
      }
      public virtual void onMeetingRecover()
      {
        m_viewModel.raise_OnMeetingRecover();
      }
      public virtual void onNetworkAvailableChanged(bool available)
      {
        m_viewModel.raise_OnNetworkAvailableChanged(available);
      }
      public virtual void onNoHdmiCable(bool isNoHdmiCable)
      {
        m_viewModel.raise_OnNoHdmiCable(isNoHdmiCable);
      }
      public virtual void onShowShareGuide(string meetingId, string paircode, bool istab, ShareGuideType guideType, string meetingPassword, bool isShowHDMITab, bool isShowWirelessly, string wirelessPaircode)
      {
        m_viewModel.raise_OnShowShareGuide(meetingId, paircode, istab, guideType, meetingPassword, isShowHDMITab, isShowWirelessly, wirelessPaircode);
      }
      public virtual void onSimSignOut()
      {
        m_viewModel.raise_OnSimSignOut();
      }
      public virtual void onVerfyResult(bool isSuccess)
      {
        m_viewModel.raise_OnVerfyResult(isSuccess);
      }
      public virtual void onVideoCallRinging()
      {
        m_viewModel.raise_OnVideoCallRinging();
      }
      public virtual void onWebinarError(EHomeviewWebinarError errorCode)
      {
        m_viewModel.raise_OnWebinarError(errorCode);
      }
    }
    DranoNex.IRoomHomeViewModel m_source;
    RoomHomeViewModelSink m_delegate;
    System.ComponentModel.PropertyChangedEventHandler m_propertyChanged;
    bool m_isHideCardView;
    IRoomHomeViewModel.OnIsHideCardViewDelegate m_onIsHideCardView;
    IRoomHomeViewModel.OnShowShareGuideDelegate m_onShowShareGuide;
    IRoomHomeViewModel.OnHideShareGuideDelegate m_onHideShareGuide;
    IRoomHomeViewModel.OnMeetingJoinDelegate m_onMeetingJoin;
    IRoomHomeViewModel.OnMeetingRecoverDelegate m_onMeetingRecover;
    IRoomHomeViewModel.OnSimSignOutDelegate m_onSimSignOut;
    IRoomHomeViewModel.OnNetworkAvailableChangedDelegate m_onNetworkAvailableChanged;
    IRoomHomeViewModel.OnVerfyResultDelegate m_onVerfyResult;
    IRoomHomeViewModel.OnEnterViewDelegate m_onEnterView;
    IRoomHomeViewModel.OnLeaveViewDelegate m_onLeaveView;
    IRoomHomeViewModel.OnSwapDelegate m_onSwap;
    IRoomHomeViewModel.OnJoinWebinarDelegate m_onJoinWebinar;
    IRoomHomeViewModel.OnJoinSipMeetingDelegate m_onJoinSipMeeting;
    IRoomHomeViewModel.OnWebinarErrorDelegate m_onWebinarError;
    IRoomHomeViewModel.OnLeaveMeetingErrorPageDelegate m_onLeaveMeetingErrorPage;
    IRoomHomeViewModel.OnIncomingCallUpdateDelegate m_onIncomingCallUpdate;
    IRoomHomeViewModel.OnManagedCallUpdateDelegate m_onManagedCallUpdate;
    IRoomHomeViewModel.OnVideoCallRingingDelegate m_onVideoCallRinging;
    IRoomHomeViewModel.OnNoHdmiCableDelegate m_onNoHdmiCable;
    IRoomHomeViewModel.OnCameraPreviewDelegate m_onCameraPreview;
    IRoomHomeViewModel.OnEnableShareHDMIAudioUpdatedDelegate m_onEnableShareHDMIAudioUpdated;
    IRoomHomeViewModel.OnHdmiCaptureVideoDeviceStatusChangedDelegate m_onHdmiCaptureVideoDeviceStatusChanged;
    /// <summary>
    /// <para>A view model which serves for BX1P specific UI.</para>
    /// </summary>
    public RoomHomeViewModel(DranoNex.IRoomHomeViewModel source)
    {
      SetViewModelSource(source);
    }
    /// <summary>
    /// <para>A view model which serves for BX1P specific UI.</para>
    /// </summary>
    public RoomHomeViewModel()
    {
      m_source = DranoNex.IRoomHomeViewModel.createInstance();
      RoomHomeViewModelSink sink = new RoomHomeViewModelSink(this);
      m_delegate = sink;
      m_source.addSink(sink);
    }
    void ReleaseSource()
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
    /// <para>This function contains the initialization process for the view model object. All of the activities for initialization should be placed here. The process should take a rather long time to finish. 
    /// This method should be called when the view becomes active.</para>
    /// </summary>
    public virtual void Init()
    {
      m_source.init();
    }
    /// <summary>
    /// <para>This function contains the termination process for the view model object. All resources used by the object should be released.
    /// This method should be called when the view becomes inactive.</para>
    /// </summary>
    public virtual void Clean()
    {
      m_source.clean();
    }
    /// <summary>
    /// <para>Initialize the view model with a given view model source.</para>
    /// </summary>
    /// <param name="source">Pointer to an object which is already implemented the interface.</param>
    public virtual void SetViewModelSource(DranoNex.IRoomHomeViewModel source)
    {
      if (m_source != null && m_delegate != null)
      {
        m_source.removeSink(m_delegate);
      }
      m_source = source;
      RoomHomeViewModelSink sink = new RoomHomeViewModelSink(this);
      m_delegate = sink;
      m_source.addSink(sink);
    }
    public virtual event System.ComponentModel.PropertyChangedEventHandler PropertyChanged
    {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
      add { m_propertyChanged += value; }
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
      remove { m_propertyChanged -= value; }
    }
    [System.Runtime.CompilerServices.SpecialName]
    protected virtual void raise_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
    {
      m_propertyChanged?.Invoke(sender, e);
    }
    /// <summary>
    /// <para>(picture-in-picture) whether bubble is showing or not.</para>
    /// <para>Return:
    /// true - bubble has been hidden.
    /// false - bubble is showing.</para>
    /// </summary>
    public virtual bool IsHideCardView
    {
      [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
      get
      {
        bool isHidden = getIsHideCardView();
        m_isHideCardView = isHidden;
        return isHidden;
      }
      [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
      private set
      {
        m_isHideCardView = value;
        raise_PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("IsHideCardView"));
      }
    }
    /// <summary>
    /// <para>(picture-in-picture) whether bubble is showing or not. 
    /// true: bubble has been hidden.
    /// false: bubble is showing.</para>
    /// </summary>
    public virtual event IRoomHomeViewModel.OnIsHideCardViewDelegate OnIsHideCardView
    {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
      add { m_onIsHideCardView += value; }
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
      remove { m_onIsHideCardView -= value; }
    }
    [System.Runtime.CompilerServices.SpecialName]
    protected virtual void raise_OnIsHideCardView([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool isHideCardView)
    {
      m_onIsHideCardView?.Invoke(isHideCardView);
    }
    /// <summary>
    /// <para>Show share guide view.</para>
    /// </summary>
    public virtual event IRoomHomeViewModel.OnShowShareGuideDelegate OnShowShareGuide
    {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
      add { m_onShowShareGuide += value; }
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
      remove { m_onShowShareGuide -= value; }
    }
    [System.Runtime.CompilerServices.SpecialName]
    protected virtual void raise_OnShowShareGuide(string meetingId, string paircode, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool istab, ShareGuideType guideType, string meetingPassword, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool isShowHDMITab, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool isShowWirelessly, string wirelessPaircode)
    {
      m_onShowShareGuide?.Invoke(meetingId, paircode, istab, guideType, meetingPassword, isShowHDMITab, isShowWirelessly, wirelessPaircode);
    }
    /// <summary>
    /// <para>Hide share guide view.</para>
    /// </summary>
    public virtual event IRoomHomeViewModel.OnHideShareGuideDelegate OnHideShareGuide
    {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
      add { m_onHideShareGuide += value; }
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
      remove { m_onHideShareGuide -= value; }
    }
    [System.Runtime.CompilerServices.SpecialName]
    protected virtual void raise_OnHideShareGuide()
    {
      m_onHideShareGuide?.Invoke();
    }
    /// <summary>
    /// <para>When meeting join success.</para>
    /// </summary>
    public virtual event IRoomHomeViewModel.OnMeetingJoinDelegate OnMeetingJoin
    {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
      add { m_onMeetingJoin += value; }
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
      remove { m_onMeetingJoin -= value; }
    }
    [System.Runtime.CompilerServices.SpecialName]
    protected virtual void raise_OnMeetingJoin(string id)
    {
      m_onMeetingJoin?.Invoke(id);
    }
    /// <summary>
    /// <para>When webinar attendee should recover.</para>
    /// </summary>
    public virtual event IRoomHomeViewModel.OnMeetingRecoverDelegate OnMeetingRecover
    {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
      add { m_onMeetingRecover += value; }
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
      remove { m_onMeetingRecover -= value; }
    }
    [System.Runtime.CompilerServices.SpecialName]
    protected virtual void raise_OnMeetingRecover()
    {
      m_onMeetingRecover?.Invoke();
    }
    /// <summary>
    /// <para>When sim has been signed out.</para>
    /// </summary>
    public virtual event IRoomHomeViewModel.OnSimSignOutDelegate OnSimSignOut
    {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
      add { m_onSimSignOut += value; }
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
      remove { m_onSimSignOut -= value; }
    }
    [System.Runtime.CompilerServices.SpecialName]
    protected virtual void raise_OnSimSignOut()
    {
      m_onSimSignOut?.Invoke();
    }
    /// <summary>
    /// <para>When network has been changed.</para>
    /// </summary>
    public virtual event IRoomHomeViewModel.OnNetworkAvailableChangedDelegate OnNetworkAvailableChanged
    {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
      add { m_onNetworkAvailableChanged += value; }
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
      remove { m_onNetworkAvailableChanged -= value; }
    }
    [System.Runtime.CompilerServices.SpecialName]
    protected virtual void raise_OnNetworkAvailableChanged([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool available)
    {
      m_onNetworkAvailableChanged?.Invoke(available);
    }
    /// <summary>
    /// <para>Passcode or Lobby Password verify result.</para>
    /// </summary>
    public virtual event IRoomHomeViewModel.OnVerfyResultDelegate OnVerfyResult
    {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
      add { m_onVerfyResult += value; }
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
      remove { m_onVerfyResult -= value; }
    }
    [System.Runtime.CompilerServices.SpecialName]
    protected virtual void raise_OnVerfyResult([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool isSuccess)
    {
      m_onVerfyResult?.Invoke(isSuccess);
    }
    /// <summary>
    /// <para>Event that viewmodel application view will be rendered.</para>
    /// </summary>
    public virtual event IRoomHomeViewModel.OnEnterViewDelegate OnEnterView
    {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
      add { m_onEnterView += value; }
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
      remove { m_onEnterView -= value; }
    }
    [System.Runtime.CompilerServices.SpecialName]
    protected virtual void raise_OnEnterView()
    {
      m_onEnterView?.Invoke();
    }
    /// <summary>
    /// <para>Event that viewmodel application view will be closed.</para>
    /// </summary>
    public virtual event IRoomHomeViewModel.OnLeaveViewDelegate OnLeaveView
    {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
      add { m_onLeaveView += value; }
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
      remove { m_onLeaveView -= value; }
    }
    [System.Runtime.CompilerServices.SpecialName]
    protected virtual void raise_OnLeaveView()
    {
      m_onLeaveView?.Invoke();
    }
    /// <summary>
    /// <para>Swap to call center from meeting scenario when close meeting sdk view.</para>
    /// </summary>
    public virtual event IRoomHomeViewModel.OnSwapDelegate OnSwap
    {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
      add { m_onSwap += value; }
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
      remove { m_onSwap -= value; }
    }
    [System.Runtime.CompilerServices.SpecialName]
    protected virtual void raise_OnSwap()
    {
      m_onSwap?.Invoke();
    }
    /// <summary>
    /// <para>Join webinar operation complete in joining stage.</para>
    /// </summary>
    public virtual event IRoomHomeViewModel.OnJoinWebinarDelegate OnJoinWebinar
    {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
      add { m_onJoinWebinar += value; }
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
      remove { m_onJoinWebinar -= value; }
    }
    [System.Runtime.CompilerServices.SpecialName]
    protected virtual void raise_OnJoinWebinar()
    {
      m_onJoinWebinar?.Invoke();
    }
    /// <summary>
    /// <para>Join meeting by sip-dialing.</para>
    /// </summary>
    public virtual event IRoomHomeViewModel.OnJoinSipMeetingDelegate OnJoinSipMeeting
    {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
      add { m_onJoinSipMeeting += value; }
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
      remove { m_onJoinSipMeeting -= value; }
    }
    [System.Runtime.CompilerServices.SpecialName]
    protected virtual void raise_OnJoinSipMeeting(string meetId)
    {
      m_onJoinSipMeeting?.Invoke(meetId);
    }
    /// <summary>
    /// <para>Event that webinar error occured.</para>
    /// </summary>
    public virtual event IRoomHomeViewModel.OnWebinarErrorDelegate OnWebinarError
    {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
      add { m_onWebinarError += value; }
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
      remove { m_onWebinarError -= value; }
    }
    [System.Runtime.CompilerServices.SpecialName]
    protected virtual void raise_OnWebinarError(EHomeviewWebinarError errorCode)
    {
      m_onWebinarError?.Invoke(errorCode);
    }
    /// <summary>
    /// <para>Event that homeview should jump to meeting error page after leaving meeting.</para>
    /// </summary>
    public virtual event IRoomHomeViewModel.OnLeaveMeetingErrorPageDelegate OnLeaveMeetingErrorPage
    {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
      add { m_onLeaveMeetingErrorPage += value; }
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
      remove { m_onLeaveMeetingErrorPage -= value; }
    }
    [System.Runtime.CompilerServices.SpecialName]
    protected virtual void raise_OnLeaveMeetingErrorPage()
    {
      m_onLeaveMeetingErrorPage?.Invoke();
    }
    /// <summary>
    /// <para>Whether incoming call start or end.</para>
    /// </summary>
    public virtual event IRoomHomeViewModel.OnIncomingCallUpdateDelegate OnIncomingCallUpdate
    {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
      add { m_onIncomingCallUpdate += value; }
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
      remove { m_onIncomingCallUpdate -= value; }
    }
    [System.Runtime.CompilerServices.SpecialName]
    protected virtual void raise_OnIncomingCallUpdate([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool isIncomingCalling)
    {
      m_onIncomingCallUpdate?.Invoke(isIncomingCalling);
    }
    /// <summary>
    /// <para>Whether manage live call start or end.</para>
    /// </summary>
    public virtual event IRoomHomeViewModel.OnManagedCallUpdateDelegate OnManagedCallUpdate
    {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
      add { m_onManagedCallUpdate += value; }
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
      remove { m_onManagedCallUpdate -= value; }
    }
    [System.Runtime.CompilerServices.SpecialName]
    protected virtual void raise_OnManagedCallUpdate([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool isManagedCalling)
    {
      m_onManagedCallUpdate?.Invoke(isManagedCalling);
    }
    /// <summary>
    /// <para>Incoming video call ringing update event.</para>
    /// </summary>
    public virtual event IRoomHomeViewModel.OnVideoCallRingingDelegate OnVideoCallRinging
    {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
      add { m_onVideoCallRinging += value; }
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
      remove { m_onVideoCallRinging -= value; }
    }
    [System.Runtime.CompilerServices.SpecialName]
    protected virtual void raise_OnVideoCallRinging()
    {
      m_onVideoCallRinging?.Invoke();
    }
    /// <summary>
    /// <para>Whether a HDMI cable is not found because the cable is unplugged or HDMI capture card failed to open the port.</para>
    /// </summary>
    public virtual event IRoomHomeViewModel.OnNoHdmiCableDelegate OnNoHdmiCable
    {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
      add { m_onNoHdmiCable += value; }
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
      remove { m_onNoHdmiCable -= value; }
    }
    [System.Runtime.CompilerServices.SpecialName]
    protected virtual void raise_OnNoHdmiCable([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool isNoHdmiCable)
    {
      m_onNoHdmiCable?.Invoke(isNoHdmiCable);
    }
    /// <summary>
    /// <para>Whether Need To Show Camera Preview.
    /// true: Show preview.
    /// false: Not show preview.</para>
    /// </summary>
    public virtual event IRoomHomeViewModel.OnCameraPreviewDelegate OnCameraPreview
    {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
      add { m_onCameraPreview += value; }
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
      remove { m_onCameraPreview -= value; }
    }
    [System.Runtime.CompilerServices.SpecialName]
    protected virtual void raise_OnCameraPreview([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool isShow)
    {
      m_onCameraPreview?.Invoke(isShow);
    }
    /// <summary>
    /// <para>True when capture device can produce audio when sharing a PC via HDMI.</para>
    /// </summary>
    public virtual event IRoomHomeViewModel.OnEnableShareHDMIAudioUpdatedDelegate OnEnableShareHDMIAudioUpdated
    {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
      add { m_onEnableShareHDMIAudioUpdated += value; }
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
      remove { m_onEnableShareHDMIAudioUpdated -= value; }
    }
    [System.Runtime.CompilerServices.SpecialName]
    protected virtual void raise_OnEnableShareHDMIAudioUpdated([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool isEnable)
    {
      m_onEnableShareHDMIAudioUpdated?.Invoke(isEnable);
    }
    /// <summary>
    /// <para>Event for HDMI capture device.</para>
    /// </summary>
    public virtual event IRoomHomeViewModel.OnHdmiCaptureVideoDeviceStatusChangedDelegate OnHdmiCaptureVideoDeviceStatusChanged
    {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
      add { m_onHdmiCaptureVideoDeviceStatusChanged += value; }
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
      remove { m_onHdmiCaptureVideoDeviceStatusChanged -= value; }
    }
    [System.Runtime.CompilerServices.SpecialName]
    protected virtual void raise_OnHdmiCaptureVideoDeviceStatusChanged([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool isHDMICaptureDeviceSignaled, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool isSupportManualHdmi, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool isAutoHdmi)
    {
      m_onHdmiCaptureVideoDeviceStatusChanged?.Invoke(isHDMICaptureDeviceSignaled, isSupportManualHdmi, isAutoHdmi);
    }
    /// <summary>
    /// <para>Set the object to listen its events. The caller is responsible for releasing the cookie argument by calling 'removeSink'.</para>
    /// </summary>
    /// <param name="sink">An object pointer.</param>
    public virtual void addSink(IRoomHomeViewModelSink sink)
    {
      m_source.addSink(sink);
    }
    /// <summary>
    /// <para>Remove the object from the event listeners. The cookie argument will be released by this method.</para>
    /// </summary>
    /// <param name="sink">The cookie which was created from 'addSink'.</param>
    public virtual void removeSink(IRoomHomeViewModelSink sink)
    {
      m_source.removeSink(sink);
    }
    /// <summary>
    /// <para>The initialization process for the sinks.</para>
    /// </summary>
    public virtual void init()
    {
      m_source.init();
    }
    /// <summary>
    /// <para>The termination process for the sinks.</para>
    /// </summary>
    public virtual void clean()
    {
      m_source.clean();
    }
    /// <summary>
    /// <para>Get homeview's maximizable event to display as bubbled-window.</para>
    /// <para>Return: An object implemented IJoinNowEvent</para>
    /// </summary>
    public virtual IJoinNowEvent getCardViewEvent()
    {
      return m_source.getCardViewEvent();
    }
    /// <summary>
    /// <para>Request server to sign out.</para>
    /// </summary>
    public virtual void logOut()
    {
      m_source.logOut();
    }
    /// <summary>
    /// <para>Get Data</para>
    /// </summary>
    public virtual void loadData()
    {
      m_source.loadData();
    }
    /// <summary>
    /// <para>Get user's setting to check whether Passcode is enabled.
    /// true: Passcode is engagd
    /// flase: Passcode is disabled</para>
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    public virtual bool isShouldPassCode()
    {
      return m_source.isShouldPassCode();
    }
    /// <summary>
    /// <para>Verify user's passcode.</para>
    /// </summary>
    /// <param name="code">passcode</param>
    public virtual void verifyPassCode(string code)
    {
      m_source.verifyPassCode(code);
    }
    /// <summary>
    /// <para>bind device display info with new input</para>
    /// </summary>
    /// <param name="id">the input device id</param>
    public virtual void bindDisplayInfo(string id)
    {
      m_source.bindDisplayInfo(id);
    }
    /// <summary>
    /// <para>Whether current device is in call.</para>
    /// <para>Return: true - In call
    /// false - Not in call</para>
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    public virtual bool isInCall()
    {
      return m_source.isInCall();
    }
    /// <summary>
    /// <para>Get whether CardView is hidden or not.</para>
    /// <para>Return: True: CardView is hidden.
    /// False: CardView is shown.</para>
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    public virtual bool getIsHideCardView()
    {
      return m_source.getIsHideCardView();
    }
    /// <summary>
    /// <para>Whether webinar attendee should recover on HomeView.
    /// true: Webinar attendee should recover.
    /// false: Webinar attendee should't recover.</para>
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    public virtual bool isWebinarAttendeeNeedRecover()
    {
      return m_source.isWebinarAttendeeNeedRecover();
    }
    /// <summary>
    /// <para>Get whether Sdk should share HDMI audio when sharing a PC via HDMI.</para>
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    public virtual bool isEnableShareHDMIAudio()
    {
      return m_source.isEnableShareHDMIAudio();
    }
    /// <summary>
    /// <para>Set whether enable auto camera preview</para>
    /// </summary>
    /// <param name="isOn">isOn</param>
    public virtual void setAutoFeedbackSwitch([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool isOn)
    {
      m_source.setAutoFeedbackSwitch(isOn);
    }
    /// <summary>
    /// <para>Get whether camera preview is enabled.
    /// true: auto preview is enabled.
    /// false: auto preview is disabled.</para>
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    public virtual bool getAutoFeedbackSwitch()
    {
      return m_source.getAutoFeedbackSwitch();
    }
    /// <summary>
    /// <para>init open share guide.</para>
    /// </summary>
    public virtual void initShareGuide()
    {
      m_source.initShareGuide();
    }
    private DranoNex.IRoomHomeViewModel CreateTargetInstance()
    {
      return DranoNex.IRoomHomeViewModel.createInstance();
    }
    protected virtual void Dispose(bool disposing)
    {
      if (disposing)
      {
        ReleaseSource();
      }
    }
    public void Dispose()
    {
      Dispose(true);
      System.GC.SuppressFinalize(this);
    }
  }
}
