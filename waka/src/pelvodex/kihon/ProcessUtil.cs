using System.Diagnostics;

namespace pelvodex.kihon
{
    public static class ProcessUtil
    {
        /// <summary>
        /// ファイルやフォルダを関連付けられたアプリで開く
        /// </summary>
        public static void openRelativeApp(string path)
        {
            // UseShellExecute must be true for a document or folder to open in its associated
            // application.
            Process.Start(new ProcessStartInfo(path) { UseShellExecute = true });
        }
    }
}
