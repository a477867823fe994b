/*
 * Runs a fixed sequence of connectivity diagnostics in a WPF window and shows each result as a
 * line of text. The checks cover the OS and user rights, network and internet availability, the
 * proxy, DNS and HTTP for the test URIs, the public IP, clock drift against network time, and DNS
 * and gRPC for each configured server. Every line goes through AppendText, which writes it to the
 * CommTestLogger file, appends it to the text box and lets the window repaint. The run starts when
 * the window loads and again from the test button, which stays disabled until the finally block
 * re-enables it. Save copies the logger's file to a path the user chooses.
 */
using Microsoft.Win32;
using ReactiveUI;
using System;
using System.CodeDom;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.NetworkInformation;
using System.Runtime.CompilerServices;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using BelteDex.JamLogic.gRPCJamLogicClient;
using BelteDex.JamLogic.Model.Interfaces;

namespace BelteDex.JamLogic.Client.CommTest
{
   /// <summary>
   /// Interaction logic for CommTest.xaml
   /// </summary>
   public partial class CommTest
   {
      /// <summary>
      /// Written above and below each section heading to frame it in the output.
      /// </summary>
      private const string Section = "----------------------------------------------------------------------";
      /// <summary>
      /// Held for the window's lifetime, so every line from every run goes to the same open log
      /// writer.
      /// </summary>
      private readonly CommTestLogger _logger = new();

      public CommTest() => InitializeComponent();

      /// <summary>
      /// Each read re-parses the setting, so every use gets a new list; empty entries are skipped,
      /// and an entry that is not an absolute URI throws UriFormatException here.
      /// </summary>
      private static List<Uri> JamLogicServers =>
         Properties.Settings.Default.ServerList.Split(';', StringSplitOptions.RemoveEmptyEntries).Select(t => new Uri(t)).ToList();

      /// <summary>
      /// Parsed the same way as JamLogicServers; these hosts feed only the first DNS check and the
      /// HTTP page check, not the gRPC tests.
      /// </summary>
      private static List<Uri> UriTests => Properties.Settings.Default.TestUriList.Split(';', StringSplitOptions.RemoveEmptyEntries).Select(t => new Uri(t)).ToList();

      // Stop test
      private void Stop()
      {
         buttonTest.IsEnabled = true;
         UpdateProgressBar(0);
      }

