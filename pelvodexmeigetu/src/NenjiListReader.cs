/*
 * Loads a UTF-16 tab-separated file into a NenjiList and groups its rows under headings.
 */
using pelvodex.kihon;
using System;
using System.Text;

namespace pelvodex.meigetu
{
    public class NenjiListReader
    {
        private ILogger log_;

        public NenjiListReader(ILogger log)
        {
            log_ = log;
        }
        public void readFile(string path , ref NenjiList lst)
        {
            CSVFileReader cs = new CSVFileReader(log_);
            CSVData data = new CSVData();

            cs.setupTargetToken('\t');
            cs.readFile(path , Encoding.Unicode , true , ref data);

            foreach (CSVRow row in data.Rows)
            {
                try
                {
                    // A non-empty first column starts a new NenjiItem, and an empty one adds its
                    // KijiItem to the latest item. For example, first columns "A", "", "B" give
                    // two items, with A holding two KijiItems. An empty first column before any
                    // heading makes Last throw, and that row is logged and skipped.
                    if (row[0].Length > 0)
                    {
                        lst.Add(new NenjiItem(row));
                    }
                    else
                    {
                        lst.Last.addKiji(row);
                    }
                } catch (Exception e) {
                    log_.err(
                        path ,
                        row.GyoNo ,
                        "nepyo_rd" ,
                        e.Message + " [" + row.toString(",") + "]"
                    );
                }
            }
        }
    }
}
