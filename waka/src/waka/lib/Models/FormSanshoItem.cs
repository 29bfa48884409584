/*
 * A plain holder for one search-form entry. The first constructor fills url, opt and the read-only
 * IsDistinct. The second fills datatype instead and leaves url and opt null and IsDistinct false.
 */
using System;

namespace waka.lib.Models
{
    public class FormSanshoItem
    {
        public string title;
        public SHIBORITYPE type;
        public KOKU_DATATYPE datatype;
        public string url;
        public string opt;
        public string field;
        public readonly bool IsDistinct = false;//重複で拒否
        public FormSanshoItem(string ti, SHIBORITYPE t, String u, string o, string f, bool isDistinct = false)
        {
            title = ti;
            type = t;
            url = u;
            opt = o;
            field = f;
            IsDistinct = isDistinct;
        }

        public FormSanshoItem(string ti, SHIBORITYPE t, KOKU_DATATYPE k, string f)
        {
            title = ti;
            type = t;
            datatype = k;
            field = f;
        }
    }
}
