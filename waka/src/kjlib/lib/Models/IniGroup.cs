using System.Collections.Generic;

namespace kjlib.lib.Models
{
    /// <summary>
    /// ini の [名前] で始まる1グループ。GyoNo は見出しの行番号
    /// </summary>
    public class IniGroup
    {
        public string name;
        public IniGroup(string name, int gyono)
        {
            this.name = name;
            GyoNo = gyono;
        }
        /// <summary>
        /// GyoNo is the 1-based line number of the [name] line.
        /// </summary>
        public int GyoNo { get; }
        public IniItems Items { get; } = new IniItems();
        public string this[string key]
        {
            get { return Items[key]; }
            set { Items[key] = value; }
        }
    }

    public class IniGroups : List<IniGroup>
    {
        /// <summary>
        /// 名前が一致する最初のグループ。なければ null
        /// </summary>
        public IniGroup this[string name]
        {
            // This is a case-sensitive ordinal match. With duplicate names, only the first group
            // is reachable.
            get { return Find(m => m.name == name); }
        }
    }
}
