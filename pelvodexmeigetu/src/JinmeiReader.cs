/*
 * Loads a tab-separated UTF-16 name file into a JinmeiList. Each row's initial, sub-heading and
 * heading columns go to the list along with the whole row, and the children can be sorted
 * afterwards.
 */
using pelvodex.kihon;
using System;
using System.Text;

namespace pelvodex.meigetu
{
    // csvを読んで人名リストを作る

    public class JinmeiReader
    {
        private ILogger log_;

        public JinmeiReader(ILogger log)
        {
            log_ = log;
        }
        public void readFile(string path, bool bSort, ref JinmeiList lst)
        {
            {
                CSVFileReader csvfile = new CSVFileReader(log_);
                
                CSVData csv = new CSVData();
                csvfile.setupTargetToken('\t');
                csvfile.readFile(path, Encoding.Unicode, true, ref csv);
                Console.WriteLine("ファイルを読み込み");
                Console.WriteLine("{0}", path);
                foreach (CSVRow row in csv.Rows)
                {
                    // A bad row is logged with its line number and comma-joined contents and then
                    // skipped, so one malformed line does not stop the rest of the file.
                    try
                    {
                        string md_ko = row[1];
                        string md = row[2];
                        // 頭と見出しを取り出して、行全体は記事情報として渡す
                        lst.add(row[0], md_ko, md, row);
                    }
                    catch (Exception ex)
                    {
                        log_.err(path, row.GyoNo, "jinmeird", ex.Message + " [" + row.toString(",") + "]");
                    }
                }
                // Sorting runs once, after all rows are added, and only when bSort is true.
                if (bSort)
                {
                    Console.WriteLine("JIS順に分類");
                    lst.sortChild();
                }
            }
        }
    }
}
