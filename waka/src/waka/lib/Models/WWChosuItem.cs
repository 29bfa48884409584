/*
 * Stores named entries that each pair a name with an integer kumino, and saves and loads them in
 * binary form through BinUtil. A list is written as its count first, then each item's name and
 * kumino in that order. read must consume the fields in exactly that order to stay aligned with
 * the stream.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using pelvodex.kihon;

namespace waka.lib.Models
{
    [Serializable]
    public class WWChosuItem
    {
        public string name;
        public int kumino;
        public void write(BinaryWriter bw)
        {
            BinUtil bu = new BinUtil(bw);
            bu.w(name);
            bu.wi(kumino);
        }
        public void read(BinaryReader br)
        {
            BinUtil bu = new BinUtil(br);
            name = bu.rt();
            kumino = bu.ri();
        }
        public override string ToString()
        {
            return name;
        }
        public WWChosuItem(string n, int k)
        {
            name = n;
            kumino = k;
        }

        /// <summary>
        /// read uses this parameterless constructor to create an empty item before filling it from
        /// the stream.
        /// </summary>
        public WWChosuItem()
        {

        }
    };

    [Serializable]
    public class WWChosuList : List<WWChosuItem>
    {
        public void write(BinaryWriter bw)
        {
            BinUtil bu = new BinUtil(bw);
            bu.wi(this.Count);
            foreach (WWChosuItem item in this)
            {
                item.write(bw);
            }
        }
        public void read(BinaryReader br)
        {
            BinUtil bu = new BinUtil(br);
            // The count comes first, so exactly that many items are read and appended after
            // whatever the list already holds.
            int cnt = bu.ri();
            for (int i = 0; i < cnt; i++)
            {
                WWChosuItem item = new WWChosuItem();
                item.read(br);
                this.Add(item);
            }
        }
    }
}
