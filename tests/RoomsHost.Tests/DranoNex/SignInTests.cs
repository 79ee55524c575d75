using Ixvalin;
using Ixvalin.ViewModels;
using Xunit;

namespace RoomsHost.Tests.DranoNex;

[Collection("NativeCore")]
public class SignInTests
{
    [Fact]
    public void PairCodeComesThroughTheDelegateAndPairingFollowsIt()
    {
        using var viewModel = new HostPaircodeViewModel();
        var codes = new Calls<string>();
        var paired = new Calls<bool>();
        viewModel.OnPairCodeUpdated += codes.Add;
        viewModel.OnPaired += () => paired.Add(true);

        viewModel.requestPairCode();
        string code = codes.Next();
        Assert.Matches("^[A-Z0-9]{8}$", code);
        Assert.False(viewModel.isPaired());

        // The controller enters the code the room shows.
        IViewModelControllerFactory.getInstance().createConnectorPaircodeViewModelController().inputPaircode(code);
        Assert.True(paired.Next());
        Assert.True(viewModel.isPaired());
    }

    [Fact]
    public void RoomAdminSignsInWithAWellFormedCodeAndFailsWithAnEmptyOne()
    {
        using var viewModel = new RoomAdminViewModel();
        var urls = new Calls<string>();
        var results = new Calls<ESignInoutErrorCode>();
        viewModel.OnAdminSignInUrlUpdate += urls.Add;
        viewModel.OnRoomadminSigninSuccess += () => results.Add(ESignInoutErrorCode.NO_ERROR_CODE);
        viewModel.OnRoomadminSigninError += results.Add;

        viewModel.requestSigninUrl();
        Assert.True(new Uri(urls.Next()).IsLoopback);
        viewModel.loginViaAuthcode("", "", "");
        Assert.Equal(ESignInoutErrorCode.INVALID_GRANT, results.Next());
        viewModel.loginViaAuthcode("Xa9-2bQ", "", "");
        Assert.Equal(ESignInoutErrorCode.NO_ERROR_CODE, results.Next());
    }

    [Fact]
    public void ActivationCodeSignsInWithAWellFormedCodeAndFailsWithAnEmptyOne()
    {
        using var viewModel = new ActivationCodeViewModel();
        var urls = new Calls<string>();
        var results = new Calls<ESignInoutErrorCode>();
        viewModel.OnActiveCodeUrlUpdate += urls.Add;
        viewModel.OnSigninSuccess += () => results.Add(ESignInoutErrorCode.NO_ERROR_CODE);
        viewModel.OnSigninError += results.Add;

        viewModel.requestSigninUrl();
        Assert.True(new Uri(urls.Next()).IsLoopback);
        viewModel.loginViaAuthcode(null, "", "");
        Assert.Equal(ESignInoutErrorCode.INVALID_GRANT, results.Next());
        viewModel.loginViaAuthcode("K7PQ2M", "", "");
        Assert.Equal(ESignInoutErrorCode.NO_ERROR_CODE, results.Next());
    }

    [Fact]
    public void SelectRoomListsTheMatchingRoomsAndSignsInToTheChosenOne()
    {
        using var viewModel = new SelectRoomViewModel();
        var lists = new Calls<List<RoomInfo>>();
        var results = new Calls<ESignInoutErrorCode>();
        viewModel.OnRoomListUpdated += lists.Add;
        viewModel.OnSigninSuccess += () => results.Add(ESignInoutErrorCode.NO_ERROR_CODE);
        viewModel.OnSigninError += results.Add;

        viewModel.loadRoomList("huddle");
        List<RoomInfo> rooms = lists.Next();
        Assert.NotEmpty(rooms);
        Assert.All(rooms, r => Assert.Contains("huddle", r.displayName, StringComparison.OrdinalIgnoreCase));
        viewModel.loadRoomList("");
        Assert.True(lists.Next().Count > rooms.Count);

        viewModel.loginViaRoomExtensionId(-1);
        Assert.Equal(ESignInoutErrorCode.EXTENSION_NOT_FOUND, results.Next());
        viewModel.loginViaRoomExtensionId(rooms[0].id);
        Assert.Equal(ESignInoutErrorCode.NO_ERROR_CODE, results.Next());
    }
}
