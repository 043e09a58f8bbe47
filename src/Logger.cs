using System;
using System.IO;

namespace BSLogs
{
   /// <summary>
   /// Appends one time-stamped line a call to BSLogs.log beside the running program.
   /// </summary>
   public static class Logger
   {
      private static readonly string m_path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "BSLogs.log");
      private static readonly object m_lock = new object();

      public static void Trace(string message) => Write("TRACE", message);

      public static void Error(Exception exception) => Write("ERROR", exception.ToString());

      private static void Write(string level, string text)
      {
         lock (m_lock)
            File.AppendAllText(m_path, $"{DateTime.Now:yyyy-MM-dd HH:mm:ss.fff} {level} {text}{Environment.NewLine}");
      }
   }
}
