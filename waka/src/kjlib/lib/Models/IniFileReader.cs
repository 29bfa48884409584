using System.IO;
using System.Text;
using pelvodex.kihon;

namespace kjlib.lib.Models
{
    /// <summary>
    /// ini ファイルを読む。[名前] でグループを始め、名前=値（最初の = で分ける）を加える。
    /// 空行と ; で始まる行は読み飛ばし、グループの前の項目は捨てる
    /// </summary>
    public class IniFileReader
    {
        private ILogger log_;

        public IniFileReader(ILogger log)
        {
            log_ = log;
        }
        /// <summary>
        /// Groups from the file are appended to grps, which is created if null. Existing groups are
        /// kept, so a repeated name gives two groups, and the name indexer returns the first.
        /// </summary>
        public void readFile(string path, Encoding enc, ref IniGroups grps)
        {
            using (FileStream fs = File.OpenRead(path))
            {
                IniGroups read;
                // grps is only changed after the whole file has been read, so a read failure
                // leaves it as it was.
                ReadFromStream(fs, enc, out read);
                if (grps == null) grps = new IniGroups();
                grps.AddRange(read);
            }
        }
        public static void ReadFromStream(Stream stream, Encoding enc, out IniGroups grps)
        {
            grps = new IniGroups();
            IniGroup grp = null;
            int gyono = 0;
            // Disposing the StreamReader also closes the stream it wraps.
            using (StreamReader sr = new StreamReader(stream, enc))
            {
                string line;
                while ((line = sr.ReadLine()) != null)
                {
                    gyono++;
                    // Only the whole line is trimmed: "a = b" gives the name "a " and the value "
                    // b".
                    string buf = line.Trim();
                    if (buf.Length == 0 || buf.StartsWith(";")) continue;
                    if (buf.StartsWith("[") && buf.EndsWith("]"))
                    {
                        // GyoNo is 1-based and counts skipped lines too. "[]" gives an empty group
                        // name.
                        grp = new IniGroup(buf.Substring(1, buf.Length - 2), gyono);
                        grps.Add(grp);
                        continue;
                    }
                    int idx = buf.IndexOf('=');
                    // Items before the first group, and lines without '=', are dropped.
                    if (grp == null || idx < 0) continue;
                    grp.Items.Add(new IniItem(buf.Substring(0, idx), buf.Substring(idx + 1)));
                }
            }
        }
    }
}
