using System.Collections.Generic;

namespace pelvodex.kihon
{
    /// <summary>
    /// 区切り文字で分けた文字列のリスト。空の項目も残す
    /// </summary>
    public class Tokens : List<string>
    {
        /// <summary>
        /// Split keeps empty items. For example, "a,,b" gives three entries, and null or empty text
        /// gives one empty entry.
        /// </summary>
        public Tokens(string text, char[] seps)
        {
            AddRange((text ?? "").Split(seps));
        }
        public Tokens(string text, char sep) : this(text, new char[] { sep })
        {
        }
        /// <summary>
        /// text が null のとき null を返す
        /// </summary>
        public static List<string> createStrListFromText(string text, char sep)
        {
            if (text == null) return null;
            return new List<string>(text.Split(sep));
        }
    }

    public static class TokenUtil
    {
        /// <summary>
        /// 半角・全角の空白を取り除く
        /// </summary>
        public static string delSpace2(string s)
        {
            return s.Replace(" ", "").Replace("　", "");
        }
    }
}
