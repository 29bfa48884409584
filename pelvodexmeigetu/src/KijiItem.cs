/*
 * One entry from a tab-separated index row: the text, the kan and page numbers that MeigUtil uses
 * to open an image, and the number of the row it came from.
 */
using pelvodex.kihon;
using System;
using System.Linq;
using System.Text;

namespace pelvodex.meigetu
{
    public class KijiItem
    {
        public string kiji;
        public int kan;
        public int page;

        private int idx_;

        public int Index
        {
            get {
                return idx_;
            }

            set {
                idx_ = value;
            }
        }

        public string pretext = "";

        public KijiItem()
        {
        }
        /// <summary>
        /// stt is a column offset: columns stt, stt+1 and stt+2 give kiji, kan and page.
        /// </summary>
        public KijiItem(CSVRow row , int stt)
        {
            kiji = row[stt];
            kan = ConvUtil.toInt(row[stt + 1] , 0);
            page = ConvUtil.toInt(row[stt + 2] , 0);
            idx_ = row.GyoNo;
        }
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(pretext);
            sb.Append(kiji);
            return sb.ToString();
        }
        /// <summary>
        /// Matches against ToString, so pretext counts too. An empty buf always matches, because
        /// IndexOf returns 0 for it.
        /// </summary>
        public bool findText(string buf)
        {
            if (ToString().IndexOf(buf) >= 0) { return true; }
            return false;
        }
    }
}
