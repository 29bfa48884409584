using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;

namespace pelvodex.kihon
{
    /// <summary>
    /// タグ付テキスト &lt;名前 属性="値" 属性=値&gt;テキスト&lt;/名前&gt;、空タグ &lt;名前 .../&gt; の解析
    /// </summary>
    public static class TagTextUtil
    {
        /// <summary>
        /// \G ties the match to the index passed to Match, so only a reference starting exactly at
        /// that '&amp;' counts. IgnoreCase allows "&amp;#X1F;" and upper-case hex digits.
        /// </summary>
        private static readonly Regex charRef_ = new Regex(@"\G&#(x[0-9a-f]+|[0-9]+);", RegexOptions.IgnoreCase);

        public static TagList parseText(string text)
        {
            TagList lst = new TagList();
            string err = "";
            // The error text is discarded, and character references stay ordinary text.
            parseText(text, ref lst, false, ref err);
            return lst;
        }
        public static void parseText(string text, ref TagList lst, bool bCharRef, ref string err)
        {
            int idx = 0;
            parseText(text, ref idx, ref lst, bCharRef, ref err);
        }
        /// <summary>
        /// text の idx から末尾までを lst に追加し、idx を末尾にする。
        /// '&gt;' のない '&lt;' は err にメッセージを入れ、そこから先をテキストにする。
        /// bCharRef なら文字参照 &amp;#..; をそれだけでひとつのテキストにする。
        /// 終了タグは同じ名前のいちばん内側の開始タグを閉じる。閉じない開始タグ（&lt;外字 fname=..&gt; など）はそのまま
        /// </summary>
        public static void parseText(string text, ref int idx, ref TagList lst, bool bCharRef, ref string err)
        {
            // opens belongs to this call, so tags left open by an earlier call do not wrap text in
            // this one.
            List<TagBase> opens = new List<TagBase>();
            StringBuilder sb = new StringBuilder();
            while (idx < text.Length)
            {
                char ch = text[idx];
                if (ch == '<')
                {
                    int end = findTagEnd(text, idx);
                    if (end < 0)
                    {
                        err = "タグが閉じていません pos=" + idx.ToString();
                        // The rest of the text, including the '<', becomes text under the tags
                        // that are still open.
                        sb.Append(text, idx, text.Length - idx);
                        idx = text.Length;
                        break;
                    }
                    // Text is flushed before the tag, so it carries only the tags open before this
                    // one.
                    addText(sb, opens, lst);
                    TagBase tag = createTag(text.Substring(idx + 1, end - idx - 1));
                    lst.Add(tag);
                    if (tag.isClose())
                    {
                        // Closes the innermost open tag with the same name, so "<a><b></a>" leaves
                        // b open. An unmatched close is still added to lst but changes nothing.
                        int i = opens.FindLastIndex(t => t.getName() == tag.getName());
                        if (i >= 0)
                        {
                            opens.RemoveAt(i);
                        }
                    }
                    else if (text[end - 1] != '/')
                    {
                        // "<x/>" ends in '/', so Empty tags never enter opens and never wrap text.
                        opens.Add(tag);
                    }
                    idx = end + 1;
                    continue;
                }
                if (bCharRef && ch == '&')
                {
                    Match m = charRef_.Match(text, idx);
                    if (m.Success)
                    {
                        addText(sb, opens, lst);
                        // Flushing before and after makes the reference a text item of its own,
                        // with the same attributes as the text around it.
                        sb.Append(m.Value);
                        addText(sb, opens, lst);
                        idx += m.Length;
                        continue;
                    }
                }
                sb.Append(ch);
                idx++;
            }
            // Tags still open at the end are dropped without an error.
            addText(sb, opens, lst);
        }

        /// <summary>
        /// 表示の1文字ずつに分ける。サロゲートペア、タグ（&lt;外字 fname=..&gt; など）、文字参照 &amp;#..; はひとつ
        /// </summary>
        public static List<string> createCharList(string text)
        {
            List<string> lst = new List<string>();
            int i = 0;
            while (i < text.Length)
            {
                int len = 1;
                if (text[i] == '<')
                {
                    int end = findTagEnd(text, i);
                    // An unclosed '<' becomes a one-character item.
                    if (end > 0) len = end - i + 1;
                }
                else if (char.IsHighSurrogate(text[i]) && i + 1 < text.Length && char.IsLowSurrogate(text[i + 1]))
                {
                    // An unpaired surrogate stays a one-character item.
                    len = 2;
                }
                else if (text[i] == '&')
                {
                    Match m = charRef_.Match(text, i);
                    if (m.Success) len = m.Length;
                }
                lst.Add(text.Substring(i, len));
                i += len;
            }
            return lst;
        }

