/*
 * Appends timestamped lines to a log file under the local application data folder. Exceptions are
 * first flattened to text by reflection. The file is opened on the first write and the writer is
 * kept for later calls, after an old or oversized file has been deleted.
 */
using System;
using System.IO;
using System.Reflection;
using System.Text;

namespace BelteDex.JamLogic.Client.CommTest;

public class CommTestLogger
{
   /// <summary>
   /// Stays null until an open succeeds; while opening is denied, each call tries again.
   /// </summary>
   private StreamWriter _logWriter;

   private const string UpdaterLogFileName = "updater.log";

   /// <summary>
   /// Ends with a backslash so the file name can be appended directly; it must match the folder in
   /// GetLogPathAndFilename.
   /// </summary>
   public static string GetLogPath() { return Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + @"\Example_Vendor\"; }

   public static string GetLogPathAndFilename()
   {
      return Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + @"\Example_Vendor\" + UpdaterLogFileName;
   }

   /// <summary>
   /// Produces the type name and then one indented "Name: value" line for each non-null public
   /// property, skipping Data.
   /// </summary>
   public static string FormatException(Exception e)
   {
      var sb = new StringBuilder(512);
      var t = e.GetType();

      sb.Append(t.FullName);
      sb.Append(":");

      foreach (var p in t.GetProperties())
      {
         if (p.Name == "Data")
         {
            continue;
         }

         var v = p.GetValue(e, null);

         if (v != null)
         {
            sb.AppendLine();
            sb.Append("     ");
            sb.Append(p.Name);
            sb.Append(": ");
            sb.Append(v);
         }
      }

      return sb.ToString();
   }

   public void WriteLog(Exception e) { WriteLog(FormatException(e)); }
   public void WriteLog(string message)
   {
      if (_logWriter == null)
      {
         try
         {
            var logDirectory = GetLogPath();

            if (!Directory.Exists(logDirectory))
            {
               Directory.CreateDirectory(logDirectory);
            }

            var logPath = GetLogPathAndFilename();

            if (File.Exists(logPath))
            {
               var fi = new FileInfo(logPath);
               // A file last written more than an hour ago, or larger than 102400 bytes, is
               // deleted so the log starts fresh. If the delete fails, writing appends to the old
               // file.
               if (File.GetLastWriteTimeUtc(logPath).AddHours(1) < DateTime.UtcNow || fi.Length > 102400)
               {
                  try
                  {
                     // Old log file, delete it
                     File.Delete(logPath);
                  }
                  catch
                  {
                  }
               }
            }

            // Append creates the file if it is missing. ReadWrite sharing lets other handles open
            // it while this writer holds it.
            var streamLog = new FileStream(logPath, FileMode.Append, FileAccess.Write, FileShare.ReadWrite);
            _logWriter = new StreamWriter(streamLog);
         }
         catch (UnauthorizedAccessException)
         {
            // When access is denied, the message is dropped without output; other exceptions reach
            // the caller.
            return;
         }
      }

      _logWriter.Write(DateTime.Now);
      _logWriter.Write(": ");
      _logWriter.WriteLine(message);
      // Flushed after every line so the file on disk is current when it is copied.
      _logWriter.Flush();
   }
}
