// Stands in for the native meeting core, which cannot be had: what the home screen asks of it
// (the touch panel's join by number, calendar cards and phone calls; the room's QR join code).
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
