using System.Collections.Generic;

namespace pelvodex.kihon
{
    /// <summary>
    /// 名前と値の組
    /// </summary>
    public class DataItem
    {
        public string name;
        public string value;
        /// <summary>
        /// The value defaults to "", not null.
        /// </summary>
        public DataItem(string name) : this(name, "")
        {
        }
        public DataItem(string name, string value)
        {
            this.name = name;
            this.value = value;
        }
        public string toString(string sep)
        {
            // sep is not escaped, so a name containing sep cannot be split back apart.
            return name + sep + value;
        }
    }

    public class DataList : List<DataItem>
    {
        /// <summary>
        /// 名前が一致する最初の項目。なければ null
        /// </summary>
        public DataItem findFromName(string name)
        {
            // This is a case-sensitive ordinal match, and the first item wins.
            return Find(m => m.name == name);
        }
    }
}
