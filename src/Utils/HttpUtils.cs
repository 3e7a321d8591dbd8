/*
 * Generic JSON helpers for GET, POST and PUT, where each call creates and disposes its own
 * HttpClient. Get and the two-type Post return a deserialized body only on status 200 and default
 * otherwise, letting exceptions reach the caller. The one-type Post and Put only log the status
 * and swallow exceptions, so a caller cannot tell whether they succeeded.
 */
using System.Net.Http.Headers;
using System.Net.Http.Json;
using System.Text.Json;

namespace SharedLibrary.Utils;

public class HttpUtils
{
    public static readonly Serilog.ILogger Logger = Serilog.Log.ForContext<HttpUtils>();

    /// <summary>
    /// Any status other than 200, including other 2xx codes, returns default.
    /// </summary>
    public static async Task<T?> Get<T>(string uri)
    {
        Logger.Verbose("Get|> uri:" + uri);

        using var client = new HttpClient();

        using var response = await client.GetAsync(uri);

        Logger.Verbose($"response code:{response.StatusCode}");

        if (response.StatusCode == System.Net.HttpStatusCode.OK)
        {
            return await response.Content.ReadFromJsonAsync<T>();
        }
        return default;
    }

    /// <summary>
    /// The status code is only logged; neither a non-success response nor a thrown exception
    /// reaches the caller.
    /// </summary>
    public static async Task Post<T>(T model, string uri)
    {
        try
        {
            using var client = new HttpClient();

            Logger.Verbose("Post|> uri:" + uri);

            var js = System.Text.Json.JsonSerializer.Serialize<T>(model);

            var json = new StringContent(js, System.Text.Encoding.UTF8);
            json.Headers.ContentType = new MediaTypeHeaderValue("application/json");

            using var httpResp = await client.PostAsync(uri, json);

            Logger.Verbose($"Post<| retcode:{httpResp.StatusCode}");
        }
        catch (Exception ex)
        {
            Logger.Error(ex, ex.Message);
        }
    }

    
    public static async Task Put<T>(T model, string uri)
    {
        try
        {
            using var client = new HttpClient();

            Logger.Verbose("Put|> uri:" + uri);

            var js = System.Text.Json.JsonSerializer.Serialize<T>(model);

            var json = new StringContent(js, System.Text.Encoding.UTF8);
            json.Headers.ContentType = new MediaTypeHeaderValue("application/json");

            using var httpResp = await client.PutAsync(uri, json);

            Logger.Verbose($"Put<| retcode:{httpResp.StatusCode}");
        }
        catch (Exception ex)
        {
            Logger.Error(ex, ex.Message);
        }
    }

    /// <summary>
    /// T appears only in the return type, so callers must give both type arguments explicitly. The
    /// argument order is uri then data, the reverse of the one-type Post. A non-200 response body
    /// is read and logged before default is returned.
    /// </summary>
    public static async Task<T?> Post<T, U>(string uri, U data)
    {
        using var client = new HttpClient();

        Logger.Debug("Post|> uri:" + uri);

        string jsonString = JsonSerializer.Serialize(data);
        Logger.Debug($"json:{jsonString}");

        var content = new StringContent(jsonString, System.Text.Encoding.UTF8);
        content.Headers.ContentType = new MediaTypeHeaderValue("application/json");

        using var httpReq = new HttpRequestMessage()
        {
            RequestUri = new Uri(uri),
            Content = content,
            Method = HttpMethod.Post,

        };

        using var httpResp = await client.SendAsync(httpReq);

        Logger.Debug($"StatusCode:{httpResp.StatusCode}");

        if (httpResp.StatusCode == System.Net.HttpStatusCode.OK)
        {
            // The body buffer is sized from the stream length and filled by one read before UTF-8
            // decoding.
            using var ms = httpResp.Content.ReadAsStream();

            byte[] buffer = new byte[ms.Length];
            await ms.ReadAsync(buffer);

            var str = System.Text.Encoding.UTF8.GetString(buffer);

            Logger.Debug($"Post<| response:{str} length:{ms.Length}");

            return JsonSerializer.Deserialize<T>(str);
        }
        else
        {
            var str = await httpResp.Content.ReadAsStringAsync();
            Logger.Debug($"Post<| StatusCode:{httpResp.StatusCode} content:{str}");

            return default;
        }
    }
}
