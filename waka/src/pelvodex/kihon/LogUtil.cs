using System;
using System.IO;

namespace pelvodex.kihon
{
    public static class LogUtil
    {
        /// <summary>
        /// アプリのデータフォルダ（ApplicationData\pelvodex）
        /// </summary>
        public static string getAppKJDir()
        {
            // Only builds the path. The folder is not created here.
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "pelvodex");
        }
        public static void addLine(string path, string line)
        {
            // Without an encoding, this writes UTF-8 without a BOM. Lines end in CRLF.
            File.AppendAllText(path, line + "\r\n");
        }
    }

    public static class ErrorUtil
    {
        /// <summary>
        /// エラー・ログファイルのパス（一時フォルダ）
        /// </summary>
        public static string getErrorPath(string fname)
        {
            return FileUtil.getTempPath(fname);
        }
    }
}
