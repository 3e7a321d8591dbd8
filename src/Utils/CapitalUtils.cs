/*
 * Handles login against a remote REST API that authenticates with an X-CAP-API-KEY header. One GET
 * fetches an encryption key, EncryptPassword RSA-encrypts a password joined with a timestamp, and
 * a POST creates a session whose tokens come back in response headers. Both requests go through
 * the one static HttpClient, so replacing that property changes all later calls.
 * CapitalCreateSession turns every failure into null, while the key fetch lets network and JSON
 * exceptions propagate.
 */
using SharedLibrary.Dto;
using System.Net.Http.Headers;
using System.Security.Cryptography;
using System.Text.Json;

namespace SharedLibrary.Utils;

public class CapitalUtils
{
    public static readonly Serilog.ILogger Logger = Serilog.Log.ForContext<CapitalUtils>();
    public static HttpClient HttpClient { get; set; } = new HttpClient();
    
    private static string contentType = "application/json";
    public static JsonSerializerOptions jsonSerializerOptions = new JsonSerializerOptions { WriteIndented = true };

    /// <summary>
    /// Returns null for any status other than 200. On 200 the body is read into a buffer sized from
    /// the stream length, decoded as UTF-8 and deserialized.
    /// </summary>
    public static async Task<CapitalEncryptionKey?> CapitalGetEncriptioKey(string uri, string apiKey)
    {
        Logger.Debug($"CapitalGetEncriptioKey|> uri:{uri}");

        var request = new HttpRequestMessage()
        {
            RequestUri = new Uri(uri),
            Method = HttpMethod.Get,

        };
        request.Headers.Add("X-CAP-API-KEY", apiKey);

        var httpResp = await HttpClient.SendAsync(request);

        Logger.Debug($"response code:{httpResp.StatusCode}");

        if (httpResp.StatusCode == System.Net.HttpStatusCode.OK)
        {
            var ms = httpResp.Content.ReadAsStream();

            byte[] buffer = new byte[ms.Length];
            await ms.ReadAsync(buffer);

            var str = System.Text.Encoding.UTF8.GetString(buffer);

            Logger.Debug($"response:{str} length:{ms.Length}");

            return JsonSerializer.Deserialize<CapitalEncryptionKey>(str);

        }
        return null;
    }

    /// <summary>
    /// Imports the base64 key as a DER SubjectPublicKeyInfo public key and encrypts the UTF-8 text
    /// password|timestamp with PKCS#1 v1.5 padding, returning base64. For password abc and
    /// timestamp 42 the plaintext is abc|42. Bad base64 throws FormatException and a malformed key
    /// throws CryptographicException. PKCS#1 v1.5 caps the plaintext at key size minus 11 bytes, so
    /// a 2048-bit key allows 245 bytes.
    /// </summary>
    public static string EncryptPassword(string encryptionKey, long timestamp, string password)
    {
        byte[] data = Convert.FromBase64String(encryptionKey);

        using RSA rsa = RSA.Create();

        int bytesRead;
        rsa.ImportSubjectPublicKeyInfo(data, out bytesRead);

        var ss = password + "|" + timestamp;

        var rawData = System.Text.Encoding.UTF8.GetBytes(ss);

        var encrypted = rsa.Encrypt(rawData, RSAEncryptionPadding.Pkcs1);
        var base64 = Convert.ToBase64String(encrypted);
        return base64;
    }

    /// <summary>
    /// Posts the serialized model as JSON with the API key header. On a 2xx status the session is
    /// built from the JSON body plus the CST and X-SECURITY-TOKEN response headers. A missing
    /// header, a non-success status or any exception is logged and yields null.
    /// </summary>
    public static async Task<Session?> CapitalCreateSession(CapitalSessionRequest model, string uri, string apiKey)
    {
        try
        {
            Logger.Debug($"CapitalCreateSession|> uri:{uri}");

            string jsonString = JsonSerializer.Serialize(model);

            var content = new StringContent(jsonString, System.Text.Encoding.UTF8);
            content.Headers.ContentType = new MediaTypeHeaderValue(contentType);

            var request = new HttpRequestMessage()
            {
                RequestUri = new Uri(uri),
                Content = content,
                Method = HttpMethod.Post,
            };
            request.Headers.Add("X-CAP-API-KEY", apiKey);

            var httpResp = await HttpClient.SendAsync(request);

            if (httpResp.IsSuccessStatusCode)
            {
                var ms = httpResp.Content.ReadAsStream();

                byte[] buffer = new byte[ms.Length];
                await ms.ReadAsync(buffer, 0, buffer.Length);

                var str = System.Text.Encoding.UTF8.GetString(buffer);

                // Both tokens are required, so a success response lacking either one still yields
                // null.
                if (!httpResp.Headers.Contains("CST"))
                {
                    Logger.Warning("Header CST not found in response");
                    return null;
                }

                if (!httpResp.Headers.Contains("X-SECURITY-TOKEN"))
                {
                    Logger.Warning("Header X-SECURITY-TOKEN not found in response");
                    return null;
                }

                var cst = httpResp.Headers.GetValues("CST");
                var xsec = httpResp.Headers.GetValues("X-SECURITY-TOKEN");

                Logger.Verbose("retcode:" + httpResp.StatusCode);
                Logger.Verbose("CapitalCreateSession<| response:" + str + " length:" + ms.Length);

                var session = JsonSerializer.Deserialize<Session>(str);
                // Only the first value of each header is used; the break stops after it.
                foreach (var v in cst)
                {
                    Logger.Verbose("CST received");
                    session!.Cst = v;
                    break;
                }
                foreach (var v in xsec)
                {
                    Logger.Verbose("X-SECURITY-TOKEN received");
                    session!.XSecurityToken = v;
                    break;
                }

                return session;
            }

            Logger.Error($"Response Code:{httpResp.StatusCode}");
            return null;

        }
        catch (Exception err)
        {
            Logger.Error(err, err.Message);
            return null;
        }
    }
}
