using System;
using System.IO;
using System.Text.RegularExpressions;

namespace pelvodex.kihon
{
    /// <summary>
    /// パスと文字列の拡張メソッド
    /// </summary>
    public static class StringExtensions
    {
        public static string combine(this string dir, string name)
        {
            return Path.Combine(dir, name);
        }
        /// <summary>
        /// ファイルがないとき bThrow なら msg を付けて例外を投げ、そうでなければ false を返す
        /// </summary>
        public static bool existFile(this string path, bool bThrow, string msg)
        {
            if (File.Exists(path)) return true;
            // The message includes msg and the path.
            if (bThrow) throw new FileNotFoundException("ファイルがありません " + msg + " PATH=" + path, path);
            return false;
        }
        public static bool existDir(this string path, bool bThrow, string msg)
        {
            if (Directory.Exists(path)) return true;
            if (bThrow) throw new DirectoryNotFoundException("フォルダがありません " + msg + " PATH=" + path);
            return false;
        }
        /// <summary>
        /// フォルダがなければ作り、そのパスを返す。作れないとき bThrow でなければ例外を投げない
        /// </summary>
        public static string createDirIfNotExist(this string path, bool bThrow)
        {
            try
            {
                // When bThrow is false, failures are swallowed and the path is returned whether or
                // not the folder exists.
                if (!Directory.Exists(path)) Directory.CreateDirectory(path);
            }
            catch (Exception)
            {
                if (bThrow) throw;
            }
            return path;
        }
        public static void deleteFileIfExist(this string path)
        {
            if (File.Exists(path)) File.Delete(path);
        }
        public static string getDirectoryName(this string path)
        {
            return Path.GetDirectoryName(path);
        }
        public static string getFileNameWithoutExtension(this string path)
        {
            return Path.GetFileNameWithoutExtension(path);
        }
        public static int toInt(this string s, int def)
        {
            return ConvUtil.toInt(s, def);
        }
        /// <summary>
        /// 半角数字だけからなるとき true
        /// </summary>
        public static bool isNumeric(this string s)
        {
            // Only ASCII digits pass. Full-width digits, signs, spaces and "" give false.
            return !string.IsNullOrEmpty(s) && Regex.IsMatch(s, "^[0-9]+$");
        }
        /// <summary>
        /// すべて半角（ASCII と半角カナ）のとき true
        /// </summary>
        public static bool isHankaku(this string s)
        {
            return CharUtil.isHankaku(s);
        }
        /// <summary>
        /// 先頭の1文字が半角のとき true
        /// </summary>
        public static bool isHankakuChar(this string s)
        {
            // Checks one UTF-16 unit only. A lone high surrogate is over 0x7e, so it gives false.
            return s.Length > 0 && CharUtil.isHankaku(s.Substring(0, 1));
        }
        /// <summary>
        /// 末尾の数字を取り出す。なければ ""
        /// </summary>
        public static string getSujiFromText(this string s)
        {
            // The match can be empty: "abc12" gives "12", and "12abc" gives "".
            return Regex.Match(s, "[0-9]*$").Value;
        }
        /// <summary>
        /// 末尾の数字を取り除く
        /// </summary>
        public static string removeSujiFromText(this string s)
        {
            // "abc12" gives "abc", and "123" gives "".
            return Regex.Replace(s, "[0-9]*$", "");
        }
    }
}
