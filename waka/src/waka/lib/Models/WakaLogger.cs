/*
 * Writes log lines by appending plain text to one file path. Every overload reduces to
 * log(jobtype, msg); file path and line number arguments are dropped. That path is either passed
 * in or built next to the executing assembly.
 */
using pelvodex.kihon;
using System.IO;
using System.Reflection;

namespace waka.lib.Models
{
    public class WakaLogger : ILogger
    {
        public void err(string path, int gyono, string jobtype, string msg)
        {
            log(jobtype, msg);
        }
        public void err(string jobtype, string msg)
        {
            log(jobtype, msg);
        }
        public void log(string path, int gyono, string jobtype, string msg)
        {
            log(jobtype, msg);
        }

        public int ErrorCount { get; set; }
        public string LogPath { get; set; }

        public string ErrorPath { get; set; }

        public WakaLogger()
        {
            // Uses a "log" folder beside the executing assembly, and a file named after the entry
            // assembly with ".log".
            string execlocal = System.IO.Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            string exec = Assembly.GetEntryAssembly()?.Location;
            var dir = execlocal.combine("log").createDirIfNotExist(false);

            var path = exec.getFileNameWithoutExtension() + ".log";
            var log = dir.combine(path);
            init(log, true);
        }

        public WakaLogger( string logPath, bool isDeleteIfExist=true)
        {
            init(logPath, isDeleteIfExist);
        }


        /// <summary>
        /// Deleting the old file on init makes each logger start an empty file; otherwise lines are
        /// appended to existing content.
        /// </summary>
        public void init( string logPath, bool isDeleteIfExist)
        {
            LogPath = logPath;
            if (isDeleteIfExist)
            {
                LogPath.deleteFileIfExist();
            }
        }
        /// <summary>
        /// For example, log("DL", "ok") writes "DL ok" plus CRLF; a null or empty jobtype drops the
        /// prefix and the space.
        /// </summary>
        public void log(string jobtype, string msg)
        {
            var buf = "";
            if (!string.IsNullOrEmpty(jobtype))
            {
                buf = buf + jobtype + " ";
            }

            WriteToFile(buf + msg + "\r\n");
        }
        /// <summary>
        /// Opens the file in append mode for each line and closes it again, so no handle is held
        /// between calls.
        /// </summary>
        private void WriteToFile(string buf)
        {
            var swLog = new StreamWriter(LogPath, true);
            swLog.Write(buf);
            swLog.Flush();
            swLog.Close();
        }
    }
}
