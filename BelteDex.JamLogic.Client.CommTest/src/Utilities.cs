using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.NetworkInformation;
using System.Net.Sockets;

namespace BelteDex.JamLogic.Client.CommTest;

/// <summary>
/// The machine and internet checks of the communication test. All calls block.
/// </summary>
public static class Utilities
{
   /// <summary>
   /// Answers with the caller's public address as plain text.
   /// </summary>
   private const string PublicIpService = "https://api.ipify.org";

   private const string NtpServer = "pool.ntp.org";

   private static readonly TimeSpan Timeout = TimeSpan.FromSeconds(5);

   /// <summary>
   /// Whether this process runs with administrator rights (elevated on Windows, root elsewhere).
   /// </summary>
   public static bool HasAdministrativeRight() => Environment.IsPrivilegedProcess;

   /// <summary>
   /// Whether the machine has a way out of its own network: a working interface, other than
   /// loopback, with a default gateway.
   /// </summary>
   public static bool IsConnectedToInternet()
   {
      return NetworkInterface.GetAllNetworkInterfaces().Any(ni =>
         ni.OperationalStatus == OperationalStatus.Up &&
         ni.NetworkInterfaceType != NetworkInterfaceType.Loopback &&
         ni.GetIPProperties().GatewayAddresses.Any(g => !g.Address.Equals(IPAddress.Any) && !g.Address.Equals(IPAddress.IPv6Any)));
   }

   /// <summary>
   /// The machine's address as the internet sees it. Throws when the service cannot be reached or
   /// does not answer with an address.
   /// </summary>
   public static IPAddress GetPublicIp()
   {
      using var client = new HttpClient { Timeout = Timeout };
      using var response = client.Send(new HttpRequestMessage(HttpMethod.Get, PublicIpService));
      response.EnsureSuccessStatusCode();

      using var reader = new StreamReader(response.Content.ReadAsStream());
      return IPAddress.Parse(reader.ReadToEnd().Trim());
   }

   /// <summary>
   /// The UTC time of an NTP server (SNTP, RFC 4330): a 48-byte client request; the answer's
   /// transmit timestamp (bytes 40-47) counts seconds and 2^-32 fractions since 1900-01-01, big
   /// endian. Throws on a timeout or an answer too short.
   /// </summary>
   public static DateTime GetNetworkTime()
   {
      var ntpData = new byte[48];
      // Leap indicator 0, version 3, mode 3 (client).
      ntpData[0] = 0x1B;

      using var socket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
      socket.ReceiveTimeout = (int)Timeout.TotalMilliseconds;
      socket.SendTimeout = (int)Timeout.TotalMilliseconds;
      var address = Dns.GetHostAddresses(NtpServer).First(a => a.AddressFamily == AddressFamily.InterNetwork);
      socket.Connect(new IPEndPoint(address, 123));
      socket.Send(ntpData);

      if (socket.Receive(ntpData) < 48)
      {
         throw new InvalidDataException("The NTP answer is too short.");
      }

      ulong seconds = ((ulong)ntpData[40] << 24) | ((ulong)ntpData[41] << 16) | ((ulong)ntpData[42] << 8) | ntpData[43];
      ulong fraction = ((ulong)ntpData[44] << 24) | ((ulong)ntpData[45] << 16) | ((ulong)ntpData[46] << 8) | ntpData[47];
      var milliseconds = seconds * 1000 + fraction * 1000 / 0x100000000UL;

      return new DateTime(1900, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddMilliseconds(milliseconds);
   }
}
