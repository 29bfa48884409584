/*
 * A list of laid-out lines that the composer appends to. addLine copies a paragraph's layout
 * settings onto a new line, and addLineNextGyo does the same for wrapped continuations and clears
 * StartLine. get, Last and Last2 give access by index or from the end.
 */
using System.Collections.Generic;

namespace waka.lib.Models
{
    public class WakaWaxLines : List<WakaWaxLine>
    {
        public WakaWaxLine get(int index)
        {
            // An out-of-range index gives null instead of throwing.
            if (index < 0 || this.Count <= index) return null;
            return this[index];
        }

        public WakaWaxLine addLineNextGyo(WakaTagPara para)
        {
            WakaWaxLine wl = addLine(para);
            wl.StartLine = false;//天付き改行が表示されない不具合対応
            return wl;
        }

        public WakaWaxLine addLine(WakaTagPara para)
        {
            WakaWaxLine line = new WakaWaxLine();
            line.Yokokei = para.Yokokei;
            line.ShitaSoroe = para.ShitaSoroe;
            line.Name = para.Name;
            line.Jisage = para.Jisage;
            line.Mondo = para.Mondo;

            Add(line);
            return line;
        }

        /// <summary>
        /// 最後尾行
        /// </summary>
        public WakaWaxLine Last
        {
            get
            {
                // Throws ArgumentOutOfRangeException on an empty list, unlike Last2, which returns
                // null when there are fewer than two lines.
                return this[this.Count - 1];
            }
        }

        /// <summary>
        /// 後から２番目の行
        /// 長い奴の行間調節で使用する
        /// </summary>
        public WakaWaxLine Last2
        {
            get
            {
                if (this.Count < 2) return null;
                return this[this.Count - 2];
            }
        }
    }
}
