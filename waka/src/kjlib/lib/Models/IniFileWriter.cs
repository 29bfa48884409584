using System.IO;
using System.Text;
using pelvodex.kihon;

namespace kjlib.lib.Models
{
    public class IniFileWriter
    {
        private ILogger log_;

        public IniFileWriter(ILogger log)
        {
            log_ = log;
        }
        /// <summary>
        /// グループをファイルの末尾に書き足す。ファイルがなければ作る
        /// </summary>
        public void writeAddFile(string path, IniGroup grp, Encoding enc)
        {
            StringBuilder sb = new StringBuilder();
            // Lines always end in CRLF. Names and values are written as they are, so a value
            // holding a line break reads back as extra lines.
            sb.Append("[" + grp.name + "]\r\n");
            foreach (IniItem item in grp.Items)
            {
                sb.Append(item.name + "=" + item.value + "\r\n");
            }
            // Only appends. A group of the same name already in the file stays, and reading gives
            // both.
            File.AppendAllText(path, sb.ToString(), enc);
        }
    }
}
