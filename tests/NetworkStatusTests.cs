using iClass.Lib;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Xunit;

// The licence server check asks the address in Settings.URL, here a listener on this machine. The
// tests that change the settings run one after another.
[Collection("Settings")]
public class NetworkStatusTests
{
    [Fact]
    public void LicenceServerCheckFollowsWhetherTheServerAnswers()
    {
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        Task server = Task.Run(() =>
        {
            using (TcpClient client = listener.AcceptTcpClient())
            using (NetworkStream stream = client.GetStream())
            {
                stream.Read(new byte[4096], 0, 4096);
                byte[] response = Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Length: 2\r\nConnection: close\r\n\r\nOK");
                stream.Write(response, 0, response.Length);
            }
        });
        iClass.Properties.Settings.Default.URL = "http://127.0.0.1:" + port + "/";

        Assert.True(NetworkStatus.CheckForInternetConnection());
        server.Wait();
        listener.Stop();
        Assert.False(NetworkStatus.CheckForInternetConnection());
    }
}
