/*
 * A list of name/value items whose string indexer looks items up by exact name, updating a match
 * or appending a new item.
 */
using pelvodex.kihon;
using System.Collections.Generic;

namespace kjlib.lib.Models
{
    public class IniItems : List<IniItem>
    {
        public IniItems() { }

        /// <summary>
        /// Both accessors scan in order and stop at the first match, so any later items with the
        /// same name are never read or updated.
        /// </summary>
        public string this[string name]
        {
            set
            {
                foreach (IniItem pair in this)
                {
                    if (pair.name == name)
                    {
                        pair.value = value;
                        return;
                    }
                }
                // Reached only when no item matched, so setting an unknown name adds one item.
                this.Add(new IniItem(name, value));

            }
            get
            {
                foreach (IniItem pair in this)
                {
                    if (pair.name == name)
                        return pair.value;
                }
                // A missing name yields an empty string, not null.
                return "";
            }
        }
    }
}
