/*
 * Holds one entry of a list: the numeric fields and Text come from a CSV row read by
 * HbnItemReader, and the Text* fields come from HbnItemUtil.DivText.
 */
using System;
using System.Linq;
using System.Text;
using static waka.lib.Models.Constant;

namespace waka.lib.Models
{
    public class HbnItem
    {
        public int Index { get; set; }
        public int FileId { get; set; }
        /// <summary>
        /// StartGyo and EndGyo come from the third and fourth CSV columns.
        /// </summary>
        public int StartGyo { get; set; }
        public int EndGyo { get; set; }
        public int Order { get; set; }
        public string FileName { get; set; }
        public string Text { get; set; }
        /// <summary>
        /// DivText cuts these fields from fixed Shift_JIS byte columns of one line; HbnItemReader
        /// leaves them unset.
        /// </summary>
        public string TextApp { get; set; }
        public string TextKan { get; set; }
        public string TextShumei { get; set; }
        public string TextShubetu { get; set; }
        public string TextUtaBango { get; set; }
        public string TextShuUchi { get; set; }
        public string TextHonbun { get; set; }

        public enum ShuruiEnum
        {
            歌,
            判,
            評,
            詞,
            作,
            解,
            次,
            左,
            None
        }

        /// <summary>
        /// Starts as None; neither HbnItemReader nor DivText assigns it.
        /// </summary>
        public ShuruiEnum Shurui { get; set; } = ShuruiEnum.None;
        public override string ToString()
        {
            return base.ToString();
        }
        public string GetContent()
        {
            StringBuilder builder = new StringBuilder();
            builder.Append("国 ");
            return builder.ToString();
        }
    }
}
