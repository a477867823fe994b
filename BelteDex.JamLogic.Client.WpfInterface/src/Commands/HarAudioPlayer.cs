/*
 * Downloads a named audio file for the selected enterprise from a host taken out of the client's
 * server name, writes it to a temporary .mp3 file and plays it with one shared MediaPlayer.
 */
using System;
using System.IO;
using System.Net;
using System.Windows.Media;

namespace BelteDex.JamLogic.Client.WpfInterface.Commands {
    public static class HarAudioPlayer {
        private static readonly MediaPlayer Player = new MediaPlayer();

        public static void Play(String audioFileName) {
            // The player is shared, so a new call stops whatever is playing before opening the new
            // file.
            Player.Stop();

            var serverName = JlContext.Client.ServerName.Substring(10);
            serverName = serverName.Remove(serverName.Length - 5);

            var urlRaw = string.Format("https://{0}/Public/Audio/{1}/{2}", serverName, JlContext.Client.SelectedEnterprise.Id,
                                    Uri.EscapeDataString(audioFileName));
            var url = new UriBuilder(urlRaw).Uri;

            var wc = new WebClient() {  };
            var mediaBytes = wc.DownloadData(url);
            var fileName = Path.GetTempFileName() + ".mp3";
            // Appending ".mp3" makes a different path from the one GetTempFileName created; this
            // clears any file already there before Create.
            File.Delete(fileName);

            var targetStream = File.Create(fileName);
            targetStream.Write(mediaBytes, 0, mediaBytes.Length);
            targetStream.Close();
                        
            var source = new Uri(fileName);
            Player.Open(source);
            Player.Play();
        }
    }
}
