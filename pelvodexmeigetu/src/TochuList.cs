/*
 * A list of TochuData with a substring search over midasi.
 */
using System.Collections.Generic;

namespace pelvodex.meigetu
{
    /// <summary>
    /// 頭注の行
    /// </summary>
    public class TochuList : List<TochuData>
    {
        /// <summary>
        /// Clears lst, then adds the matching items in list order. An empty buf gives no matches.
        /// </summary>
        public void findList(string buf, ref TochuList lst)
        {
            if (lst.Count > 0)
            {
                lst.Clear();
            }

            foreach (TochuData item in this)
            {
                if (item.find(buf))
                {
                    lst.Add(item);
                }
            }
        }
    }
}
