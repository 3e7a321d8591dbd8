// Stand-in for the broker's session API, a sign-in service: it hands out the public half of an
// RSA key pair made at start and opens a session for the one API key, identifier and password
// that it was started with. It is no broker: the session is made from its settings.
using SharedLibrary.Dto;
using System.Security.Cryptography;

namespace ApiStandIn;

public static class BrokerRoutes
{
    public static void Map(WebApplication app, IConfiguration broker)
    {
        var rsa = RSA.Create(2048);
        long timeStamp = 0;

        app.MapGet("/api/v1/session/encryptionKey", (HttpRequest request) =>
        {
            if (request.Headers["X-CAP-API-KEY"] != broker["ApiKey"])
            {
                return Results.Unauthorized();
            }
            timeStamp = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
            return Results.Ok(new CapitalEncryptionKey
            {
                EncryptionKey = Convert.ToBase64String(rsa.ExportSubjectPublicKeyInfo()),
                TimeStamp = timeStamp
            });
        });

        app.MapPost("/api/v1/session", (HttpRequest request, HttpResponse response, CapitalSessionRequest session) =>
        {
            if (request.Headers["X-CAP-API-KEY"] != broker["ApiKey"]
                || session.Identifier != broker["Identifier"]
                || Decrypt(rsa, session.Password) != $"{broker["Password"]}|{timeStamp}")
            {
                return Results.Unauthorized();
            }
            response.Headers["CST"] = Convert.ToHexString(RandomNumberGenerator.GetBytes(16));
            response.Headers["X-SECURITY-TOKEN"] = Convert.ToHexString(RandomNumberGenerator.GetBytes(16));
            return Results.Ok(new Session
            {
                CurrentAccountId = broker["AccountId"]!,
                CurrencyIsoCode = broker["Currency"]!
            });
        });
    }

    private static string? Decrypt(RSA rsa, string password)
    {
        try
        {
            return System.Text.Encoding.UTF8.GetString(rsa.Decrypt(Convert.FromBase64String(password), RSAEncryptionPadding.Pkcs1));
        }
        catch (FormatException)
        {
            return null;
        }
        catch (CryptographicException)
        {
            return null;
        }
    }
}
