/*
 * Both properties read the first command-line element, the program path.
 */
using System;
using System.IO;

namespace pelvodex.kihon
{
    public class AppUtil
    {
        /// <summary>
        /// 拡張子なしファイル名を返す
        /// </summary>
        public static string AppName
        {
            // Strips the directory and extension, so a path ending in tool.exe yields tool.
            get { return Path.GetFileNameWithoutExtension(Environment.GetCommandLineArgs()[0]); }
        }
        public static string AppPath
        {
            get { return Environment.GetCommandLineArgs()[0]; }
        }
    }
}
