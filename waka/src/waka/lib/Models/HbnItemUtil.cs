using System;
using System.Text;
using pelvodex.kihon;

namespace waka.lib.Models
{
    public class HbnItemUtil
    {
        /// <summary>
        /// Returns the characters from Shift_JIS byte offset pos up to pos+len bytes. Characters
        /// other than '?' itself that encode as '?' (63), meaning unmappable, are counted as two
        /// bytes.
        /// </summary>
        static string GetByteChar(string buf, int pos, int len)
        {
            var curpos = 0;
            string str = "";
            foreach (var ch in buf)
            {
                if (curpos >= pos)
                {
                    str += ch.ToString();
                }
                byte[] bEnc = EncodingUtil.SJIS.GetBytes(ch.ToString());
                if (bEnc[0] == 63 && ch != '?')
                {
                    curpos += 2;
                }
                else
                {
                    curpos += bEnc.Length;
                }

                // Stops after the character that reaches pos+len; a double-byte character crossing
                // the boundary is kept whole.
                if (curpos >= pos + len)
                {
                    return str;
                }
            }
            return str;
        }

        /*
		 *        1         2         3    4    5    6    7        
		 * 1234567890 1234567890 1234567890 1234567890 1234567890 
		 * ss ????? ????????? uu nnnnn 番 zz あめつちの歌４０首
		 */
        public static void DivText(string buf, out HbnItem item)
        {
            item = new HbnItem
            {
                TextApp = GetByteChar(buf, 0, 2).Trim(),
                TextKan = GetByteChar(buf, 3, 9).Trim(),
                TextShumei = GetByteChar(buf, 18, 9).Trim(),
                TextShubetu = GetByteChar(buf, 31, 2).Trim(),
                TextUtaBango = GetByteChar(buf, 34, 5).Trim(),
                TextShuUchi = GetByteChar(buf, 40, 2).Trim(),
                TextHonbun = GetByteChar(buf, 44, 60).Trim()
            };
        }


    }
}
