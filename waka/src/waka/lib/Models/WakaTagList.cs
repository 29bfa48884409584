/*
 * Keeps named tag entries, each with a long flag, a used counter and a mushi switch. find compares
 * upper-cased names, so matching ignores case, and returns the first match or null.
 */
using System;
using System.Collections.Generic;

namespace waka.lib.Models
{
    public class WakaTagItem
    {
        public string name;
        public long flag;
        public int used;
        public bool mushi;

        public WakaTagItem(string n, long f, bool m)
        {
            name = n;
            flag = f;
            mushi = m;
        }
    };
    public class WakaTagList : List<WakaTagItem>
    {
        public void add(string name, long flag, bool mushi)
        {
            Add(new WakaTagItem(name, flag, mushi));
        }
        /// <summary>
        /// mushi defaults to false in this overload.
        /// </summary>
        public void add(string name, long flag)
        {
            Add(new WakaTagItem(name, flag, false));
        }
        public WakaTagItem find(string name)
        {
            foreach (WakaTagItem tg in this)
            {
                if (tg.name.ToUpper() == name.ToUpper())
                {
                    return tg;
                }
            }
            return null;
        }
    }
}