      /// <summary>
      /// Runs every section in order on the UI thread; most steps block synchronously, and only the
      /// gRPC calls are awaited. The settings lists are read inside the try, so a malformed entry
      /// raises UriFormatException, which the catch below turns into a configuration message.
      /// </summary>
      private async void buttonTest_Click(object sender, RoutedEventArgs e)
      {
         try
         {
            // Without a server there is nothing to test (First() below needs one).
            if (JamLogicServers == null || !JamLogicServers.Any())
            {
               AppendText("Error, bad configuration file");
               return;
            }

            Stop();
            buttonTest.IsEnabled = false;

            // Progress is step / 13 * 100; for example step 4 shows about 30.8 percent. Steps 5
            // and 10 are never shown, and finally jumps straight to 100.
            var total = 13.0;

            UpdateProgressBar(0);
            AppendText(Section);
            AppendText("OS Information");
            AppendText(Section);
            AppendText(string.Empty);

            UpdateProgressBar(1 / total * 100);
      
            AppendText(Utilities.HasAdministrativeRight() ? "User is an administrator" : "User is not an administrator");
            AppendText(Environment.OSVersion + (Environment.Is64BitOperatingSystem ? " 64-bits" : " 32-bits"));
            AppendText(string.Empty);


            AppendText(Section);
            AppendText("Testing Internet Connection");
            AppendText(Section);
            AppendText(string.Empty);

            UpdateProgressBar(2 / total * 100);

            AppendText(NetworkInterface.GetIsNetworkAvailable()
               ? LocalizationResource.NetworkAvailable
               : LocalizationResource.ErrorNoNetworkAvailable);

            UpdateProgressBar(3 / total * 100);

            AppendText(Utilities.IsConnectedToInternet() ? "Internet is available" : "Internet is not available");

            // Asks the system default proxy which proxy it would use for the first server; the
            // output treats null as a direct connection.
            var proxy = HttpClient.DefaultProxy.GetProxy(JamLogicServers.First());
            AppendText(proxy == null ? "Not using a web proxy" : $"Using web proxy: {proxy}");
            AppendText(string.Empty);

            UpdateProgressBar(4 / total * 100);

            // Each section uses this pair to choose among three verdicts: no exception with at
            // least one success means OK, exceptions with some success means partial, and no
            // success means failure. For example, with two URIs where one resolves and one throws,
            // the partial message prints. An empty list leaves hasOk false and prints the failure
            // message.
            Exception? lastException = null;
            var hasOk = false;

            foreach (var uri in UriTests)
            {
               try
               {
                  // Only the first resolved address is shown. A host that resolves to no addresses
                  // still counts as a success, with an empty address.
                  var hostEntry = Dns.GetHostEntry(uri.Host);
                  var sb = new StringBuilder(128);
                  if (hostEntry.AddressList.Length > 0)
                  {
                     sb.Append(hostEntry.AddressList[0]);
                  }

                  AppendText($"Resolved ip for DNS {uri.Host}: {sb}");
                  hasOk = true;
               }
               catch (Exception ex)
               {
                  lastException = ex;
                  AppendText($"Cannot resolve ip for DNS {uri.Host}: {ex.Message}");
               }
            }

            if (lastException == null && hasOk)
            {
               AppendText("Internet DNS is OK");
            }
            else if (hasOk)
            {
               AppendText("Some problems occured while resolving ip for DNS");
            }
            else
            {
               AppendText("Cannot resolve ip for DNS");
            }

            AppendText(string.Empty);

            UpdateProgressBar(6 / total * 100);

            lastException = null;
            hasOk = false;

            foreach (var uri in UriTests)
            {
               try
               {
                  // Ignore Certificate validation failures since we're testing for connectivity
                  ServicePointManager.ServerCertificateValidationCallback = (sender, certificate, chain, sslPolicyErrors) => true;

                  // BypassCache makes each request reach the server instead of being answered from
                  // a local cache.
                  var httpWebRequest = (HttpWebRequest)WebRequest.Create(uri);
                  httpWebRequest.CachePolicy = new System.Net.Cache.RequestCachePolicy(System.Net.Cache.RequestCacheLevel.BypassCache);

                  var response = (HttpWebResponse)httpWebRequest.GetResponse();
                  // The accept-all callback is process-wide, so it is cleared as soon as a
                  // response arrives and again in finally, which also covers requests that throw.
                  ServicePointManager.ServerCertificateValidationCallback = null;

                  // A status other than 200 that does not throw counts as neither success nor
                  // exception. If every URI ends this way, the failure verdict prints.
                  if (response.StatusCode == HttpStatusCode.OK)
                  {
                     AppendText($"Retrieved page for {uri}");

                     hasOk = true;
                  }
                  else
                  {
                     AppendText($"Could not retrieve page for {uri}: {response.StatusCode}");
                  }
               }
               catch (Exception ex)
               {
                  lastException = ex;
                  AppendText($"Exception while retrieving page {uri}: {ex.Message}");
               }
               finally
               {
                  ServicePointManager.ServerCertificateValidationCallback = null;
               }
            }

            if (lastException == null && hasOk)
            {
               AppendText("Internet HTTP is OK");
            }
            else if (hasOk)
            {
               AppendText("Some problem occured while trying to retrieve HTTP pages");
            }
            else
            {
               AppendText("Cannot retrieve HTTP pages");
            }

            AppendText(string.Empty);

            UpdateProgressBar(7 / total * 100);

            lastException = null;
            hasOk = false;

            // TEST GetPublicIp
            try
            {
               // A single attempt: success and exception exclude each other here.
               var publicIp = Utilities.GetPublicIp();
               AppendText($"Resolved ip: {publicIp}");
               hasOk = true;
            }
            catch (Exception ex)
            {
               lastException = ex;
               AppendText($"Resolve ip exception: {ex.Message}");
            }

            if (lastException == null && hasOk)
            {
               AppendText("Resolved IP OK");
            }
            else if (hasOk)
            {
               AppendText("Some problems occured while trying to resolve internet ip");
            }
            else
            {
               AppendText("Cannot resolve internet IP");
            }

            AppendText(string.Empty);

            UpdateProgressBar(8 / total * 100);

            AppendText(Section);
            AppendText("Testing JamLogic Servers Connection");
            AppendText(Section);
            AppendText(string.Empty);

            // The time zone and daylight-saving state are printed so a clock mismatch can be told
            // apart from a zone setup problem.
            var localTimezone = TimeZoneInfo.Local;
            var isDaylight = localTimezone.IsDaylightSavingTime(DateTime.UtcNow);

            AppendText($"Timezone: {localTimezone.Id}, IsDaylight: {isDaylight}. Name: {(isDaylight ? localTimezone.DaylightName : localTimezone.StandardName)}");

            lastException = null;
            // Starts true because success here means the clock was read; a failed try sets it
            // false and a working retry sets it back.
            hasOk = true;

            var serverTime = DateTime.UtcNow;

            // At most two attempts at network time; the first success breaks out of the loop.
            for (var i = 0; i < 2; i++)
            {
               try
               {
                  // Get NTP time
                  serverTime = Utilities.GetNetworkTime();
                  hasOk = true;
                  break;
               }
               catch (Exception ex)
               {
                  lastException = ex;
                  AppendText($"Exception: {ex.Message}");
                  hasOk = false;
               }
            }

            // If the first try failed and the second worked, the time is checked and the failure
            // gives the partial message below.
            if (hasOk)
            {
               var localTime = DateTime.UtcNow;

               AppendText($"Server Utc DateTime: {serverTime}");
               AppendText($"Local Utc DateTime: {localTime}, Local DateTime: {localTime.ToLocalTime()}");

               // diff is local minus server, so a positive value means the local clock is ahead.
               // For example, local 12:05:00 against server 12:01:00 gives 4 minutes, which is
               // over the limit. Math.Abs applies the same 3-minute limit when the clock is
               // behind.
               var diff = localTime - serverTime;

               AppendText($"Diff server and local: {diff}");

               // Maximum 3 minutes time diff
               if (Math.Abs(diff.TotalMinutes) > 3)
               {
                  AppendText("ERROR: Your computer time is not synchronized, or your timezone is not configured properly.");
               }
               else
               {
                  AppendText("Your computer time is OK");
               }
            }

            // If both tries fail, hasOk is false and the failure message prints. If the first try
            // fails and the second succeeds, the partial message prints.
            if (lastException != null || !hasOk)
            {
               if (hasOk)
               {
                  AppendText("Some problems occured while trying to access NTP server.");
               }
               else
               {
                  AppendText("Cannot access NTP server.");
               }
            }

            AppendText(string.Empty);

            UpdateProgressBar(9 / total * 100);

            // Distinct means servers sharing a host are resolved once. Unlike the first DNS check,
            // all addresses are listed, for example "A, B".
            var hostNames = JamLogicServers.Select(T => T.Host).Distinct().ToList();

            hasOk = false;
            lastException = null;

            foreach (var hostName in hostNames)
            {
               try
               {
                  var hostEntry = Dns.GetHostEntry(hostName);
                  var sb = new StringBuilder(128);

                  foreach (var adresse in hostEntry.AddressList)
                  {
                     if (sb.Length > 0)
                     {
                        sb.Append(", ");
                     }

                     sb.Append(adresse);
                  }
                  AppendText($"Resolved ip for DNS {hostName}: {sb}");
                  hasOk = true;
               }
               catch (Exception ex)
               {
                  lastException = ex;
                  AppendText($"Resolve DNS exception for {hostName}: {ex.Message}");
               }
            }

            if (lastException == null && hasOk)
            {
               AppendText("Internet DNS is OK");
            }
            else if (hasOk)
            {
               AppendText("Some problems occured while trying to resolve ip for DNS");
            }
            else
            {
               AppendText("Cannot resolve ip for DNS");
            }

            AppendText(string.Empty);

            AppendText(Section);
            AppendText("Testing JamLogic Application Connection");
            AppendText(Section);
            AppendText(string.Empty);

            UpdateProgressBar(11 / total * 100);

            hasOk = false;
            lastException = null;

            // One new client per server, disposed at the end of each iteration. CreateClient's
            // second argument is false here and true in the next loop, matching the HTTP/2 and
            // gRPC-Web labels. GetVersion is the probe, and any exception from it counts as a
            // failure for that server.
            foreach (var uri in JamLogicServers)
            {
               // Built before the try, so an exception from the constructor is not reported per
               // server and ends the whole run.
               using var client = new gRPCJamLogic(RxApp.MainThreadScheduler, null);
               try
               {
                  client.CreateClient(uri.ToString(), false, false);
                  await client.GetVersion(string.Empty);

                  AppendText($"GRPC HTTP/2 test for {uri.Host} OK");
                  hasOk = true;
               }
               catch (Exception ex)
               {
                  lastException = ex;
                  AppendText($"Exception on GRPC HTTP/2 test for {uri.Host}. Result: {ex.Message}");
               }
            }

            if (lastException == null && hasOk)
            {
               AppendText("JamLogic servers GRPC HTTP/2 OK");
            }
            else if (hasOk)
            {
               AppendText("Some problems occured while trying to connect to JamLogic servers via GRPC");
            }
            else
            {
               AppendText("Cannot connect to JamLogic servers via GRPC");
            }
            AppendText(string.Empty);

            UpdateProgressBar(12 / total * 100);

            hasOk = false;
            lastException = null;

            foreach (var uri in JamLogicServers)
            {
               using var client = new gRPCJamLogic(RxApp.MainThreadScheduler, null);
               try
               {
                  client.CreateClient(uri.ToString(), true, false);
                  await client.GetVersion(string.Empty);

                  AppendText($"GRPC Web test for {uri.Host} OK");
                  hasOk = true;
               }
               catch (Exception ex)
               {
                  lastException = ex;
                  AppendText($"Exception on GRPC Web (compatiblity mode) test for {uri.Host}. Result: {ex.Message}");
               }
            }

            if (lastException == null && hasOk)
            {
               AppendText("JamLogic servers GRPC Web OK");
            }
            else if (hasOk)
            {
               AppendText("Some problems occured while trying to connect to JamLogic servers via GRPC Web");
            }
            else
            {
               AppendText("Cannot connect to JamLogic servers via GRPC Web");
            }
         }
         catch (UriFormatException ex)
         {
            AppendText($"Error, bad configuration file: {ex.Message}");
         }
         finally
         {
            // Runs even if a step throws, so the button is always enabled again. Any other
            // exception still leaves this async void handler and goes to the dispatcher.
            UpdateProgressBar(100);
            buttonTest.IsEnabled = true;
         }
      }

