using System;
using System.IO;
using System.Text;

namespace pelvodex.kihon
{
    public static class FileUtil
    {
        /// <summary>
        /// 一時フォルダ（末尾に区切りが付く）
        /// </summary>
        public static string getTempDir()
        {
            return Path.GetTempPath();
        }
        public static string getTempPath(string fname)
        {
            // No separator is added because GetTempPath already ends in one.
            return getTempDir() + fname;
        }
        public static string delLastYen(string path)
        {
            // Removes every trailing separator: "C:\\a\\\\" gives "C:\\a", and "C:\\" gives "C:".
            return path.TrimEnd('\\', '/');
        }
        public static string addYen(string path)
        {
            if (path.EndsWith("\\") || path.EndsWith("/")) return path;
            // Always appends a backslash, not the platform separator.
            return path + "\\";
        }
        public static bool isValidPathChar(string path)
        {
            return path.IndexOfAny(Path.GetInvalidPathChars()) < 0;
        }
        public static string Desktop
        {
            get { return Environment.GetFolderPath(Environment.SpecialFolder.Desktop); }
        }
        /// <summary>
        /// 一時ファイルに書き出し、そのパスを返す
        /// </summary>
        public static string writeTempFile(string text, Encoding enc)
        {
            // GetTempFileName creates the empty file. Deleting it is left to the caller.
            string path = Path.GetTempFileName();
            File.WriteAllText(path, text, enc);
            return path;
        }
    }
}
