/*
 * Tests NetworkManager's recognition of names and addresses for this machine, its address list and
 * a ping to the loopback host.
 */
using System.Net;
using Xunit;

namespace BaseLib.Tests
{
    public class NetworkTests
    {
        [Fact]
        public void LocalServerNamesAreRecognised()
        {
            string host = NetworkManager.GetHostName();

            Assert.True(NetworkManager.IsLocalServer(host.ToUpperInvariant()));
            // Host names match regardless of case.
            Assert.True(NetworkManager.IsLocalServer(host.ToLowerInvariant()));
            Assert.True(NetworkManager.IsLocalServer("(local)"));
            // The reserved .invalid domain can never be this machine.
            Assert.False(NetworkManager.IsLocalServer("not-this-machine.invalid"));
            // Every address in GetIPAddresses counts as local.
            foreach (IPAddress address in NetworkManager.GetIPAddresses())
                Assert.True(NetworkManager.IsLocalServer(address.ToString()));
        }

        [Fact]
        public void IPAddressesHoldNoLoopback()
        {
            Assert.DoesNotContain(NetworkManager.GetIPAddresses(), IPAddress.IsLoopback);
        }

        [Fact]
        public void LocalhostAnswersPing()
        {
            // Needs ICMP echo to localhost to be allowed on the test machine.
            Assert.True(NetworkManager.PingRemoteServer("localhost"));
        }
    }
}
