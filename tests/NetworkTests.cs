/*
 * Answers every HTTP request through a loopback listener set as the default proxy, replying with
 * whatever the current reply function builds for the requested URL. Tests swap reply between
 * awaits to feed NetworkManager success, fallback and failure responses.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Xunit;

/// <summary>A local HTTP server set as the proxy, so no test reaches the network.</summary>
public sealed class NetworkTests : IDisposable
{
    /// <summary>
    /// Port 0 lets the system choose a free port, which is read back after Start to build the proxy
    /// address.
    /// </summary>
    readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
    Func<string, string> reply;

    public NetworkTests()
    {
        listener.Start();
        WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port);
        Task.Run(Serve);
    }

    async Task Serve()
    {
        while (true)
        {
            using (TcpClient client = await listener.AcceptTcpClientAsync())
            {
                var stream = client.GetStream();
                var reader = new StreamReader(stream);
                // Through a proxy the request line carries the absolute URL, so its second token
                // is enough for reply to choose by host.
                string url = (await reader.ReadLineAsync()).Split(' ')[1];
                // Headers are read up to the blank line and discarded; any request body is not
                // read.
                while (!string.IsNullOrEmpty(await reader.ReadLineAsync())) { }
                await stream.WriteAsync(Encoding.UTF8.GetBytes(reply(url)));
            }
        }
    }

    /// <summary>
    /// Content-Length counts UTF-8 bytes, not characters. Connection: close marks the socket's end
    /// as the response's end.
    /// </summary>
    static string Http(int status, string body, string header = "")
        => $"HTTP/1.1 {status} X\r\n{header}Content-Length: {Encoding.UTF8.GetByteCount(body)}\r\nConnection: close\r\n\r\n{body}";

    public void Dispose() => listener.Stop();

    [Fact]
    public async Task TimeIpAndCountryCodeComeFromTheWebServices()
    {
        reply = url => url.Contains("microsoft") ? Http(200, "", "Date: Mon, 14 Dec 2026 10:00:00 GMT\r\n")
            : url.Contains("icanhazip") ? Http(200, "203.0.113.7\n")
            : Http(200, "<query><status>success</status><country>Japan</country><countryCode>JP</countryCode></query>");
        Assert.Equal(new DateTime(2026, 12, 14, 10, 0, 0), (await NetworkManager.GetTimeAsync()).ToUniversalTime());
        Assert.Equal("203.0.113.7\n", await NetworkManager.GetIP());
        Assert.Equal("JP", await NetworkManager.GetLocationCode("203.0.113.7"));
    }

    [Fact]
    public async Task TimeFallsBackToTheSecondServiceAndFailuresGiveEmptyValues()
    {
        // A 203 from the first time service counts as failure, so the second service's millisecond
        // timestamp is used. When both fail, GetTimeAsync gives DateTime.MinValue and GetIP an
        // empty string.
        reply = url => url.Contains("microsoft") ? Http(203, "") : Http(200, "0=1500000000000");
        Assert.Equal(DateTimeOffset.FromUnixTimeMilliseconds(1500000000000).UtcDateTime, (await NetworkManager.GetTimeAsync()).ToUniversalTime());
        reply = url => url.Contains("microsoft") ? Http(203, "") : Http(500, "");
        Assert.Equal(DateTime.MinValue, await NetworkManager.GetTimeAsync());
        reply = url => Http(500, "");
        Assert.Equal(DateTime.MinValue, await NetworkManager.GetTimeAsync());
        Assert.Equal(string.Empty, await NetworkManager.GetIP());
        // A query whose status is fail yields an empty location code.
        reply = url => Http(200, "<query><status>fail</status></query>");
        Assert.Equal(string.Empty, await NetworkManager.GetLocationCode("203.0.113.7"));
    }
}
