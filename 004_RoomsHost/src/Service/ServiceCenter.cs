/*
 * Keeps one instance of each room-host service in read-only static properties and drives their
 * lifecycle from one place. Init starts the shared common services first and then each service
 * here. Clean stops them, with the common services last. NotifyHomeStarted passes the home view
 * model to the two services that take it. The properties are get-only, so the same objects survive
 * a Clean, and a later Init runs on those instances rather than new ones.
 */
using RoomsHost.Common.Services;
using RoomsHost.Service.Banner;
using RoomsHost.Utils.Logger;
using RoomsHost.ViewModels.Meeting;

namespace RoomsHost.Service
{
  public static class ServiceCenter
  {

    /// <summary>
    /// Each instance is built by its static property initializer on first use of the class, before
    /// the body of Init runs, so a service constructor cannot rely on anything Init sets up.
    /// </summary>
    public static DynamicBrandService DynamicBrandService { get; } = new DynamicBrandService();

    public static WebinarAttendeeMeetingService WebinarAttendeeMeetingService { get; } = new WebinarAttendeeMeetingService();

    public static RoomHostPairingCodeService RoomHostPairingCodeService { get; } = new RoomHostPairingCodeService();

    public static RoomsBeldavoMeetingService RoomsBeldavoMeetingService { get; } = new RoomsBeldavoMeetingService();

    public static AudioDumpService AudioDumpService { get; } = new AudioDumpService();

    public static UpgradeService UpgradeService { get; } = new UpgradeService();

    public static RoomsBannerService RoomsBannerService { get; } = new RoomsBannerService();

    public static MirrorDisplayService MirrorDisplayService { get; } = new MirrorDisplayService();

    public static ScreenSaverService ScreenSaverService { get; } = new ScreenSaverService();

    public static RoomsBackgroundService RoomsBackgroundService { get; } = new RoomsBackgroundService();

    public static InputDeviceMonitorService InputDeviceMonitorService { get; } = new InputDeviceMonitorService();

    public static RoomSoftphoneService RoomSoftphoneService { get; } = new RoomSoftphoneService();

    public static MockAutoTestService MockAutoTestService { get; } = new MockAutoTestService();

    public static ShareActionUiService ShareActionUiService { get; } = new ShareActionUiService();

    public static SipMeetingService SipMeetingService { get; } = new SipMeetingService();

    public static WirelessSharingService WirelessSharingService { get; } = new WirelessSharingService();

    public static DiagnosisService DiagnosisService { get; } = new DiagnosisService();

    public static TrackingModeService TrackingModeService { get; } = new TrackingModeService();

    public static HostStatisticsService HostStatisticsService { get; } = new HostStatisticsService();

    public static RoomsUserGuideService RoomsUserGuideService { get; } = new RoomsUserGuideService();

    public static LayoutModeSettingsService LayoutModeSettingsService { get; } = new LayoutModeSettingsService();

    public static DisplayIndicatorService DisplayIndicatorService { get; } = new DisplayIndicatorService();

    public static UltrasonicService UltrasonicService { get; } = new UltrasonicService();

    /// <summary>
    /// Calls Init once on each of the 23 services in the listed order, between "Start" and "End"
    /// log lines; calling it again repeats each Init on the same instances.
    /// </summary>
    public static void Init()
    {
      Log.Instance.Info("Start");
      // Common services start before any service in this class and stop after all of them in
      // Clean, so they are up for the whole start and stop sequence.
      CommonServiceCenter.Init();
      MockAutoTestService.Init();
      DynamicBrandService.Init();
      WebinarAttendeeMeetingService.Init();
      RoomHostPairingCodeService.Init();
      RoomsBeldavoMeetingService.Init();
      AudioDumpService.Init();
      UpgradeService.Init();
      RoomsBannerService.Init();
      ScreenSaverService.Init();
      MirrorDisplayService.Init();
      RoomsBackgroundService.Init();
      InputDeviceMonitorService.Init();
      RoomSoftphoneService.Init();
      ShareActionUiService.Init();
      WirelessSharingService.Init();
      DiagnosisService.Init();
      TrackingModeService.Init();
      HostStatisticsService.Init();
      RoomsUserGuideService.Init();
      LayoutModeSettingsService.Init();
      DisplayIndicatorService.Init();
      SipMeetingService.Init();
      UltrasonicService.Init();
      Log.Instance.Info("End");
    }

    public static void Clean()
    {
      Log.Instance.Info("Start");

      // The ultrasonic, display indicator and layout mode settings services stop first, in the
      // reverse of their Init order; the rest then follow largely in Init order, with the SIP
      // meeting service last among them.
      UltrasonicService.Clean();
      DisplayIndicatorService.Clean();
      LayoutModeSettingsService.Clean();
      MockAutoTestService.Clean();
      DynamicBrandService.Clean();
      WebinarAttendeeMeetingService.Clean();
      RoomHostPairingCodeService.Clean();
      RoomsBeldavoMeetingService.Clean();
      AudioDumpService.Clean();
      UpgradeService.Clean();
      RoomsBannerService.Clean();
      ScreenSaverService.Clean();
      MirrorDisplayService.Clean();
      RoomsBackgroundService.Clean();
      InputDeviceMonitorService.Clean();
      RoomSoftphoneService.Clean();
      ShareActionUiService.Clean();
      WirelessSharingService.Clean();
      DiagnosisService.Clean();
      TrackingModeService.Clean();
      HostStatisticsService.Clean();
      RoomsUserGuideService.Clean();
      SipMeetingService.Clean();
      // The common services stop last, matching Init where they start first.
      CommonServiceCenter.Clean();

      Log.Instance.Info("End");
    }

    /// <summary>
    /// Only the webinar attendee and SIP meeting services receive the home view model. One new
    /// LogTransInfo is shared by both log lines and both calls, so their entries carry the same log
    /// context.
    /// </summary>
    public static void NotifyHomeStarted(HomeBaseViewModel homeViewModel)
    {
      LogTransInfo logTransInfo = new LogTransInfo();
      Log.Instance.Info("Start", logTransInfo);

      WebinarAttendeeMeetingService.NotifyHomeStarted(logTransInfo, homeViewModel);
      SipMeetingService.NotifyHomeStarted(logTransInfo, homeViewModel);

      Log.Instance.Info("End", logTransInfo);
    }
  }
}
