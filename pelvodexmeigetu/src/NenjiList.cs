/*
 * A list of NenjiItem with a Last accessor, which NenjiListReader uses to append continuation
 * rows, and a search by year name.
 */
using pelvodex.kihon;
using System;
using System.Collections.Generic;

namespace pelvodex.meigetu
{
    public class NenjiList : List<NenjiItem>
    {
        public NenjiItem Last
        {
            get {
                if (Count == 0)
                {
                    throw new Exception("リストに項目がない");
                }
                return this[Count - 1];
            }
        }

        /// <summary>
        /// Clears lst and refills it with the matching items in list order. An empty buf gives an
        /// empty result.
        /// </summary>
        public void findList(string buf , ref NenjiList lst)
        {
            if (lst.Count > 0)
            {
                lst.Clear();
            }

            foreach (NenjiItem item in this)
            {
                if (item.find(buf))
                {
                    lst.Add(item);
                }
            }
        }

    }
}
