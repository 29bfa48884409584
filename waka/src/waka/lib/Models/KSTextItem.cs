/*
 * Wraps one text string for a vertical-layout check.
 */
using System.Text.RegularExpressions;
using System.Windows.Forms.VisualStyles;
using pelvodex.kihon;

namespace waka.lib.Models
{
    public class KSTextItem
    {
        public string text;
        /// <summary>
        /// Returns true when text passes isNumeric and has at most maxKeta characters; for example,
        /// "12" with maxKeta 2 gives true and "123" gives false.
        /// </summary>
        public bool isTateyoko(int maxKeta)
        {

            if (text.isNumeric() && text.Length <= maxKeta)
            {
                return true;
            }
            return false;
        }
        public KSTextItem(string t)
        {
            bool isRomaji = Regex.IsMatch(t, "[- ]");
            text = t;

        }
    }
}
