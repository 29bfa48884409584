/*
 * Holds the rows of a haiku tree read from a CSV file: W2HaikuTreeList is a plain list of
 * W2HaikuItem, and W2HaikuTreeReader appends one item per accepted row to a list the caller passes
 * in. The reader logs through the WakaLogger it is given.
 */
using System;
using System.Collections.Generic;
using System.Text;
using pelvodex.kihon;

namespace waka.lib.Models
{
    public class W2HaikuTreeList : List<W2HaikuItem>
    {
    }
    public class W2HaikuTreeReader
    {
        private waka.lib.Models.WakaLogger log_;
        public W2HaikuTreeReader(waka.lib.Models.WakaLogger log)
        {
            log_ = log;
        }
        /// <summary>
        /// Columns are level, id, mador, title. When bMushiHanrei is set, rows titled 凡例 or 解説 are
        /// skipped. Any error is logged and ends the read with the rows added so far.
        /// </summary>
        public void readFile(string path, bool bMushiHanrei, ref W2HaikuTreeList lst)
        {
            pelvodex.kihon.CSVData rows = new pelvodex.kihon.CSVData();
            try
            {
                var enc = System.Text.Encoding.UTF8;
                pelvodex.kihon.CSVFileReader reader = new pelvodex.kihon.CSVFileReader(log_);
                reader.readFile(path, enc, false, ref rows);
                // Rows are appended to lst as they are read; lst is not cleared first.
                foreach (var row in rows.Rows)
                {
                    row.toString(",");
                    if (!bMushiHanrei || (!(row[3] == "凡例") && (!(row[3] == "解説"))))
                    {
                        // A non-numeric level becomes 0.
                        int level = ConvUtil.toInt(row[0], 0);
                        string id = row[1];
                        int mador = 0;
                        if (row[2].Length > 0)
                        {
                            // An empty or non-numeric mador stays 0.
                            int.TryParse(row[2], out mador);
                        }
                        string title = row[3];
                        lst.Add(new W2HaikuItem(level, id, mador, title));
                    }
                }

            }
            catch (Exception e)
            {
                // The message is logged under "haiktree", and the exception is not rethrown.
                log_.log("haiktree", e.Message);
            }
        }
    }
}