        /// <summary>
        /// '&lt;' の位置 stt から対応する '&gt;' の位置。= のあとの引用符の中の '&gt;' は飛ばす。ないとき -1
        /// </summary>
        private static int findTagEnd(string text, int stt)
        {
            // Quotes only hide '>' right after '='. In `<a b="x>y">` the end is the last '>'.
            for (int i = stt + 1; i < text.Length; i++)
            {
                char ch = text[i];
                if (ch == '>')
                {
                    return i;
                }
                if (ch == '=' && i + 1 < text.Length && (text[i + 1] == '"' || text[i + 1] == '\''))
                {
                    // Jumps to the matching quote, and the loop's i++ resumes after it. With no
                    // closing quote, the tag counts as unclosed.
                    i = text.IndexOf(text[i + 1], i + 2);
                    if (i < 0)
                    {
                        return -1;
                    }
                }
            }
            return -1;
        }

        /// <summary>
        /// &lt; &gt; の中身からタグを作る。値は引用符で囲むか、空白までの文字列。値のない属性は値 ""
        /// </summary>
        private static TagBase createTag(string inner)
        {
            TagBase.Kind kind = TagBase.Kind.Open;
            if (inner.StartsWith("/"))
            {
                kind = TagBase.Kind.Close;
                inner = inner.Substring(1);
            }
            else if (inner.EndsWith("/"))
            {
                kind = TagBase.Kind.Empty;
                inner = inner.Substring(0, inner.Length - 1);
            }
            // The name runs up to the first whitespace, and "<>" gives the name "".
            int i = 0;
            while (i < inner.Length && !char.IsWhiteSpace(inner[i])) i++;
            TagBase tag = new TagBase(kind, inner.Substring(0, i), "");
            while (true)
            {
                while (i < inner.Length && char.IsWhiteSpace(inner[i])) i++;
                if (i >= inner.Length)
                {
                    break;
                }
                // The name stops at whitespace or '='. Spaces around '=' therefore split it: `a =
                // "x"` gives a="" and an unnamed attribute "x".
                int s = i;
                while (i < inner.Length && !char.IsWhiteSpace(inner[i]) && inner[i] != '=') i++;
                string name = inner.Substring(s, i - s);
                string value = "";
                if (i < inner.Length && inner[i] == '=')
                {
                    i++;
                    if (i < inner.Length && (inner[i] == '"' || inner[i] == '\''))
                    {
                        int e = inner.IndexOf(inner[i], i + 1);
                        // With no closing quote, the value runs to the end.
                        if (e < 0) e = inner.Length;
                        value = inner.Substring(i + 1, e - i - 1);
                        // i can pass the end. The loops above check i < inner.Length and stop.
                        i = e + 1;
                    }
                    else
                    {
                        s = i;
                        while (i < inner.Length && !char.IsWhiteSpace(inner[i])) i++;
                        value = inner.Substring(s, i - s);
                    }
                }
                // A repeated attribute name keeps the last value.
                tag.Attrs.add(name, value);
            }
            return tag;
        }

        /// <summary>
        /// たまったテキストを、囲んでいるタグの名前と属性を付けて追加する
        /// </summary>
        private static void addText(StringBuilder sb, List<TagBase> opens, TagList lst)
        {
            // This means adjacent tags produce no empty text item.
            if (sb.Length == 0)
            {
                return;
            }
            TagBase tag = new TagBase(TagBase.Kind.Text, "", sb.ToString());
            // opens runs outermost first, so an inner attribute overwrites an outer one of the
            // same name. For example, <a x="1"><b x="2">t gives a="", x="2", b="".
            foreach (TagBase open in opens)
            {
                // If an attribute already uses the tag's name, its value is kept rather than set
                // to "".
                if (!tag.Attrs.isValid(open.getName()))
                {
                    tag.Attrs.add(open.getName(), "");
                }
                foreach (AttrItem a in open.Attrs)
                {
                    tag.Attrs.add(a.Name, a.Value);
                }
            }
            lst.Add(tag);
            sb.Clear();
        }
    }
}
