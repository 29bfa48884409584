/*
 * A year-name heading with the KijiItems listed under it. The first row supplies the heading from
 * column 0, and each row adds one KijiItem from columns 1 to 3.
 */
using pelvodex.kihon;
using System;

namespace pelvodex.meigetu
{
    public class NenjiItem
    {
        public string nengo;

        public KijiList KijiList
        {
            get {
                return kijilst_;
            }
        }

        private KijiList kijilst_ = new KijiList();

        public NenjiItem(CSVRow row)
        {
            nengo = row[0];
            addKiji(row);
        }
        public void addKiji(CSVRow row)
        {
            kijilst_.Add(new KijiItem(row , 1));
        }
        public override string ToString()
        {
            return nengo;
        }
        public bool find(string buf)
        {
            // An empty search string never matches. Otherwise the method matches any substring of
            // nengo, and nothing else.
            if (buf.Length > 0)
            {
                if (nengo.IndexOf(buf) >= 0)
                {
                    return true;
                }
            }
            return false;
        }
    }
}
