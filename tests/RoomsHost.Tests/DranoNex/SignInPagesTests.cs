using System.Net;
using Ixvalin;
using Ixvalin.Controllers;
using Ixvalin.ViewModels;
using RoomsHost.Utils;
using SignInPages;
using Xunit;

namespace RoomsHost.Tests.DranoNex;

[Collection("NativeCore")]
public class SignInPagesTests
{
    private static readonly HttpClient Client = new HttpClient(new HttpClientHandler { AllowAutoRedirect = false });

    private static Task<HttpResponseMessage> Submit(PagesServer server, string page, params (string, string)[] fields)
        => Client.PostAsync($"{server.BaseUrl}/{page}", new FormUrlEncodedContent(fields.Select(f => KeyValuePair.Create(f.Item1, f.Item2))));

    [Fact]
    public async Task SignInRedirectsWithACodeThatLoginViaAuthcodeTakes()
    {
        using var server = new PagesServer();
        using var viewModel = new RoomAdminViewModel();
        using var controller = new ApplicationController();
        var results = new Calls<ESignInoutErrorCode>();
        viewModel.OnRoomadminSigninSuccess += () => results.Add(ESignInoutErrorCode.NO_ERROR_CODE);
        viewModel.OnRoomadminSigninError += results.Add;
        var redirect = controller.getRedirectUri();

        var response = await Submit(server, "signin", ("email", "admin@example.com"), ("password", "secret"), ("redirect_uri", redirect));

        Assert.Equal(HttpStatusCode.Redirect, response.StatusCode);
        var location = response.Headers.Location;
        Assert.StartsWith(redirect + "?code=", location.ToString());
        // As BaseSigninController.ValidateUri reads it: only the redirect, not the pages, is on the redirect's host.
        Assert.NotEqual(new Uri(server.BaseUrl).Host, location.Host);
        viewModel.loginViaAuthcode(location.ParseQueryString()["code"], null, null);
        Assert.Equal(ESignInoutErrorCode.NO_ERROR_CODE, results.Next());
    }

    [Fact]
    public async Task AnEmptyActivationCodeShowsTheFormAgainWithoutRedirect()
    {
        using var server = new PagesServer();

        var response = await Submit(server, "activate", ("code", " "), ("redirect_uri", server.BaseUrl + "/callback"));

        Assert.Equal(HttpStatusCode.OK, response.StatusCode);
        Assert.Null(response.Headers.Location);
        Assert.Contains("Fill in every field.", await response.Content.ReadAsStringAsync());
    }
}
