/*
 * Loads a UTF-16 tab-separated file into a KijiList, making one KijiItem per row from the first
 * three columns.
 */
using pelvodex.kihon;
using System;
using System.Text;

namespace pelvodex.meigetu
{
    public class KijiListReader
    {
        private ILogger log_;

        public KijiListReader(ILogger log)
        {
            log_ = log;
        }
        public void readFile(string path , ref KijiList lst)
        {
            CSVFileReader cs = new CSVFileReader(log_);
            CSVData data = new CSVData();

            cs.setupTargetToken('\t');
            cs.readFile(path , Encoding.Unicode , true , ref data);

            foreach (CSVRow row in data.Rows)
            {
                // A failing row is logged with its file, row number and contents, then skipped, so
                // the rest of the file still loads. Items are appended to lst without clearing it
                // first.
                try {
                    lst.Add(new KijiItem(row , 0));
                } catch (Exception e) {
                    log_.err(
                        path ,
                        row.GyoNo ,
                        "kijiread" ,
                        e.Message + " [" + row.toString(",") + "]"
                    );
                }
            }
        }
    }
}
