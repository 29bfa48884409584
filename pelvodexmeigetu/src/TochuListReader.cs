/*
 * Loads the UTF-16 tab-separated Tochu file into a TochuList, making one TochuData per row.
 * Progress goes to the shared MeigKankyoUtil log, which must be set before this is called. Row
 * errors go to the logger passed to the constructor.
 */
using pelvodex.kihon;
using System;
using System.Text;
using waka.lib.Models;

namespace pelvodex.meigetu
{
    /// <summary>
    /// 頭注リストの読み込み
    /// </summary>
    public class TochuListReader
    {
        private ILogger log_;

        public TochuListReader(ILogger log)
        {
            log_ = log;
        }
        public void readFile(string path , ref TochuList lst)
        {
            WakaLogger log = MeigKankyoUtil.get().Log;

            log.log("tochulst", "readfile path=" + path);

            CSVFileReader cs = new CSVFileReader(log_);
            CSVData data = new CSVData();

            cs.setupTargetToken('\t');
            log.log("tochulst", "readfile 2");
            cs.readFile(path , Encoding.Unicode , true , ref data);
            log.log("tochulst", "readfile 3");
            // The last non-empty first column carries forward as atama: first columns "A", "", "B"
            // give atama "A", "A", "B". Rows before any heading get an empty atama.
            string atama = "";
            foreach (CSVRow row in data.Rows)
            {
                try {
                    if (row[0].Length > 0)
                    {
                        atama = row[0];
                    }
                    lst.Add(new TochuData(atama , row));
                } catch (Exception e) {
                    log_.err(
                        path,
                        row.GyoNo,
                        "tochu_rd",
                        e.Message + " [" + row.toString(",") + "]"
                    );
                }
            }
            log.log("tochulst", "readfile end");
        }
    }
}
