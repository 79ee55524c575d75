// Stands in for the native meeting core, which cannot be had: the room's sign-in (pairing with a
// controller, room admin and activation-code sign-in, choosing one of the account's rooms, signing
// out) and the first screen the splash shows for it; the signed-in room's name and digital signage.
using System.Text.RegularExpressions;
using DranoNex;
using Ixvalin;

namespace NativeCore;

/// <summary>One of the account's rooms (rooms.json); a digital signage room holds its media URL.</summary>
internal sealed class AccountRoom : RoomInfo
{
    public string mediaUrl;
}

/// <summary>The room's sign-in state, shared by the sign-in objects.</summary>
internal static class Account
{
    private const string CodeChars = "ABCDEFGHJKLMNPQRSTUVWXYZ23456789";

    public static string PairCode { get; private set; }
    public static bool Paired { get; set; }
    /// <summary>Signed in to the account; a room may not be chosen yet.</summary>
    public static bool SignedIn { get; private set; }
    public static AccountRoom Room { get; private set; }

    /// <summary>The account's rooms (rooms.json).</summary>
    public static List<AccountRoom> Rooms { get; } = Core.Data<List<AccountRoom>>("rooms.json");

    /// <summary>The sign-in page's base, a setting pointing at this machine.</summary>
    public static string SigninUrlBase => Core.Setting("ROOMSHOST_SIGNIN_URL", "http://127.0.0.1:8080/").TrimEnd('/') + "/";

    /// <summary>Where the sign-in pages send the code back to (as ?code=...): the base's port on another
    /// loopback host, since the sign-in view takes every navigation to the redirect's host for the
    /// redirect and cancels it. Nothing serves it: the view cancels the navigation.</summary>
    public static string RedirectUri => new UriBuilder(SigninUrlBase) { Host = "127.0.0.2", Path = "callback" }.Uri.ToString();

    /// <summary>A sign-in page that sends its code back to the redirect URI.</summary>
    public static string PageUrl(string page) => SigninUrlBase + page + "?redirect_uri=" + Uri.EscapeDataString(RedirectUri);

    /// <summary>The room's passcode (a setting); none is asked while it is unset.</summary>
    public static string Passcode => Core.Setting("ROOMSHOST_PASSCODE");

    public static string NewCode(int length) => new(Enumerable.Range(0, length).Select(_ => CodeChars[Random.Shared.Next(CodeChars.Length)]).ToArray());

    public static string NewPairCode() => PairCode = NewCode(8);

    /// <summary>An auth code as the sign-in page hands it back: URL-safe characters, not empty.</summary>
    public static bool IsWellFormed(string code) => code != null && Regex.IsMatch(code, "^[A-Za-z0-9._~-]+$");

    public static void SignIn(AccountRoom room)
    {
        AccountRoom left = Room;
        (SignedIn, Room) = (true, room ?? Room);
        if (room != null)
        {
            RoomApplicationViewModel.RoomChanged(room, left);
            ScreenSaver.Active();
        }
        Splash.Next();
    }

    /// <summary>Signing out leaves any call and unpairs the controller.</summary>
    public static void SignOut()
    {
        Meeting.Leave(ELeaveMeetingReason.K_BY_ACTION);
        AccountRoom left = Room;
        (SignedIn, Room, Paired) = (false, null, false);
        if (left != null)
            RoomApplicationViewModel.RoomChanged(null, left);
        Splash.Next();
    }
}

/// <summary>The screen the splash shows for the sign-in state and the meeting.</summary>
internal static class Splash
{
    public static void Show(IRoomSplashViewModelSink sink)
    {
        if (Account.Room == null && Account.SignedIn)
            sink.onShowSelectRoomUi();
        else if (Account.Room == null)
            sink.onShowPairUi();
        else if (Meeting.InMeeting)
            sink.onShowRecoverMeetingUi();
        else
            sink.onShowHomeUi();
    }

    /// <summary>Moves every splash to the screen the changed state asks for.</summary>
    public static void Next() => Core.Post(() => NativeObject.Broadcast<IRoomSplashViewModelSink>(Show));
}

/// <summary>The signed-in room's name and whether it is a digital signage room.</summary>
internal partial class RoomApplicationViewModel
{
    public string getUserDisplayName() => Account.Room?.displayName ?? "";

    public bool isDigitalSignageOnlyRoom() => Account.Room?.isDigital ?? false;

    public string getDigitalSignageMediaUrl() => Account.Room?.mediaUrl ?? "";

    /// <summary>
    /// A room signing in (room) or out (null) is reported to every application view: its name;
    /// once a room signs in, the features it exchanged; a signage room enters signage mode with its
    /// media URL, and it is left when a signage room goes.
    /// </summary>
    internal static void RoomChanged(AccountRoom room, AccountRoom left) => Core.Post(() => Broadcast<IRoomApplicationViewModelSink>(s =>
    {
        s.onUserDisplayNameUpdated(room?.displayName ?? "");
        if (room != null)
            s.onExchangedFeatureList();
        if (room?.isDigital == true)
            s.onEnterDigtialsignageMode(room.mediaUrl ?? "");
        else if (left?.isDigital == true)
            s.onLeaveDigtialsignageMode();
    }));
}

[NativeBehaviour(typeof(DranoNex.IRoomSplashViewModel))]
internal class RoomSplashViewModel : NativeObject
{
    public void checkNextStep() => Core.Post(() => Notify<IRoomSplashViewModelSink>(Splash.Show));
}

[NativeBehaviour(typeof(IRoomHomeViewModel))]
internal class RoomHomeViewModel : NativeObject
{
    public void logOut() => Account.SignOut();

