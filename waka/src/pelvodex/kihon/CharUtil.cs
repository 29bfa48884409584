using System.Text;

namespace pelvodex.kihon
{
    public static class CharUtil
    {
        /// <summary>
        /// すべての文字が半角（ASCII、半角カナ）のとき true
        /// </summary>
        public static bool isHankaku(string s)
        {
            foreach (char ch in s)
            {
                // Control characters count as half-width, and an empty string gives true.
                if (!(ch <= 0x7e || (ch >= 0xff61 && ch <= 0xff9f))) return false;
            }
            return true;
        }
        /// <summary>
        /// JIS の対応で変わる文字を Shift_JIS（CP932）の表示で使う文字に直す
        /// </summary>
        public static string sjis2utf_ch(string s)
        {
            // One way only: each left-hand character becomes the right-hand one, and nothing is
            // mapped back.
            return s.Replace('\u301c', '\uff5e').Replace('\u2016', '\u2225').Replace('\u2212', '\uff0d')
                .Replace('\u00a2', '\uffe0').Replace('\u00a3', '\uffe1').Replace('\u00ac', '\uffe2')
                .Replace('\u2014', '\u2015');
        }
        /// <summary>
        /// 濁点、半濁点を取り、清音にする（が→か、ぱ→は）
        /// </summary>
        public static string daku2sei(string s)
        {
            // FormD splits "が" into "か" and U+3099. Dropping both combining marks and recomposing
            // gives "か". The half-width voiced mark is a separate character and stays.
            string d = s.Normalize(NormalizationForm.FormD).Replace("\u3099", "").Replace("\u309a", "");
            return d.Normalize(NormalizationForm.FormC);
        }
    }
}
