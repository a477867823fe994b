using System;
using System.Net;
using System.Net.Sockets;

namespace BelteDex.Utilities
{
    public static class Network
    {
        /// <summary>
        /// True when the address is an IPv4 literal of the private plan the units are numbered in
        /// (10.0.0.0/8, 172.16.0.0/12, 192.168.0.0/16), rather than a public address or a host
        /// name.
        /// </summary>
        public static bool IsBelteDexPlan(string address)
        {
            if (!IPAddress.TryParse(address?.Trim(), out var ip) || ip.AddressFamily != AddressFamily.InterNetwork)
            {
                return false;
            }

            var b = ip.GetAddressBytes();
            return b[0] == 10
                   || (b[0] == 172 && b[1] >= 16 && b[1] <= 31)
                   || (b[0] == 192 && b[1] == 168);
        }

        /// <summary>
        /// Turns a configured address into an absolute URI: http:// is put in front when no scheme
        /// is given. Text that still does not form a URI, and null or blank text, is returned as it
        /// came.
        /// </summary>
        public static string CreateUri(string address)
        {
            if (string.IsNullOrWhiteSpace(address))
            {
                return address;
            }

            var text = address.Trim();
            if (!text.Contains("://", StringComparison.Ordinal))
            {
                text = "http://" + text;
            }

            return Uri.TryCreate(text, UriKind.Absolute, out var uri) ? uri.ToString() : address;
        }
    }
}
