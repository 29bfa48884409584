/*
 * Handles search terms written as a reading with marks: a leading '!' or '@' picks the mode, a
 * leading '*' and a trailing '$' pick the match type, and a count can follow. getTypeText,
 * getModeText, getIchiText and getNozokuTextToggle rewrite a term, while getTypeFromText,
 * getModeFromText and getIchiFromText read those marks back. searchText turns a term into a
 * regular expression test. The class also measures and draws text one character at a time, with
 * widths in units of the font size, so that tagged text, gaiji and 縦横 runs can be laid out. All
 * methods are static and keep no state.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using pelvodex.kihon;

namespace waka.lib.Models
{
    /// <summary>
    /// Search-pattern parsing and formatting, and width measurement for vertical text.
    /// </summary>
    public class KSTextUtil
    {
        /// <summary>
        /// Pairs a TYPE with its lowercase name, used as the lookup rows in getTypeFromChar.
        /// </summary>
        public struct TYPETBL
        {
            public KSTextUtil.TYPE type;
            public string buf;

            public TYPETBL(KSTextUtil.TYPE t, string b)
            {
                type = t;
                buf = b;
            }
        }

        /// <summary>
        /// Pairs a MODE with its lowercase name, used as the lookup rows in getModeFromChar.
        /// </summary>
        public struct MODETBL
        {
            public KSTextUtil.MODE mode;
            public string buf;
            public MODETBL(KSTextUtil.MODE m, string b)
            {
                mode = m;
                buf = b;
            }
        }

        /// <summary>
        /// The mode is read from the first character: '!' gives Kanji, '@' gives Honbun, and
        /// anything else gives Yomi; InValid is returned only for null or empty text.
        /// </summary>
        public enum MODE
        {
            Yomi,
            Kanji,
            Honbun,
            InValid
        }

        /// <summary>
        /// Marks on the reading: a leading '*' gives Bubun, a trailing '$' gives Kanzen, both give
        /// Kouho, and neither gives Zenpo; InValid covers empty text or a bare mode mark.
        /// </summary>
        public enum TYPE
        {
            Bubun,
            Zenpo,
            Kouho,
            Kanzen,
            InValid
        }

        /// <summary>
        /// 文字列から分ける
        /// </summary>
        /// <param name="buf"></param>
        /// <param name="lst"></param>
        public static void getTateyokoTextList(string buf, ref List<KSTextItem> lst)
        {
            // sv holds the current run; a new KSTextItem starts whenever the next character's
            // isHankakuChar result differs from the run's. Items are appended to lst, which is not
            // cleared, and an empty buf adds nothing.
            string sv = "";
            for (int i=0; i<buf.Length; i++)
            {
                var ch = buf.Substring(i, 1);
                if (sv.Length > 0)
                {
                    if ((ch.isHankakuChar() != sv.isHankakuChar()))
                    {
                        lst.Add(new KSTextItem(sv));
                        sv = "";
                    }
                }
                sv += ch;
            }
            // Flushes the last run, which the loop never closes itself.
            if (sv.Length > 0)
            {
                lst.Add(new KSTextItem(sv));
            }
        }




        /// <summary>
        /// Draws one character at a time, advancing by calcCharWidth with the font height as the
        /// unit; returns the total advance.
        /// </summary>
        public static float drawText(System.Drawing.Graphics g, string text, float sx, float sy, System.Drawing.Font fnt, System.Drawing.Brush brs, bool bCalcWidth)
        {
            // currentPos advances from sx, so each character is drawn after the width of the ones
            // before it.
            float currentPos = sx;
            System.Drawing.StringFormat format = new System.Drawing.StringFormat();
            for (var i = 0; i < text.Length; i++)
            {
                var ch = text.Substring(i, 1);
                g.DrawString(ch, fnt, brs, currentPos, sy, format);
                // The font height is passed as fs, so a full-width character advances one height;
                // with bCalcWidth set, a half-width one advances half (height 20 gives 10).
                float width = calcCharWidth(ch, fnt.Height,  bCalcWidth);
                currentPos += width;

            }

            return currentPos - sx;
        }
        /// <summary>
        /// Width in units of fs. A gaiji with a file name counts as 1, U+2009 as 0.5, a newline as
        /// 0.2, and U+2005 as 1. When bCalcWidth is set, half-width characters count as 0.5.
        /// </summary>
        public static float calcCharWidth(string text, float fs, bool bCalcWidth)
        {
            // Each tag either adds to the running width or, for 項段, closes the current segment.
            TagList lst = TagTextUtil.parseText(text);
            float sumWidth = 0;
            float resetMaxWidth = 0;
            /*
             * 項段は、改行する
             */
            foreach (var tag in lst)
            {
                // A 外字 tag without fname adds no width.
                if (tag.getName() == "外字")
                {
                    if (!string.IsNullOrEmpty(tag.getValue("fname")))
                    {
                        sumWidth++;
                    }
                }
                else if (tag.getName() == "項段")
                {
                    // 項段 starts a new line, so the result is the widest of the segments.
                    resetMaxWidth = Math.Max(resetMaxWidth, sumWidth);
                    sumWidth = 0;
                }
                else if (tag.isText())
                {
                   var tagText = tag.ToString();
                    for (var i = 0; i < tagText.Length; i++)
                    {
                        var ch = tagText[i];
                        // 8201 and 8197 are the char codes of U+2009 and U+2005.
                        if (ch == 8201)
                        {
                            sumWidth += 0.5f;
                        }
                        else if (ch == '\n')
                        {
                            sumWidth += 0.2f;
                        }
                        else if (ch == 8197)
                        {
                            sumWidth += 1;
                        }
                        else
                        {
                            // Without bCalcWidth every other character counts as one full unit,
                            // half-width or not.
                            if (bCalcWidth)
                            {
                                if (ch.ToString().isHankaku())
                                {
                                    sumWidth += 0.5f;
                                }
                                else
                                {
                                    sumWidth += 1;
                                }
                            }
                            else
                            {
                                sumWidth += 1;
                            }

                        }

                    }
                }
            }
            // Keeps the widest segment. For example, if 項段 splits the text into segments of 2 and
            // 1 characters, resetMaxWidth is 2 and sumWidth ends at 1, so the result is 2*fs.
            sumWidth = resetMaxWidth > sumWidth ? resetMaxWidth : sumWidth;

            return sumWidth * fs;
        }

        /// <summary>
        /// タグ付書式抜き長さ
        /// 字数ではなくピクセル数
        /// </summary>
        /// <param name="tag"></param>
        /// <param name="fs"></param>
        /// <returns></returns>
        public static float calcTagTextWidth(string text, float fs, bool bCalcWidth)
        {
            // Any parse error text left in err is not consulted; the tags parsed are measured.
            TagList lst = new TagList();
            string err = "";
            TagTextUtil.parseText(text, ref lst, false, ref err);
            var bTateyoko = false;
            float width = 0;
            /*
             * 縦横はひらがな一文字
             */
            foreach (var tag in lst)
            {
                // The 縦横 open and close tags themselves add no width.
                if (tag.isOpen() && tag.getName() == "縦横")
                {
                    bTateyoko = true;
                }
                else if (tag.isClose() && tag.getName() == "縦横")
                {
                    bTateyoko = false;
                }
                else if (bTateyoko)
                {
                    // Each tag between the open and close 縦横 tags counts as one full-width
                    // character, whatever its length; a text "12" there adds fs, not 2*fs.
                    width += calcCharWidth("あ", fs,  bCalcWidth);
                }
                else
                {
                    // Tags outside 縦横 are measured through calcCharWidth, so gaiji, 項段 and
                    // half-width rules apply to them.
                    width += calcCharWidth(tag.getText(), fs, bCalcWidth);
                }
            }
            return width;
        }

        /// <summary>
        /// The lookups below throw on an unknown name, so callers must pass only the listed
        /// strings.
        /// </summary>
        private static TYPE getTypeFromChar(string buf)
        {
            // Matching is exact and case-sensitive, so "Bubun" or "invalid" reaches the throw
            // below.
            List<TYPETBL> lst = new List<TYPETBL>();
            lst.Add(new TYPETBL(TYPE.Bubun, "bubun"));
            lst.Add(new TYPETBL(TYPE.Zenpo, "zenpo"));
            lst.Add(new TYPETBL(TYPE.Kouho, "kouho"));
            lst.Add(new TYPETBL(TYPE.Kanzen, "kanzen"));
            foreach (var item in lst)
            {
                if (buf == item.buf)
                {
                    return item.type;
                }
            }
            throw new System.Exception("無効な形式です(getTypeFromChar) TYPE=" + buf);
        }
        /// <summary>
        /// There is no row for InValid, so its name cannot be turned into a MODE.
        /// </summary>
        private static MODE getModeFromChar(string buf)
        {
            List<MODETBL> lst = new List<MODETBL>();
            lst.Add(new MODETBL(MODE.Honbun, "honbun"));
            lst.Add(new MODETBL(MODE.Kanji, "kanji"));
            lst.Add(new MODETBL(MODE.Yomi, "yomi"));
            foreach (var item in lst)
            {
                if (buf == item.buf)
                {
                    return item.mode;
                }
            }

            throw new System.Exception("無効な形式です(getModeFromChar) MODE=" + buf);
        }

        /// <summary>
        /// 突間照合用URLエンコード
        /// </summary>
        /// <param name="buf"></param>
        /// <returns></returns>
        public static string urlenc(string buf)
        {
            // HttpUtility.UrlEncode writes spaces as '+' and non-ASCII characters as UTF-8 percent
            // escapes.
            return System.Web.HttpUtility.UrlEncode(buf);
        }
        /// <summary>
        /// バッファ出力時にモードごとにフォーマットをつける
        /// </summary>
        /// <param name="buf"></param>
        /// <param name="modeStr">"honbun","kanji","yomi"</param>
        /// <returns></returns>
        public static string getModeText(string buf, string mode)
        {
            // An unknown mode name throws from getModeFromChar before any text is changed.
            return getModeText(buf, getModeFromChar(mode));
        }
        /// <summary>
        /// Strips existing mode marks before adding the new one. Kanji mode also removes the * and
        /// $ type marks.
        /// </summary>
        public static string getModeText(string buf, MODE mode)
        {
            // The '!' and '@' marks are removed wherever they appear, not only at the start. For
            // example, "@*かぜ" in Kanji mode becomes "*かぜ", then "かぜ", then "!かぜ"; in Yomi mode it
            // stays "*かぜ" with no mark.
            string retstr = buf;
            retstr = retstr.Replace("!", "");
            retstr = retstr.Replace("@", "");
            switch (mode)
            {
                case MODE.Kanji:
                    retstr = "!" + getYomiText(retstr);
                    break;
                case MODE.Honbun:
                    retstr = "@" + retstr;
                    break;
                case MODE.Yomi:
                    break;
            }
            return retstr;
        }


        /// <summary>
        /// A leading '-' marks an exclusion term; this adds or removes it. An empty string is
        /// returned as it is.
        /// </summary>
        public static string getNozokuTextToggle(string buf)
        {
            string retstr = buf;
            if (buf.Length > 0)
            {
                if (buf[0] == '-')
                {
                    retstr = retstr.Substring(1);
                }
                else
                {
                    retstr = "-" + retstr;
                }
            }
            return retstr;
        }
        public static bool isModeChar(char tgtch)
        {
            // '!' marks Kanji and '@' marks Honbun, matching getModeFromText.
            char[] chars = { '!', '@' };
            foreach (var ch in chars)
            {
                if (ch == tgtch)
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// バッファ入力時に文字列から形式を判断する
        /// </summary>
        /// <param name="buf"></param>
        /// <returns></returns>
        public static TYPE getTypeFromText(string buf)
        {
            // Type marks are judged only after removeSujiFromText, the same call getIchiText
            // applies before it appends a count.
            if (buf == null || buf.Length == 0)
            {
                return TYPE.InValid;
            }
            var bufs = buf.removeSujiFromText();
            if (bufs.Length == 0 || (isModeChar(bufs[0]) && bufs.Length < 2))
            {
                return TYPE.InValid;
            }
            /*
             * モードより最初の文字を獲り出す
             */
            char firstChar = bufs[0];
            // Only one mode mark at position 0 is skipped. For example, "!*かぜ" gives '*' and
            // therefore Bubun, "かぜ$" gives Kanzen, and "かぜ" gives Zenpo.
            if (isModeChar(firstChar))
            {
                firstChar = bufs[1];
            }
            char lastChar = bufs[bufs.Length - 1];
            // Both marks are tested before either alone, so "*かぜ$" is Kouho rather than Bubun.
            if (firstChar == '*' && lastChar == '$')
            {
                return TYPE.Kouho;
            }
            if (firstChar == '*')
            {
                return TYPE.Bubun;
            }
            if (lastChar == '$')
            {
                return TYPE.Kanzen;
            }
            return TYPE.Zenpo;
        }
        /// <summary>
        /// バッファ入力時に文字列から形式を判断する
        /// </summary>
        /// <param name="buf"></param>
        /// <returns></returns>
        public static MODE getModeFromText(string buf)
        {
            if (buf == null || buf.Length == 0)
            {
                return MODE.InValid;
            }
            // Only the first character is looked at, so a mark later in the text does not change
            // the mode.
            char firstChar = buf[0];
            if (firstChar == '!')
            {
                return MODE.Kanji;
            }
            else if (firstChar == '@')                                                     // 本文
            {
                return MODE.Honbun;
            }
            return MODE.Yomi;
        }
        /// <summary>
        /// 読みを抜く
        /// </summary>
        /// <param name="buf"></param>
        /// <returns></returns>
        public static string getYomiText(string buf)
        {
            if (buf == null || buf.Length == 0)
            {
                return "";
            }
            // Removes every mark wherever it appears, leaving the bare reading that searchText and
            // getTypeText build on.
            return buf.Replace("*", "").Replace("$", "").Replace("!", "").Replace("@", "");
        }

        /// <summary>
        /// 一致数を抜き出す
        /// </summary>
        /// <param name="buf"></param>
        /// <returns></returns>
        public static int getIchiFromText(string buf)
        {
            int ichi = 0;
            // If parsing fails, TryParse sets ichi to 0, so a term with no count reads as 0.
            int.TryParse(buf.getSujiFromText(), out ichi);
            return ichi;
        }
        /// <summary>
        /// 一致数の値を付与する
        /// </summary>
        /// <param name="buf"></param>
        /// <param name="ichi"></param>
        /// <returns></returns>
        public static string getIchiText(string buf, int ichi)
        {
            // A count of 0 or less is dropped, so getIchiFromText on the result gives 0 again.
            string retstr = buf.removeSujiFromText();
            if (ichi > 0)
            {
                retstr += ichi.ToString();
            }
            return retstr;
        }

        /// <summary>
        /// バッファ出力時に形式追加する
        /// 番兵付き先頭部分/途中/[_$]/末尾[*$]/完全一致/
        /// 完全一致は読みから番兵を剥がす
        /// </summary>
        /// <param name="buf"></param>
        /// <param name="type">"bubun","kouho","zenpo","kanzen"</param>
        /// <returns></returns>
        public static string getTypeText(string buf, string type)
        {
            return getTypeText(buf, getTypeFromChar(type));
        }
        /// <summary>
        /// Rebuilds the type marks on the reading text. The mode mark is put back except for Kanji,
        /// which is returned with no mode mark.
        /// </summary>
        public static string getTypeText(string buf, TYPE type)
        {
            // The mode is read before getYomiText strips the marks. For example, "@かぜ" with Kouho
            // becomes "かぜ", then "*かぜ$", then "@*かぜ$", which getTypeFromText reads back as Kouho.
            MODE mode = getModeFromText(buf);
            string retstr = getYomiText(buf);
            retstr = retstr.Replace("$", "");
            switch (type)
            {
                case TYPE.Bubun:
                    retstr = "*" + retstr;
                    break;
                case TYPE.Kouho:
                    retstr = "*" + retstr + "$";
                    break;
                case TYPE.Kanzen:
                    retstr = retstr + "$";
                    break;
                case TYPE.Zenpo:
                    break;
                default:
                    throw new System.Exception("無効な形式です(getTypeText) TYPE=" + type.ToString());
            }
            // Kanji terms come back without '!', so applying getModeText with Kanji afterwards
            // would strip the new '*' and '$' again.
            if (mode != MODE.Kanji)
            {
                retstr = getModeText(retstr, mode);
            }

            return retstr;
        }

        /// <summary>
        /// 正規表現で検索文字を検索
        /// </summary>
        /// <param name="buf">照合される文字列</param>
        /// <param name="searchBuf">検索文字</param>
        /// <returns></returns>
        public static bool searchText(string buf, string searchBuf)
        {
            // The mode marks are dropped by getYomiText, so the search depends only on the reading
            // and the type.
            var type = KSTextUtil.getTypeFromText(searchBuf);
            // Regex.Escape keeps characters in the reading from acting as regular expression
            // syntax.
            var yomibuf = Regex.Escape(KSTextUtil.getYomiText(searchBuf).removeSujiFromText());
            bool handan = false;
            switch (type)
            {
                /*
                 * 先頭一致
                 */
                case TYPE.Zenpo:
                    {
                        // Zenpo matches text that starts with the reading, so "かぜ" matches
                        // "かぜふけば".
                        handan = Regex.IsMatch(buf, "^" + yomibuf + ".*");
                    }
                    break;
                /*
                 * 後方一致
                 */
                case TYPE.Kouho:
                    {
                        // Kouho matches text that ends with the reading, so "*かぜ$" matches "あきかぜ".
                        handan = Regex.IsMatch(buf, ".*" + yomibuf + "$");
                    }
                    break;
                /*
                 * 部分一致
                 */
                case TYPE.Bubun:
                    {
                        handan = Regex.IsMatch(buf, ".*" + yomibuf + ".*");
                    }
                    break;
                /*
                 * 完全一致
                 */
                case TYPE.Kanzen:
                    {
                        handan = Regex.IsMatch(buf, "^" + yomibuf + "$");
                    }
                    break;
            }
            // An InValid type matches no case in the switch above, so it leaves the result false.
            return handan;
        }
    }
}
