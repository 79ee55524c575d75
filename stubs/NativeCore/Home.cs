// Stands in for the native meeting core, which cannot be had: what the home screen asks of it
// (the touch panel's join by number, calendar cards and phone calls; the room's QR join code; the
// pairing codes, wireless sharing server, share guide and camera preview).
using DranoNex;

namespace NativeCore;

[NativeBehaviour(typeof(ITsHomeControlPanelViewModel))]
internal class TsHomeControlPanelViewModel : NativeObject
{
    private void Tell(Action<ITsHomeControlPanelViewModelSink> call) => Core.Post(() => Notify(call));

    public void checkMeetingId(string strMeetingID)
        => Tell(s => { if (Meeting.IsValidId(strMeetingID)) s.showValidMeetingId(); else s.showInvalidMeetingId(); });

    public void joinMeeting(string strMeetingID)
    {
        if (!Meeting.IsValidId(strMeetingID))
            Tell(s => s.showInvalidMeetingId());
        else if (Calls.Busy || !Meeting.Join(strMeetingID, "", false))
            Tell(s => s.showCannotJoinMeeting());
    }

    public void createMeeting() => Meeting.Join(Meeting.NewMeetingId(), "", true);

    public void leaveMeeting()
    {
        if (Meeting.Leave(Ixvalin.ELeaveMeetingReason.K_BY_ACTION))
            Tell(s => s.onLeaveMeeting(true));
    }

    public void startLocalShare() => Meeting.SetSharing(true);

    public void cancelLocalShare() => Meeting.SetSharing(false);

    public void makePhoneCall(string strPhoneNumber) => Calls.Dial(strPhoneNumber);

    public void endPhoeCall() => Calls.HangUp();

    public List<IJoinNowEvent> getCardViewEventList() => Calendar.Cards();

    /// <summary>A card shows its join button until its meeting ends.</summary>
    public EJoinAction getJoinActionByEvent(IJoinNowEvent @event)
        => @event != null && @event.getEndTime() > Calendar.Now && @event.getConferenceData().Length > 0 ? EJoinAction.EJoinActionShow : EJoinAction.NONE;

    public void joinScheduleList(IJoinNowEvent @event)
    {
        if (Calendar.Find(@event?.getEventIdentifier()) is not { } e || !Calendar.Join(e))
            Tell(s => s.showCannotJoinMeeting());
    }
}

/// <summary>
/// The QR join code: once the feature flag (smart_qr_join) and the room's setting (initially
/// smart_qr_join_enabled) are on, the room advertises a random rid that phones scan to join.
/// </summary>
[NativeBehaviour(typeof(Ixvalin.IBleQrController))]
internal class BleQrController : NativeObject
{
    private static readonly string s_rid = Guid.NewGuid().ToString("N");
    private static bool? s_enabled;

    private bool Advertising => isSmartQrJoinFeatureEnabled() && isSmartQrJoinEnabled();

    public void initialize() => Core.Post(() => { if (Advertising) Notify<Ixvalin.IBleQrControllerDelegate>(d => d.onBleQrRidReady(s_rid)); });

    public bool isSmartQrJoinFeatureEnabled() => RoomsFeatureFlagController.IsOn("smart_qr_join");

    public bool isSmartQrJoinEnabled() => s_enabled ?? RoomsFeatureFlagController.IsOn("smart_qr_join_enabled");

    public void setSmartQrJoinEnabled(bool enabled)
    {
        if (isSmartQrJoinEnabled() == enabled)
            return;
        s_enabled = enabled;
        Core.Post(() => Broadcast<Ixvalin.IBleQrControllerDelegate>(d =>
        {
            d.onSmartQrJoinEnabledChanged(enabled);
            d.onBleQrRidReady(getBleQrRid());
        }));
    }

    public string getBleQrRid() => Advertising ? s_rid : "";
}

[NativeBehaviour(typeof(IRoomHostPairingCodeViewModel))]
internal class RoomHostPairingCodeViewModel : NativeObject
{
    /// <summary>The code that controllers nearby pair with; empty until the first init.</summary>
    internal static string PacCode { get; private set; } = "";

    /// <summary>Each init issues the room a new code and reports it to every pairing code view.</summary>
    public void init()
    {
        string code = PacCode = Account.NewCode(6);
        Core.Post(() => Broadcast<IRoomHostPairingCodeViewModelSink>(s => s.onPACPairingCodeUpdated(code)));
    }

