/*
 * Finds TCP ports that no local listener is using. Each call to IsPortAvailable or
 * GetFirstFreePort takes a new snapshot of the active TCP listeners through UsedPorts, so a port
 * reported free can still be taken before the caller binds it. Errors are logged through
 * AppManager and returned as false or 0.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.NetworkInformation;

namespace BaseLib
{
    public static class AvailablePortManager
    {
        public static int MaxPortRange
        {
            // The scan in GetFirstFreePort stops below this bound, so port 65535 itself is never
            // returned.
            get { return ushort.MaxValue; }
        }
        public static int MinPortRange { get { return 80; } }

        /// <summary>
        /// Получить первый свободный порт для службы обновлений
        /// </summary>
        internal static int GetPortForUpdateService()
        {
            // If every port from 50159 to 65534 has a listener, the result is 0.
            return GetFirstFreePort(50159);
        }

        /// <returns>порт свободен</returns>
        public static bool IsPortAvailable(int port)
        {
            try
            {
                List<int> usedPorts = UsedPorts();
                // An empty snapshot means every port, including the one asked for, counts as free.
                if (usedPorts == null || usedPorts.Count == 0) return true;

                return !usedPorts.Contains(port);
            }
            catch (Exception ex)
            {
                AppManager.WriteLog(ex, "Can't check if port is free!");
                return false;
            }
        }

        public static int GetFirstFreePort(int portStartIndex)
        {
            try
            {
                int maxPort = MaxPortRange;

                List<int> usedPorts = UsedPorts();

                int port = 0;
                // With no listeners, the start index is returned as given, without any range
                // check.
                if (usedPorts == null || usedPorts.Count == 0) return portStartIndex;

                // Walks upward from the start. For example, starting at 50159 with 50159 and 50160
                // listening returns 50161; if nothing is free, port stays 0.
                for (int p = portStartIndex; p < maxPort; p++)
                {
                    if (!usedPorts.Contains(p))
                    {
                        port = p;
                        break;
                    }
                }

                //нашли
                return port;
            }
            catch (Exception ex)
            {
                AppManager.WriteLog(ex, "Can't get free port!"); return 0;
            }
        }

        private static List<int> UsedPorts()
        {
            IPGlobalProperties properties = IPGlobalProperties.GetIPGlobalProperties();
            System.Net.IPEndPoint[] tcpEndPoints = properties.GetActiveTcpListeners();
            // Only listening TCP sockets are counted; UDP ports and outgoing connections are not.
            List<int> portsInUse = tcpEndPoints.Select(p => p.Port).ToList<int>();

            return portsInUse;
        }
    }
}
