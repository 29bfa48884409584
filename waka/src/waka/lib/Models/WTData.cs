/*
 * Stores name/value string pairs and content records, and orders and queries lists of those
 * records. WTDataList treats names as keys. Its string indexer reads the first entry with that
 * name and writes by updating that entry or appending a new one. WTContent forwards its own
 * indexer to its WTDataList, so the sort comparers and id helpers of WTContentList read each
 * item's fields through it. WTContentList also keeps a separate parents_ pair list, and its string
 * indexer reads and writes that list, not the items.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace waka.lib.Models
{
    public class WTData
    {
        private string name_;
        private string value_;

        public string Name { get => name_; set => name_ = value; }
        public string Value { get => value_; set => value_ = value; }

        public WTData(string n,string v)
        {
            name_ = n;
            value_ = v;
        }
        /// <summary>
        /// Gives "Name=Value", for example Name "utaid" and Value "3,4" give "utaid=3,4".
        /// </summary>
        public override string ToString()
        {
            return string.Format("{0}={1}", Name, Value);
        }
    }
    /// <summary>
    /// Add accepts duplicate names, but the string indexer only ever sees the first entry with a
    /// given name.
    /// </summary>
    public class WTDataList :List<WTData>
    {
        public string this[string name]
        {
            // This is a linear scan. A name that is not present yields an empty string, not null,
            // so callers can test Length directly.
            get{
                foreach(WTData data in this) {
                    if(data.Name==name) {
                        return data.Value;
                    }
                }
                return "";
            }
            // An existing entry is updated in place and a new name is appended at the end, so
            // insertion order is kept.
            set {
                WTData found = Find((WTData item) => { return item.Name == name; });
                if (found!=null) {
                    found.Value = value;
                }else {
                    Add(new WTData(name, value));
                }
            }
        }
        public override string ToString()
        {
            var sb = new StringBuilder();
            foreach(WTData d in this) {
                // A space goes before every entry except the one that is the same object as the
                // first, so [a=1, b=2] gives "a=1 b=2" and an empty list gives "".
                if(this[0]!=d) {
                    sb.Append(" ");
                }
                sb.Append(d.ToString());
            }
            return sb.ToString();
        }
    }
    public class WTContent
    {
        public string FieldName { get; set; }
        public string Text { get; set; }
        public string Id { get; set; }
        /// <summary>
        /// c["utaid"] reads the item's own data pairs through its List.
        /// </summary>
        public string this[string name]
        {
            get => List[name];
            set => List[name] = value;
        }
        public override string ToString()
        {
            return Text;
        }
        public WTDataList List { get; set; } = new WTDataList();
    }

    public class WTContentList : List<WTContent>
    {
        /// <summary>
        /// This pair list is separate from the items themselves.
        /// </summary>
        WTDataList parents_ = new WTDataList();
        private WTDataList Parents
        {
            get => parents_;
            set => parents_ = value;
        }

        public string this[string name]
        {
            get => parents_[name];
            set => parents_[name] = value;
        }

        /// <summary>
        /// The ids are joined with commas and nothing is quoted, so ids "3", "4" and "5" give
        /// "3,4,5" and an empty list gives "".
        /// </summary>
        public string getIDStrForSQL()
        {
            var sb = new StringBuilder();

            bool bFirst = true;
            foreach (var item in this) {
                if (!bFirst) {
                    sb.Append(",");
                }
                sb.Append(item.Id);
                bFirst = false;
            }
            return sb.ToString();
        }

        public List<string> getIDList()
        {
            var rc = new List<string>();
            foreach (var item in this) {
                rc.Add(item.Id);
            }
            return rc;

        }

        /// <summary>
        /// WTDataListの先頭のutaid=3,4,5などの文字列を整数リストでかえします。
        /// 先頭の要素をつかいます。WTDataListは元のリストに検索語や対象が入っているため
        /// </summary>
        /// <returns></returns>
        public List<int> getIDListFromUtaID()
        {
            var rc = new List<int>();
            // Nothing is parsed when the list is empty or the first item's utaid is empty. Each
            // token goes through int.Parse, so "3,4,5" gives [3,4,5] and a non-numeric token
            // throws FormatException.
            if (Count > 0 && this[0]["utaid"] != null && this[0]["utaid"].Length > 0) {
                foreach (string i in new pelvodex.kihon.Tokens(this[0]["utaid"], new char[] { ',' })) {
                    rc.Add(int.Parse(i));
                }

            }
            return rc;
        }

        public void setFieldName(string fieldName)
        {
            foreach (WTContent wtc in this) {
                wtc.FieldName = fieldName;
            }
        }
        public override string ToString()
        {
            var sb = new StringBuilder();
            // The parent pairs come first, then a count header, then one Text line per item.
            sb.Append("Parents\n-------\n");
            sb.AppendLine(Parents.ToString());

            sb.Append(string.Format("\nList(COUNT={0})\n-------\n", Count));
            foreach (var item in this) {
                sb.AppendLine(item.ToString());

            }
            return sb.ToString();
        }

        public void sortString(string n)
        {
            // Items missing the field compare as equal. List.Sort is not stable, so equal items
            // keep no guaranteed order.
            this.Sort((x, y) => (x[n] != null && y[n] != null) ? string.Compare(x[n], y[n]) : 0);
        }

        public void sortInt(string n1, string n2)
        {
            // The items are ordered numerically by field n1, and ties are broken by field n2. For
            // example, order_year values "5" and "5" with utaid 12 and 7 put the utaid 7 item
            // first.
            this.Sort((x, y) => {
                if (x[n1] == null || y[n1] == null) { 
                    return 0;
                }
                int xi = pelvodex.kihon.ConvUtil.toInt(x[n1], 0);
                int yi = pelvodex.kihon.ConvUtil.toInt(y[n1], 0);
                if (xi == yi) {
                    int xii = pelvodex.kihon.ConvUtil.toInt(x[n2], 0);
                    int yii = pelvodex.kihon.ConvUtil.toInt(y[n2], 0);
                    return xii.CompareTo(yii);
                }
                return xi.CompareTo(yi);
            });
        }
        public void sortKashuHaikuAfterKasho()
        {
            var fld_app = "app";
            var fld_uta = "utaid";
            this.Sort((x, y) => {
                if (x[fld_app] == null || y[fld_app] == null) {
                    return 0;
                }
                int xi = pelvodex.kihon.ConvUtil.toInt(x[fld_app], 0);
                int yi = pelvodex.kihon.ConvUtil.toInt(y[fld_app], 0);
                // App value 3 is remapped to 99 so those items sort after lower app values, for
                // example app 1, 3, 2 becomes 1, 2, 3. Ties are then ordered by utaid.
                if(xi==3) { xi = 99; }
                if(yi == 3) { yi = 99; }

                if (xi != yi) {
                    return xi.CompareTo(yi);
                }
                int xii = pelvodex.kihon.ConvUtil.toInt(x[fld_uta], 0);
                int yii = pelvodex.kihon.ConvUtil.toInt(y[fld_uta], 0);
                return xii.CompareTo(yii);
            });
        }

        public void sortHatuku()
        {
            sortInt("order_hatuku", "utaid");

        }
        public void sortKansu()
        {
            // Unlike the other two presets, ties here are broken by app rather than utaid.
            sortInt("order_kansu", "app");
        }
        public void sortYear()
        {
            sortInt("order_year", "utaid");
        }

    }
}
