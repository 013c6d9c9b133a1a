using System.Net;
using System.Net.Sockets;
using Xunit;

namespace FsaDataRecorderStyx.Tests.TelvedorCommon;

/// <summary>
/// The Telvedor parts read their files relative to the working directory (Styles/, i18n/,
/// ProductConfiguration/); the classes that write them there run one after another.
/// </summary>
[CollectionDefinition(Name)]
public class WorkingDirectoryCollection
{
    public const string Name = "Telvedor working directory";
}

internal static class TestSupport
{
    public static int FreeTcpPort()
    {
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        var port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        return port;
    }

    public static async Task WaitUntil(Func<bool> condition, int timeoutMs = 5000)
    {
        var deadline = DateTime.UtcNow.AddMilliseconds(timeoutMs);
        while (!condition())
        {
            if (DateTime.UtcNow > deadline)
                throw new TimeoutException("Condition not met in time.");
            await Task.Delay(20);
        }
    }
}
