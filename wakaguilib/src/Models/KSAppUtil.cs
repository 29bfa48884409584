using System;
using System.Windows.Forms;
using waka.lib.Models;

namespace waka.gui.lib.Models
{
    public class KSAppUtil
    {
        /// <summary>
        /// An empty subtitle still yields the suffix, including its leading space.
        /// </summary>
        public static String getTitle(String subtitle)
        {
            return subtitle + " -日本文学Web図書館(2026.2)-";
        }
    }
}
