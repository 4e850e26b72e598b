/*
 * Appends one timestamped line to the file at logPath by briefly adding a listener for it to the
 * global Trace.Listeners, so other registered listeners receive the line too.
 */
using System;
using System.IO;
using System.Diagnostics;

namespace VMC.BAU
{
    public class Logger
    {
        public static void LogEvent(string logPath, string Message, EventLogEntryType logType)
        {
            try
            {
             
               FileStream myTraceLog = new FileStream(logPath, FileMode.Append);
                using (TextWriterTraceListener myListener = new TextWriterTraceListener(myTraceLog))
                {
                   Trace.Listeners.Add(myListener);
                   try
                   {
                       Trace.WriteLine(DateTime.Now.ToString("MM/dd/yy HH:mm:ss:ffff") + " , " +  Message );
                   }
                   finally
                   {
                       Trace.Listeners.Remove(myListener);
                   }
                }
            }
            catch
            {                
                // Any failure, including a null or empty path, is swallowed, so logging never
                // stops the upload.
                return;
            }
        }
    }
}
