using System.Collections.Generic;
using System.IO;

namespace pelvodex.kihon
{
    /// <summary>
    /// 属性 名前=値
    /// </summary>
    [System.Serializable]
    public class AttrItem
    {
        public string Name { get; }
        public string Value { get; set; }

        public AttrItem(string name, string value)
        {
            Name = name;
            Value = value;
        }
        /// <summary>
        /// Copies the name and value into a new item, so changing one item's Value leaves the other
        /// alone.
        /// </summary>
        public AttrItem(AttrItem src) : this(src.Name, src.Value)
        {
        }
    }

    /// <summary>
    /// 属性のリスト。名前で引くとき、ないときは "" を返す
    /// </summary>
    [System.Serializable]
    public class AttrList : List<AttrItem>
    {
        /// <summary>
        /// 同じ名前があれば値を上書きし、なければ追加する
        /// </summary>
        public void add(string name, string value)
        {
            this[name] = value;
        }
        public string findValue(string name)
        {
            return this[name];
        }
        /// <summary>
        /// bTrim なら前後の空白（全角も）を除き、bZenkaku なら全角数字を半角にしてから整数にする。
        /// ないとき、数字でないときは def
        /// </summary>
        public int findValueInt(string name, bool bTrim, bool bZenkaku, int def)
        {
            string v = this[name];
            if (bTrim)
            {
                // string.Trim also removes the full-width space U+3000.
                v = v.Trim();
            }
            if (bZenkaku)
            {
                char[] chs = v.ToCharArray();
                for (int i = 0; i < chs.Length; i++)
                {
                    // Maps by offset from '０': '３' - '０' = 3, giving '3'. The full-width minus
                    // becomes '-'. Other characters stay as they are.
                    if (chs[i] >= '０' && chs[i] <= '９') chs[i] = (char)('0' + (chs[i] - '０'));
                    else if (chs[i] == '－') chs[i] = '-';
                }
                v = new string(chs);
            }
            return ConvUtil.toInt(v, def);
        }
        public bool isValid(string name)
        {
            return Find(a => a.Name == name) != null;
        }
        /// <summary>
        /// The first item with the name wins. Duplicates can exist because read() and List.Add do
        /// not merge.
        /// </summary>
        public string this[string name]
        {
            get
            {
                AttrItem item = Find(a => a.Name == name);
                // A missing name and an empty value both give "". Use isValid to tell them apart.
                return item == null ? "" : item.Value;
            }
            set
            {
                AttrItem item = Find(a => a.Name == name);
                if (item != null)
                {
                    item.Value = value;
                }
                else
                {
                    Add(new AttrItem(name, value));
                }
            }
        }
        /// <summary>
        /// BinUtil.w(AttrList) の書いたもの（個数 int、名前と値の string の組）を読んで追加する
        /// </summary>
        public void read(BinaryReader br)
        {
            // Appends without merging, so a name already in the list can appear twice, and the
            // getter keeps returning the earlier value. A count of 0 or less reads nothing more.
            int n = br.ReadInt32();
            for (int i = 0; i < n; i++)
            {
                string name = br.ReadString();
                Add(new AttrItem(name, br.ReadString()));
            }
        }
    }
}
