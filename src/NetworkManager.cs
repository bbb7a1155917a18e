/*
 * Queries about the local machine's network: its IPv4 addresses, its host name, and whether a
 * server name means this machine. It also checks with an ICMP ping whether another host is
 * reachable. Errors are logged through AppManager and returned as an empty or partial list, null
 * or false.
 */
using System;
using System.Collections.Generic;
using System.Net.NetworkInformation;
using System.Net;
using System.Net.Sockets;

namespace BaseLib
{
    public static class NetworkManager
    {
        public static List<IPAddress> GetIPAddresses()
        {
            List<System.Net.IPAddress> ret = new List<System.Net.IPAddress>();
            try
            {
                NetworkInterface[] adapters = NetworkInterface.GetAllNetworkInterfaces();
                foreach (NetworkInterface adapter in adapters)
                {
                    foreach (UnicastIPAddressInformation UniAddrInfo in adapter.GetIPProperties().UnicastAddresses)
                    {
                        // Only IPv4 addresses that are not loopback are kept. Adapters are not
                        // filtered by status, so addresses of adapters that are down are included.
                        if (UniAddrInfo.Address.AddressFamily == AddressFamily.InterNetwork && !IPAddress.IsLoopback(UniAddrInfo.Address))
                        {
                            ret.Add(UniAddrInfo.Address);
                        }
                    }
                }
            }
            catch (Exception ex) { AppManager.WriteLog(ex, "Error getting IP-addresses"); }
            // If enumeration fails partway, the addresses collected so far are still returned.
            return ret;
        }

        public static string GetHostName()
        {
            try
            {
                return Dns.GetHostName();
            }
            catch (Exception ex)
            {
                AppManager.WriteLog(ex, "Error getting Host name"); return null;
            }
        }

        /// <returns> true/false </returns>
        public static bool IsLocalServer(string serverName)
        {
            List<System.Net.IPAddress> IPAddrList;
            string LocalMachineName;

            LocalMachineName = GetHostName();
            if (String.Compare(LocalMachineName, serverName, StringComparison.OrdinalIgnoreCase) == 0) return true;

            IPAddrList = GetIPAddresses();

            foreach (IPAddress IPAddr in IPAddrList)
            {
                if (String.Compare(IPAddr.ToString(), serverName) == 0) return true;
            }

            if (String.Compare("(local)", serverName, StringComparison.OrdinalIgnoreCase) == 0) return true;

            return false;
        }

        /// <returns>успешно/неуспешно</returns>
        public static bool PingRemoteServer(string server)
        {
            // The ping waits 120 ms with a TTL of 30 and a 4-byte zero payload. Any status other
            // than Success, such as TimedOut, gives false; a name that can't be resolved throws
            // and is logged.
            const int timeout = 120;
            try
            {
                using (System.Net.NetworkInformation.Ping ping = new System.Net.NetworkInformation.Ping())
                {
                    PingOptions options = new PingOptions()
                    {
                        Ttl = 30
                    };

                    byte[] buffer = new byte[] { 0, 0, 0, 0 };

                    PingReply pingReply = ping.Send(server, timeout, buffer, options);
                    if (pingReply.Status == IPStatus.Success)
                    {
                        return true;
                    }
                    return false;
                }
            }
            catch (Exception ex)
            {
                AppManager.WriteLog(ex, "Ping error"); return false;
            }
        }
    }
}