    public string getPACPairingCode() => PacCode;

    public string getAirplayPairingCode() => WirelessSharing.Code;

    /// <summary>The account's feature code for AirPlay outside meetings (flags.json).</summary>
    public bool enableOutOfMeetingAirplayFC() => RoomsFeatureFlagController.IsOn("out_of_meeting_airplay");
}

/// <summary>
/// The room's wireless sharing (AirPlay) server: while it runs, senders enter its code, which the
/// pairing code views are told; stopped, the code is empty.
/// </summary>
[NativeBehaviour(typeof(INativeWirelessSharing))]
internal class WirelessSharing : NativeObject
{
    private static readonly object s_lock = new();

    internal static string Code { get; private set; } = "";

    public bool startServer(Ixvalin.WirelessSharingType type, bool support4K) => Run(true);

    public bool stopServer(Ixvalin.WirelessSharingType type) => Run(false);

    private static bool Run(bool on)
    {
        string code;
        lock (s_lock)
        {
            if (Code.Length > 0 == on)
                return true;
            code = Code = on ? Random.Shared.Next(10000).ToString("D4") : "";
        }
        Core.Post(() => Broadcast<IRoomHostPairingCodeViewModelSink>(s => s.onAirplayPairingCodeUpdated(code)));
        return true;
    }
}

/// <summary>
/// The share guide of the asked tab, with the room's meeting (while one runs), its pairing code
/// and, while the wireless sharing server runs, its code; home shows it out of meetings.
/// </summary>
[NativeBehaviour(typeof(Ixvalin.IShareActionUiController))]
internal class ShareActionUiController : NativeObject
{
    public void showShareGuide(Ixvalin.EShareGuideTab tab) => Core.Post(() =>
    {
        bool hdmi = tab is Ixvalin.EShareGuideTab.HDMI or Ixvalin.EShareGuideTab.Share, camera = tab == Ixvalin.EShareGuideTab.CAMERA;
        string wireless = WirelessSharing.Code, pac = RoomHostPairingCodeViewModel.PacCode;
        bool isTab = hdmi || wireless.Length > 0;
        if (Meeting.InMeeting)
        {
            InmeetingShareGuideType type = hdmi ? InmeetingShareGuideType.HDMISHARING : camera ? InmeetingShareGuideType.CAMERAPREVIEW
                : tab == Ixvalin.EShareGuideTab.WIRELESS ? InmeetingShareGuideType.WIRELESS : InmeetingShareGuideType.DESKTOPWITHPAIRCODE;
            bool preview = camera && TsInMeetingControlPanelViewModel.HasDevice("camera");
            Broadcast<IInmeetingViewModelSink>(s => s.onShowShareGuide(Meeting.Id, pac, isTab, preview, type, Meeting.Password, hdmi, wireless.Length > 0, wireless));
        }
        else
        {
            ShareGuideType type = hdmi ? ShareGuideType.HDMISHARING : camera ? ShareGuideType.Camera
                : tab == Ixvalin.EShareGuideTab.WIRELESS ? ShareGuideType.WIRELESS : ShareGuideType.DESKTOPWITHPAIRCODE;
            Broadcast<IRoomHomeViewModelSink>(s => s.onShowShareGuide("", pac, isTab, type, "", hdmi, wireless.Length > 0, wireless));
        }
    });

    public void closeShareGuide() => Core.Post(() =>
    {
        Broadcast<IRoomHomeViewModelSink>(s => s.onHideShareGuide());
        Broadcast<IInmeetingViewModelSink>(s => s.onHideShareGuide());
    });
}

/// <summary>The camera preview runs on the room's camera (ROOMSHOST_DEVICES); without one it stays off.</summary>
[NativeBehaviour(typeof(IShareCameraPreviewViewModel))]
internal class ShareCameraPreviewViewModel : NativeObject
{
    private bool _on;

    public void startCameraPreview() => Preview(TsInMeetingControlPanelViewModel.HasDevice("camera"));

    public void stopCameraPreview() => Preview(false);

    private void Preview(bool on)
    {
        if (_on == on)
            return;
        _on = on;
        Core.Post(() => Notify<IShareCameraPreviewViewModelSink>(s => s.onVideoStateUpdated(on)));
    }
}
