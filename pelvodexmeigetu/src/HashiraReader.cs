/*
 * Reads a tab-separated UTF-16 file and appends one KijiItem per row to the caller's list,
 * building each item from column 0, unlike JinmeiItem, which starts at column 3.
 */
using System;
using System.Text;
using pelvodex.kihon;

namespace pelvodex.meigetu
{
    // hashi1_srt.csvを読む
    public class HashiraReader
    {
        private ILogger log_;
        public HashiraReader(ILogger log)
        {
            log_ = log;
        }
        public void readFile(string path, ref KijiList lst)
        {
            CSVFileReader csvfile = new CSVFileReader(log_);

            CSVData csv = new CSVData();
            csvfile.setupTargetToken('\t');
            csvfile.readFile(path, Encoding.Unicode, true, ref csv);
            Console.WriteLine("ファイルを読み込み");
            Console.WriteLine("{0}", path);
            foreach(CSVRow row in csv.Rows)
            {
                // Entries already in lst are kept, and rows are appended in file order.
                lst.Add(new KijiItem(row,0) );
            }
        }
    }
}
