using System.Collections.Generic;
using System.IO;
using System.Text;

namespace pelvodex.kihon
{
    /// <summary>
    /// 1行分の項目。GyoNo はファイルの行番号（1から）
    /// </summary>
    public class CSVRow : List<string>
    {
        public CSVRow(int gyono)
        {
            GyoNo = gyono;
        }
        public int GyoNo { get; }
        public string toString(string sep)
        {
            return string.Join(sep, this);
        }
    }

    public class CSVData
    {
        public List<CSVRow> Rows { get; } = new List<CSVRow>();
    }

    /// <summary>
    /// 区切り文字（既定はカンマ）で分けたテキストファイルを読む。引用符は扱わない
    /// </summary>
    public class CSVFileReader
    {
        private ILogger log_;
        private char sep_ = ',';

        public CSVFileReader(ILogger log)
        {
            log_ = log;
        }
        public void setupTargetToken(char sep)
        {
            sep_ = sep;
        }
        /// <summary>
        /// bSkipEmpty が true のとき空行を読み飛ばす
        /// </summary>
        public void readFile(string path, Encoding enc, bool bSkipEmpty, ref CSVData csv)
        {
            // Rows are appended to csv, which must not be null. The reader detects a BOM and then
            // uses it instead of enc.
            int gyono = 0;
            using (StreamReader sr = new StreamReader(path, enc))
            {
                string line;
                while ((line = sr.ReadLine()) != null)
                {
                    gyono++;
                    // The line counter still advances, so GyoNo stays the file line number.
                    if (bSkipEmpty && line.Trim().Length == 0) continue;
                    CSVRow row = new CSVRow(gyono);
                    // Quotes are not special: "a,\"b,c\"" gives three items, and "a,,b" gives "a",
                    // "", "b". An empty line that is not skipped gives one "" item.
                    row.AddRange(line.Split(sep_));
                    csv.Rows.Add(row);
                }
            }
        }
        public CSVData readFile(string path, Encoding enc, bool bSkipEmpty)
        {
            CSVData csv = new CSVData();
            readFile(path, enc, bSkipEmpty, ref csv);
            return csv;
        }
    }
}
