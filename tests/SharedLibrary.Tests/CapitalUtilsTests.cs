/*
 * Drives CapitalUtils' sign-in and HttpUtils.Get against a StandIn host started in-process, with
 * fresh, empty data for each test.
 */
using SharedLibrary.Dto;
using SharedLibrary.Utils;

namespace SharedLibrary.Tests;

public class CapitalUtilsTests
{
    private static async Task<Session?> SignIn(string url, string password)
    {
        // BrokerRoutes checks the decrypted password against the timestamp of its latest key
        // request, so the key fetch must come directly before the session call.
        var key = await CapitalUtils.CapitalGetEncriptioKey(url + "/api/v1/session/encryptionKey", StandInHost.ApiKey);
        var request = new CapitalSessionRequest
        {
            Identifier = StandInHost.Identifier,
            Password = CapitalUtils.EncryptPassword(key!.EncryptionKey, key.TimeStamp, password),
            EncryptedPassword = true
        };
        return await CapitalUtils.CapitalCreateSession(request, url + "/api/v1/session", StandInHost.ApiKey);
    }

    [Fact]
    public async Task SignInGivesSessionWithBothTokens()
    {
        var (app, url) = await StandInHost.StartAsync();
        await using var _ = app;

        var session = await SignIn(url, StandInHost.Password);

        Assert.NotNull(session);
        Assert.Equal("A-1", session.CurrentAccountId);
        Assert.False(string.IsNullOrEmpty(session.Cst));
        Assert.False(string.IsNullOrEmpty(session.XSecurityToken));
        // A wrong password comes back as null, not as an exception.
        Assert.Null(await SignIn(url, "wrong"));
    }

    [Fact]
    public async Task HttpGetGivesDefaultOnNotFound()
    {
        var (app, url) = await StandInHost.StartAsync();
        await using var _ = app;

        // The host starts with no strategies, so the route answers 404 and Get is expected to give
        // null.
        Assert.Null(await HttpUtils.Get<Data.Entities.Strategy>(url + "/api/strategy/get-strategy?day=20250106&Symbol=SPX&type=1"));
    }
}
