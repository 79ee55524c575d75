using Ixvalin;
using Ixvalin.ViewModels;
using RoomsHost.Common.UIControllers;
using RoomsHost.Tests.Common;
using RoomsHost.Tests.DranoNex;
using RoomsHost.UIController;
using RoomsHost.ViewModels.SelectRoom;
using Xunit;

namespace RoomsHost.Tests.App.Services;

/// <summary>
/// The sign-in controllers and the sign-in screens' view models hold WPF views; their work is
/// followed through the view models they call.
/// </summary>
[Collection("NativeCore")]
public class SignInTests
{
    public SignInTests() => TestLog.Ensure();

    /// <summary>
    /// What the select room screen does: its first load lists the account's rooms, and the room
    /// chosen (a SelectRoomItem) signs in by its extension ID.
    /// </summary>
    internal static RoomInfo SignInRoom(bool signage)
    {
        using var selectRoom = new UISelectRoomViewModel();
        var lists = new Calls<List<RoomInfo>>();
        var signedIn = new Calls<bool>();
        selectRoom.OnRoomListUpdated += lists.Add;
        selectRoom.OnSigninSuccess += () => signedIn.Add(true);
        selectRoom.OnSigninError += _ => signedIn.Add(false);

        selectRoom.loadRoomList("");
        RoomInfo room = lists.Next().First(r => new SelectRoomItem(r).IsDigitalSignageRoom == signage);
        selectRoom.loginViaRoomExtensionId(new SelectRoomItem(room).ExtensionId);
        Assert.True(signedIn.Next());
        return room;
    }

    [Fact]
    public void ARoomChosenFromTheAccountsListSignsIn() => SignInRoom(signage: false);

    [Fact]
    public void TheAccountPageIsAskedForAndTheCodeItHandsBackSignsTheAdminIn()
    {
        using var admin = new RoomAdminViewModel();
        var urls = new Calls<string>();
        var signedIn = new Calls<bool>();
        admin.OnAdminSignInUrlUpdate += urls.Add;
        admin.OnRoomadminSigninSuccess += () => signedIn.Add(true);
        admin.OnRoomadminSigninError += _ => signedIn.Add(false);

        // SigninAccountController loads the page, then hands on the code of its redirect.
        admin.requestSigninUrl();
        Assert.NotEmpty(urls.Next());
        admin.loginViaAuthcode("4F2A9C0D7E", null, null);
        Assert.True(signedIn.Next());
    }

    [Fact]
    public void TheActivationPageIsAskedForAndTheCodeTypedSignsTheRoomIn()
    {
        using var activation = new ActivationCodeViewModel();
        var urls = new Calls<string>();
        var signedIn = new Calls<bool>();
        activation.OnActiveCodeUrlUpdate += urls.Add;
        activation.OnSigninSuccess += () => signedIn.Add(true);
        activation.OnSigninError += _ => signedIn.Add(false);

        // ActivationCodeSignInController loads the page, then hands on the code typed into it.
        activation.requestSigninUrl();
        Assert.NotEmpty(urls.Next());
        activation.loginViaAuthcode("K7PQ2M", null, null);
        Assert.True(signedIn.Next());
    }

    [Fact]
    public void EveryMonitorsSplashMovesToHomeWhenARoomSignsIn()
    {
        using var main = new UIRoomSplashViewModel();
        using var second = new UIRoomSplashViewModel();
        var mainHome = new Calls<bool>();
        var secondHome = new Calls<bool>();
        main.OnShowHomeUi += () => mainHome.Add(true);
        second.OnShowHomeUi += () => secondHome.Add(true);

        SignInRoom(signage: false);
        Assert.True(mainHome.Next());
        Assert.True(secondHome.Next());
    }

    [Fact]
    public void TheRoomsPasscodeLetsTheHomeSignOutToPairing()
    {
        using var home = new UIRoomHomeViewModel();
        using var splash = new UIRoomSplashViewModel();
        var verified = new Calls<bool>();
        var pairing = new Calls<bool>();
        home.OnVerfyResult += verified.Add;
        splash.OnShowPairUi += () => pairing.Add(true);
        Environment.SetEnvironmentVariable("ROOMSHOST_PASSCODE", "2468");
        try
        {
            // The passcode panel's entry (PasscodeManager), then HomeBaseViewModel.LogOut.
            home.verifyPassCode("2468");
            Assert.True(verified.Next());
            home.logOut();
            Assert.True(pairing.Next());
        }
        finally
        {
            Environment.SetEnvironmentVariable("ROOMSHOST_PASSCODE", null);
        }
    }
}
