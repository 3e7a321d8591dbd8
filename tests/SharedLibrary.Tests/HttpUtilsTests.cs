/*
 * Runs a raw TCP listener that reads one HTTP request, answers "[]" with keep-alive left on, then
 * watches whether the client hangs up; each HttpUtils verb must make it do so.
 */
using System.Net;
using System.Net.Sockets;
using System.Text;
using SharedLibrary.Utils;

namespace SharedLibrary.Tests;

public class HttpUtilsTests
{
    /// <summary>
    /// Answers one keep-alive request with "[]" and tells whether the client closed the connection
    /// within a few seconds of the call's end.
    /// </summary>
    private static async Task<bool> ClientClosesConnection(Func<string, Task> call)
    {
        // Port 0 lets the system pick a free port, which is then read back from LocalEndpoint.
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        try
        {
            var url = $"http://127.0.0.1:{((IPEndPoint)listener.LocalEndpoint).Port}/api/x";
            var server = Task.Run(async () =>
            {
                using var socket = await listener.AcceptSocketAsync();
                var buffer = new byte[8192];
                var request = "";
                // Reads until the blank line that ends the headers, joining a request that arrives
                // in several packets.
                while (!request.Contains("\r\n\r\n"))
                {
                    request += Encoding.ASCII.GetString(buffer, 0, await socket.ReceiveAsync(buffer));
                }
                var length = request.Split("\r\n").FirstOrDefault(l => l.StartsWith("Content-Length:", StringComparison.OrdinalIgnoreCase));
                var body = request[(request.IndexOf("\r\n\r\n") + 4)..].Length;
                // Drains the rest of the body: [15..] cuts off "Content-Length:", and int.Parse
                // allows the space after it, so Content-Length 7 with 3 body bytes already read
                // leaves 4.
                for (var left = length == null ? 0 : int.Parse(length[15..]) - body; left > 0;)
                {
                    left -= await socket.ReceiveAsync(buffer);
                }
                // HTTP/1.1 without a Connection: close header keeps the connection open by
                // default, so a close can only come from the client.
                await socket.SendAsync(Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Type: application/json\r\nContent-Length: 2\r\n\r\n[]"));
                using var wait = new CancellationTokenSource(TimeSpan.FromSeconds(5));
                try
                {
                    // ReceiveAsync returning 0 means the peer shut the connection; no close within
                    // five seconds counts as false.
                    return await socket.ReceiveAsync(buffer, wait.Token) == 0;
                }
                catch (OperationCanceledException)
                {
                    return false;
                }
            });
            await call(url);
            return await server;
        }
        finally
        {
            listener.Stop();
        }
    }

    [Fact]
    public async Task EachCallClosesItsConnection()
    {
        Assert.True(await ClientClosesConnection(url => HttpUtils.Get<List<int>>(url)));
        Assert.True(await ClientClosesConnection(url => HttpUtils.Post(new { A = 1 }, url)));
        Assert.True(await ClientClosesConnection(url => HttpUtils.Put(new { A = 1 }, url)));
        Assert.True(await ClientClosesConnection(url => HttpUtils.Post<List<int>, object>(url, new { A = 1 })));
    }
}
