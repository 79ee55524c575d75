/*
 * Bridges an in-meeting view model's share-guide events to a ShareGuideContainer. The constructor
 * stores the view model, SetContainer supplies the container, and Initialize then subscribes the
 * show, hide, no-HDMI-cable, HDMI-audio and meeting-sharing events; Initialize does nothing unless
 * both are set, so SetContainer must come first. Show events become ShareGuideEventArgs for the
 * container, hide is forwarded with a fresh log transaction, and the other three go straight to
 * container handlers. Clean removes the same five handlers and drops the view model.
 */
using DranoNex;
using DranoNex.ViewModels;
using RoomsHost.Common.Extensions;
using RoomsHost.Common.Models;
using RoomsHost.Utils;
using RoomsHost.Utils.Base;
using RoomsHost.ViewModels.Meeting;

namespace RoomsHost.UserControls.ShareGuide
{
  public class ShareGuideInMeetingController : RoomsManagerBase, IShareGuideController
  {
    /// <summary>
    /// Null until SetContainer runs; Initialize and Clean skip all work while it is null.
    /// </summary>
    private ShareGuideContainer? _container;
    private InMeetingViewModel? _inMeetingViewModel;

    public ShareGuideInMeetingController(InMeetingViewModel inmeetingViewModel)
    {
      _inMeetingViewModel = inmeetingViewModel;
      LogInfo($"_inMeetingViewModel:{_inMeetingViewModel.GetHashCode()}!");
    }

    public void SetContainer(ShareGuideContainer container, Utils.Logger.LogTransInfo logTransInfo)
    {
      _container = container;
      LogInfo($"_container:{_container.GetHashCode()}!", logTransInfo);
    }

    public void Clean(Utils.Logger.LogTransInfo logTransInfo)
    {
      if (_inMeetingViewModel != null && _inMeetingViewModel.ViewModelController != null
          && _container != null)
      {
        _inMeetingViewModel.ViewModelController.OnShowShareGuide -= InMeeting_OnShowShareGuide;
        _inMeetingViewModel.ViewModelController.OnHideShareGuide -= OnHideShareGuide;
        // Removing these handlers only detaches them if the container is the same one that was set
        // when Initialize ran.
        _inMeetingViewModel.ViewModelController.OnNoHdmiCable -= _container.OnNoHdmiCable;
        _inMeetingViewModel.ViewModelController.OnEnableShareHDMIAudioUpdated -= _container.OnEnableShareHDMIAudioUpdated;
        _inMeetingViewModel.ViewModelController.OnMeetingSharing -= _container.OnMeetingSharing;

        LogInfo($"unbinding inMeetingViewModel:{_inMeetingViewModel.GetHashCode()} events!", logTransInfo);
        // With the view model cleared, a second Clean or a later Initialize does nothing.
        _inMeetingViewModel = null;
      }
    }

    public void Initialize(Utils.Logger.LogTransInfo logTransInfo)
    {
      if (_inMeetingViewModel != null && _inMeetingViewModel.ViewModelController != null
          && _container != null)
      {
        _inMeetingViewModel.ViewModelController.OnShowShareGuide += InMeeting_OnShowShareGuide;
        _inMeetingViewModel.ViewModelController.OnHideShareGuide += OnHideShareGuide;
        _inMeetingViewModel.ViewModelController.OnNoHdmiCable += _container.OnNoHdmiCable;
        _inMeetingViewModel.ViewModelController.OnEnableShareHDMIAudioUpdated += _container.OnEnableShareHDMIAudioUpdated;
        _inMeetingViewModel.ViewModelController.OnMeetingSharing += _container.OnMeetingSharing;


        LogInfo($"initialize inMeetingViewModel:{_inMeetingViewModel.GetHashCode()} events!", logTransInfo);
      }
    }

    private void OnHideShareGuide()
    {
      // Each hide event gets a fresh LogTransInfo, shared by both log lines and the container
      // call.
      Utils.Logger.LogTransInfo logTransInfo = new();
      LogInfo("Start! Receive <InMeeting> OnHideShareGuide Message.", logTransInfo);
      _container?.OnHideShareGuide(logTransInfo);
      LogInfo("End!", logTransInfo);
    }

    /// <summary>
    /// Left empty, so binding display info has no effect on this controller.
    /// </summary>
    protected override void OnBindDisplayInfo(Utils.Logger.LogTransInfo logTransInfo, string deviceId)
    {
    }

    private void InMeeting_OnShowShareGuide(string meetingId,
        string paircode,
        bool istab,
        bool isShowCameraPreview,
        InmeetingShareGuideType guideType,
        string meetingPassword,
        bool isShowHDMITab,
        bool showWirelessly,
        string wirelessShareCode)
    {
      Utils.Logger.LogTransInfo logTransInfo = new();
      // Only the password is masked before logging; the pair code and wireless share code are
      // logged as received.
      LogInfo($"Start! meetingId={meetingId}," +
        $"paircode:{paircode},istab:{istab}," +
        $"isShowCameraPreview:{isShowCameraPreview},guideType:{guideType}," +
        $"meetingPassword:{meetingPassword.SensitiveDesensitization()}," +
        $"isShowHDMITab:{isShowHDMITab}, showWirelessly:{showWirelessly}, wirelessShareCode:{wirelessShareCode}", logTransInfo);

      var brandShareUrl = RoomsApplication.Instance.GetBrandDomainShareUrl();

      ShareGuideEventArgs args = new(guideType.ToUIShareGuideType(), meetingId, paircode,
                      meetingPassword, istab, wirelessShareCode)
      {
        ShowCameraTab = isShowCameraPreview,
        ShowHdmiTab = isShowHDMITab,
        ShowWirelesslyTab = showWirelessly,
        BrandShareUrl = brandShareUrl,
      };

      // After Clean the view model is null, so EnableHdmiShareAudio keeps its default value.
      if (_inMeetingViewModel != null && _inMeetingViewModel.ViewModelController != null)
      {
        args.EnableHdmiShareAudio = _inMeetingViewModel.ViewModelController.isEnableShareHDMIAudio();
      }


      // Without a container the args are built but dropped, and only the End entry is logged.
      _container?.ShowShareGuide(args, logTransInfo);

      RoomsHost.Utils.Logger.Log.Instance.Info($"End! ShareGuideArgs:{args}", logTransInfo);
    }
  }
}
