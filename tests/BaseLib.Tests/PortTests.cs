/*
 * Holds a loopback port with a listener on port 0, so the system picks a free port that then stays
 * in use. The test checks that AvailablePortManager sees that port as busy and finds a free one
 * above it.
 */
using System.Net;
using System.Net.Sockets;
using Xunit;

namespace BaseLib.Tests
{
    public class PortTests
    {
        [Fact]
        public void HeldPortIsBusyAndSkipped()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            try
            {
                int port = ((IPEndPoint)listener.LocalEndpoint).Port;

                Assert.False(AvailablePortManager.IsPortAvailable(port));
                int free = AvailablePortManager.GetFirstFreePort(port);
                // The search moves upward from the given port and skips the busy one.
                Assert.True(free > port);
                Assert.True(AvailablePortManager.IsPortAvailable(free));
            }
            finally
            {
                listener.Stop();
            }
        }
    }
}
