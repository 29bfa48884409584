/*
 * Loads HBN_LIST.CSV from a given directory into a list of HbnItem, taking one item per CSV row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using pelvodex.kihon;
using waka.lib;

namespace waka.lib.Models
{
    public class HbnItemReader : pelvodex.kihon.kihon_base
    {
        public HbnItemReader(ILogger log) :
                base(log)
        {
        }
        /// <summary>
        /// The list is created before any other step, so an empty CSV yields an empty list. Columns
        /// 0 to 5 map to Index, FileId, StartGyo, EndGyo, Text and Order. Index is converted with a
        /// second argument of 0, the other numbers with 1.
        /// </summary>
        public void Read(string srcdir, out List<HbnItem> hbnlst)
        {
            hbnlst = new List<HbnItem>();
            srcdir.existDir(true, "");
            string path = srcdir.combine("HBN_LIST.CSV");
            path.existFile(true, "");
            Path = path;
            path.existFile(true, "");
            Console.WriteLine(path);
            CSVFileReader reader = new CSVFileReader(Log);

            CSVData rows = reader.readFile(path, System.Text.Encoding.UTF8, false);
            foreach (var xr in rows.Rows.Select((v, i) => new { v, i }))
            {
                // Prints progress every 10000 rows; the trailing spaces and \r overwrite the
                // previous count on the same console line.
                if(xr.i % 10000 == 0)
                {
                    Console.Write($"{xr.i}/{rows.Rows.Count}                              \r");
                }
                hbnlst.Add(new HbnItem
                {
                    Index = xr.v[0].toInt(0),
                    FileId = xr.v[1].toInt(1),
                    StartGyo = xr.v[2].toInt(1),
                    EndGyo = xr.v[3].toInt(1),
                    Text = xr.v[4],
                    Order = xr.v[5].toInt(1)
                });
            }
        }
    }
}
