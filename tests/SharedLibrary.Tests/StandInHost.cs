/*
 * Starts StandIn in-process with fixed broker credentials and account A-1 on a port the system
 * picks, and returns the app with its address.
 */
using ApiStandIn;
using Microsoft.AspNetCore.Builder;

namespace SharedLibrary.Tests;

/// <summary>
/// Starts the stand-in in-process on 127.0.0.1 with a free port.
/// </summary>
internal static class StandInHost
{
    public const string ApiKey = "test-key";
    public const string Identifier = "trader@example.com";
    public const string Password = "secret";

    public static async Task<(WebApplication App, string Url)> StartAsync(StandInData? data = null)
    {
        // Passing an empty StandInData when none is given keeps Build from reading a --data file.
        var app = StandIn.Build(
        [
            "--urls", "http://127.0.0.1:0", "--Logging:LogLevel:Default", "Warning",
            "--Broker:ApiKey", ApiKey, "--Broker:Identifier", Identifier, "--Broker:Password", Password,
            "--Broker:AccountId", "A-1", "--Broker:Currency", "USD"
        ], data ?? new StandInData());
        await app.StartAsync();
        // Read after StartAsync, so the port is the bound one, not 0.
        return (app, app.Urls.First());
    }
}
