using pelvodex.kihon;
using waka.lib.Models;
using wakalib.login.Models;
using wakamoji.lib;

namespace waka.gui.lib
{
    internal class TebikiHelper
    {
        /// <summary>
        /// Process.Start with a URL string opens it in the default browser through the shell.
        /// </summary>
        public static void OpenTebikiUrl()
        {
            var url = "https://www.classics-manual.example/manual/tebiki/";
            System.Diagnostics.Process.Start(url);
        }

        public static void OpenSakushaTebikiUrl()
        {
            var url = "https://www.classics-manual.example/manual/sakusyakensaku/";
            System.Diagnostics.Process.Start(url);
        }
    }
}
