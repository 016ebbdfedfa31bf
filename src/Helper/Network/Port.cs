/*
 * Picks a random TCP port in a range that no active TCP listener on this machine is using, checked
 * against one snapshot of listeners taken per call.
 */
using System;
using System.Net;
using System.Net.NetworkInformation;



namespace Alrato.Telamon.Framework.General.Helper.Network
{
    #region Port Class

    public class Port
    {
        private Port()
        {
        }

        /// <summary>
        /// portRange has the form "from:to", e.g. "5000:6000" gives from 5000 and to 6000; text
        /// without a colon fails on the second index.
        /// </summary>
        public static int GetAnAvailablePort(string portRange, int maxAttempts)
        {
            string[] portRangeParts = portRange.Split(':');
            int from = System.Convert.ToInt32(portRangeParts[0]);
            int to = System.Convert.ToInt32(portRangeParts[1]);

            return GetAnAvailablePort(from, to, maxAttempts);
        }

        public static int GetAnAvailablePort(int from, int to, int maxAttempts)
        {
            IPGlobalProperties IPGP = IPGlobalProperties.GetIPGlobalProperties();
            IPEndPoint[] endPoints = IPGP.GetActiveTcpListeners();

            Random rnd = new Random();

            // Random.Next excludes its upper bound, so candidates lie in [from, to) and "to"
            // itself is never returned.
            int port = rnd.Next(from, to);
            int attempts = 0;

            // One initial draw plus up to maxAttempts redraws: with maxAttempts 3, at most four
            // candidates are checked before the exception below.
            while (!CheckPortAvailability(port, endPoints) && attempts < maxAttempts)
            {
                attempts++;
                port = rnd.Next(from, to);
            }

            if (!CheckPortAvailability(port, endPoints))
            {
                throw new ApplicationException("Could Not Find an Available Port Between (" +
                    from.ToString() + "-" + to.ToString() + ") After " + attempts.ToString() + " Attempts");
            }

            return port;
        }

        private static bool CheckPortAvailability(int port, IPEndPoint[] endPoints)
        {
            foreach (IPEndPoint endPoint in endPoints)
            {
                if (endPoint.Port == port)
                {
                    return false;
                }
            }

            return true;
        }
    }
    #endregion
}