    public bool isInCall() => Meeting.InMeeting || Calls.Busy;

    public bool isShouldPassCode() => Account.Passcode.Length > 0;

    public void verifyPassCode(string code) => Core.Post(() => Notify<IRoomHomeViewModelSink>(s => s.onVerfyResult(code == Account.Passcode)));
}

[NativeBehaviour(typeof(ITsHomeSettingViewModel))]
internal class TsHomeSettingViewModel : NativeObject
{
    private static bool s_welcomePrompt;

    public void logOut() => Account.SignOut();

    public bool isShouldPassCode() => Account.Passcode.Length > 0;

    public void verifyPassCode(string code, string token)
        => Core.Post(() => Notify<ITsHomeSettingViewModelSink>(s => s.onVerifyPasscodeResult(code == Account.Passcode, token)));

    public bool getWelcomePrompt() => s_welcomePrompt;

    /// <summary>The welcome prompt is the room's setting: every settings view hears of its change.</summary>
    public void setWelcomePrompt(bool ison)
    {
        if (s_welcomePrompt == ison)
            return;
        s_welcomePrompt = ison;
        Core.Post(() => Broadcast<ITsHomeSettingViewModelSink>(s => s.onUpdateWelcomePrompt(ison)));
    }

    public bool getNetworkStatus() => Network.Available;
}

[NativeBehaviour(typeof(IHostPaircodeViewModelController))]
internal class HostPaircodeController : NativeObject
{
    public void requestPairCode()
    {
        string code = Account.NewPairCode();
        Core.Post(() => Notify<IHostPaircodeViewModelControllerDelegate>(d => d.onPairCodeUpdated(code)));
    }

    public bool isPaired() => Account.Paired;
}

/// <summary>The controller's side: it pairs by entering the code the room shows.</summary>
[NativeBehaviour(typeof(IConnectorPaircodeViewModelController))]
internal class ConnectorPaircodeController : NativeObject
{
    public void inputPaircode(string code) => Core.Post(() =>
    {
        bool paired = Account.PairCode != null && string.Equals(code, Account.PairCode, StringComparison.OrdinalIgnoreCase);
        Account.Paired |= paired;
        Notify<IConnectorPaircodeViewModelControllerDelegate>(d => d.onPaired(paired));
        if (paired)
            Broadcast<IHostPaircodeViewModelControllerDelegate>(d => d.onPaired());
    });

    public bool isPaired() => Account.Paired;
}

[NativeBehaviour(typeof(IRoomAdminViewModelController))]
internal class RoomAdminController : NativeObject
{
    public void requestSigninUrl()
        => Core.Post(() => Notify<IRoomAdminViewModelControllerDelegate>(d => d.onAdminSignInUrlUpdate(Account.PageUrl("signin"))));

    public void loginViaAuthcode(string code, string externDiscoveryUri, string tokenUri) => Core.Post(() =>
    {
        if (!Account.IsWellFormed(code))
            Notify<IRoomAdminViewModelControllerDelegate>(d => d.onRoomadminSigninError(ESignInoutErrorCode.INVALID_GRANT));
        else
        {
            Account.SignIn(null);
            Notify<IRoomAdminViewModelControllerDelegate>(d => d.onRoomadminSigninSuccess());
        }
    });
}

[NativeBehaviour(typeof(IActivationCodeViewModelController))]
internal class ActivationCodeController : NativeObject
{
    public void requestSigninUrl()
        => Core.Post(() => Notify<IActivationCodeViewModelControllerDelegate>(d => d.onActiveCodeUrlUpdate(Account.PageUrl("activate"))));

    public void loginViaAuthcode(string code, string externDiscoveryUri, string tokenUri) => Core.Post(() =>
    {
        if (!Account.IsWellFormed(code))
        {
            Notify<IActivationCodeViewModelControllerDelegate>(d => d.onSigninError(ESignInoutErrorCode.INVALID_GRANT));
            return;
        }
        Notify<IActivationCodeViewModelControllerDelegate>(d => d.onSigninProcess());
        Account.SignIn(Account.Rooms.FirstOrDefault());
        Notify<IActivationCodeViewModelControllerDelegate>(d => d.onSigninSuccess());
    });
}

[NativeBehaviour(typeof(ISelectRoomViewModelController))]
internal class SelectRoomController : NativeObject
{
    public void loadRoomList(string pattern) => Core.Post(() =>
    {
        List<RoomInfo> rooms = Account.Rooms.Where(r => string.IsNullOrEmpty(pattern) || r.displayName.Contains(pattern, StringComparison.OrdinalIgnoreCase)).ToList<RoomInfo>();
        Notify<ISelectRoomViewModelControllerDelegate>(d => d.onRoomListUpdated(rooms));
    });

    public void loginViaRoomExtensionId(long extensionid) => Core.Post(() =>
    {
        AccountRoom room = Account.Rooms.FirstOrDefault(r => r.id == extensionid);
        if (room == null)
        {
            Notify<ISelectRoomViewModelControllerDelegate>(d => d.onSigninError(ESignInoutErrorCode.EXTENSION_NOT_FOUND));
            return;
        }
        Notify<ISelectRoomViewModelControllerDelegate>(d => d.onSigninProcess());
        Banners.Show(BeldavoEventName.SignInLoading, true);
        Account.SignIn(room);
        Banners.Show(BeldavoEventName.SignInLoading, false);
        Notify<ISelectRoomViewModelControllerDelegate>(d => d.onSigninSuccess());
    });

    public void roomAdminSignOut() => Core.Post(() =>
    {
        Account.SignOut();
        Notify<ISelectRoomViewModelControllerDelegate>(d => d.onRoomAdminSignoutSuccess());
    });
}