      /// <summary>
      /// Closes the window; Window_Closed then runs Stop.
      /// </summary>
      private void button_Click(object sender, RoutedEventArgs e) => Close();

      public void AppendText(string text) => AppendText(text, true);

      public void AppendText(string text, bool newLine) => AppendText(text, newLine, true);

      /// <summary>
      /// The log flag lets the exception overload write the detailed form to the file while showing
      /// only the short message on screen.
      /// </summary>
      public void AppendText(string text, bool newLine, bool log)
      {
         if (log)
         {
            _logger.WriteLog(text);
         }

         results.AppendText(text);
         if (newLine)
         {
            results.AppendText(Environment.NewLine);
         }

         // Scoll to bottom textbox
         if (VisualTreeHelper.GetChild(results, 0) is Decorator border)
         {
            if (border.Child is ScrollViewer scroll)
            {
               scroll.ScrollToBottom();
            }
         }

         // Waits for the dispatcher to handle work at Render priority, so each new line can paint
         // before the next blocking step.
         Dispatcher.Invoke(delegate
         {
         }, System.Windows.Threading.DispatcherPriority.Render);
      }

      /// <summary>
      /// Callers pass percentages from 0 to 100.
      /// </summary>
      public void UpdateProgressBar(double progress) => progressBar.Value = progress;

      private void buttonSave_Click(object sender, RoutedEventArgs e)
      {
         var fileDialog = new SaveFileDialog
         {
            DefaultExt = "log",
            Filter = "Log file (*.log)|*.log",
            RestoreDirectory = true
         };

         if (fileDialog.ShowDialog(this) == true)
         {
            // Copies the file the logger writes to, overwriting any existing file at the chosen
            // path.
            File.Copy(CommTestLogger.GetLogPathAndFilename(), fileDialog.FileName, true);
         }
      }

      public void AppendText(Exception ex)
      {
         // The full exception goes to the log. The window shows only the localized prefix and
         // message, with logging off so the message is not written twice.
         _logger.WriteLog(ex);
         AppendText($"{LocalizationResource.Error}: {ex.Message}", true, false);
      }

      /// <summary>
      /// Calls the async void handler directly, so the tests start as soon as the window loads.
      /// </summary>
      private void Window_Loaded(object sender, RoutedEventArgs e) => buttonTest_Click(sender, e);

      /// <summary>
      /// Only resets the button and progress bar.
      /// </summary>
      private void Window_Closed(object sender, EventArgs e) => Stop();
   }
}
