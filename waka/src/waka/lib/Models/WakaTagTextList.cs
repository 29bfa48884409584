/*
 * A serializable list of WakaTagText. ToString concatenates each item's text, and write stores a
 * count followed by each item's own binary form.
 */
using pelvodex.kihon;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace waka.lib.Models
{
    [System.Serializable()]
    public class WakaTagTextList : List<WakaTagText>
    {
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();

            foreach (WakaTagText item in this)
            {
                sb.Append(item.ToString());
            }
            return sb.ToString();
        }

        public void write(BinaryWriter bw)
        {
            BinUtil bin;
            bin = new BinUtil(bw);
            bin.wi(Count);
            foreach (WakaTagText it in this)
            {
                it.write(bw);
            }
        }
        /// <summary>
        /// Reads the count first, then that many items. It appends them to whatever the list
        /// already holds without clearing it.
        /// </summary>
        public void read(BinaryReader br)
        {
            BinUtil bu;
            bu = new BinUtil(br);
            int n;
            n = bu.ri();
            for (int i = 0; i < n; i++)
            {
                WakaTagText t;
                t = new WakaTagText();
                t.read(br);
                this.Add(t);
            }
        }
    }
}
