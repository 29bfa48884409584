using System.Collections.Generic;
using System.Text;

namespace pelvodex.kihon
{
    /// <summary>
    /// テキストの断片。isKakko は検索語の部分
    /// </summary>
    public class TokenItem
    {
        public string token;
        public bool isKakko;

        public TokenItem(string t, bool b)
        {
            token = t;
            isKakko = b;
        }
    }

    public class TokenList : List<TokenItem>
    {
        /// <summary>
        /// 検索語の部分を【】で囲んでつなげる
        /// </summary>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            foreach (TokenItem t in this)
            {
                // The brackets are only for display. token itself does not contain them.
                sb.Append(t.isKakko ? "【" + t.token + "】" : t.token);
            }
            return sb.ToString();
        }
    }

    public static class TokenListUtil
    {
        /// <summary>
        /// text を検索語とそれ以外に分けて tks に追加する。いちばん前に出る検索語を取り、同じ位置なら長いほうを取る。
        /// 例: "あきのたの" を {"のた"} で分けると "あき", 【のた】, "の"
        /// </summary>
        public static void createTokenListFromSearchList(string text, List<string> searchlst, ref TokenList tks)
        {
            // Tokens are appended to tks, which must not be null. An empty text adds nothing.
            int pos = 0;
            while (pos < text.Length)
            {
                int hitpos = -1;
                string hit = "";
                foreach (string s in searchlst)
                {
                    // An empty word would match at pos every time and never advance.
                    if (string.IsNullOrEmpty(s))
                    {
                        continue;
                    }
                    // This is an ordinal, case-sensitive search. Every word is searched again from
                    // pos on each round.
                    int p = text.IndexOf(s, pos, System.StringComparison.Ordinal);
                    // At the same position the longer word wins. With equal length, the earlier
                    // word in the list wins.
                    if (p >= 0 && (hitpos < 0 || p < hitpos || (p == hitpos && s.Length > hit.Length)))
                    {
                        hitpos = p;
                        hit = s;
                    }
                }
                if (hitpos < 0)
                {
                    tks.Add(new TokenItem(text.Substring(pos), false));
                    break;
                }
                // Back-to-back hits give no empty plain token.
                if (hitpos > pos)
                {
                    tks.Add(new TokenItem(text.Substring(pos, hitpos - pos), false));
                }
                tks.Add(new TokenItem(hit, true));
                // Hits never overlap: "aaa" with {"aa"} gives 【aa】 then "a".
                pos = hitpos + hit.Length;
            }
        }
    }
}
