/*
 * One row of Tochu data: a heading passed in by the reader, the midasi text from column 1, and one
 * KijiItem from columns 2 to 4. Search and display use midasi only.
 */
using pelvodex.kihon;
using System;

namespace pelvodex.meigetu
{
    // 頭注データの１行分
    public class TochuData
    {
        public string atama;
        public string midasi;
        public KijiList KijiList
        {
            get {
                return kijilst_;
            }
        }
        KijiList kijilst_ = new KijiList();

        public TochuData(string at , CSVRow row)
        {
            atama  = at;
            midasi = row[1];
            kijilst_.Add(new KijiItem(row , 2));
        }
        public override string ToString()
        {
            return string.Format("{0}" , midasi);
        }
        public bool find(string buf)
        {
            // An empty search string never matches.
            if (buf.Length > 0)
            {
                if (midasi.IndexOf(buf) >= 0)
                {
                    return true;
                }
            }
            return false;
        }
    }
}
