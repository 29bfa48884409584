/*
 * BushuItem holds one radical's character and its numbers under several numbering schemes, where 0
 * means no number is set. BushuList is a list of these items with linear searches by character or
 * Kadokawa number, a gatherer for one chimei group, and checks for whether a number is shared by
 * two or more items in a given scheme.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml.Serialization;
using wakalib.login.Models;

namespace waka.lib.kjlib
{
    public class BushuItem
    {
        public int kakusu;                  // 画数
        public string ch;                  // 部首Char
        public int bushu_kado;             // 部首カドカワ角数
        public int bushu_jis;              // 部首JIS角数と同じだが
        public string bushu_kango;         // 部首漢語
        public int bushu_chimeiv1;         // 地名シス v1 群(グループ順列）    1.1.4から    同じ群、画数の場合は、バッティングしている（ソートによって決まっている。v3では避けた
        public int bushu_chimeigrp;        // 地名シス v3 新群（0は100に）     2.0.0 から     
        public bool bMojiUsed;            // 現在の部首辞書で使用しているか

        public string yomi;             // グループ化された読み
        /// <summary>
        /// ch and yomi stay null and bMojiUsed stays false. Only the numeric fields and bushu_kango
        /// are set explicitly.
        /// </summary>
        public BushuItem()
        {
            bushu_kado = 0;
            bushu_jis = 0;
            bushu_kango = "";
            bushu_chimeiv1 = 0;
            bushu_chimeigrp = 0;
        }
    }
    public class BushuList : List<BushuItem>
    {
        /// <summary>
        /// Appends each item whose v1 or v3 chimei group equals chimei. An item is added once even
        /// when both fields match. lst is not cleared first, so earlier contents remain.
        /// </summary>
        public void createChimeiGroupList(int chimei, ref BushuList lst)
        {
            foreach (var hen in this)
            {
                if (hen.bushu_chimeiv1 == chimei || hen.bushu_chimeigrp == chimei)
                {
                    lst.Add(hen);
                }
            }
        }
        /// <summary>
        /// Returns the first item whose ch equals ch exactly, or null when none does.
        /// </summary>
        public BushuItem findFromBushuChar(string ch)
        {
            foreach (var item in this)
            {
                if (item.ch == ch)
                {
                    return item;
                }
            }
            return null;
        }

        public BushuItem findFromKadokawa(int bushu)
        {
            // List.Find gives the first match, or null when no item has that number.
            return Find(item => item.bushu_kado == bushu);
        }
        /// <summary>
        /// Returns true when two or more items carry the same Kadokawa number. A number of 0 or
        /// below always gives false, so unset zeros are never reported.
        /// </summary>
        public bool checkDaburuiKadokawa(int bushu)
        {
            int count = 0;
            foreach (var item in this)
            {
                if (bushu > 0 && item.bushu_kado == bushu)
                {
                    count++;
                }
            }
            if (count >= 2)
                return true;
            return false;
        }
        /// <summary>
        /// Follows the same rule as checkDaburuiKadokawa, applied to bushu_jis.
        /// </summary>
        public bool checkDaburuiJIS(int bushu)
        {
            int count = 0;
            foreach (var item in this)
            {
                if (bushu > 0 && item.bushu_jis == bushu)
                {
                    count++;
                }
            }
            if (count >= 2)
                return true;
            return false;
        }
        /// <summary>
        /// Follows the same rule, applied to the v1 chimei group.
        /// </summary>
        public bool checkDaburuiChimeiV1(int bushu)
        {
            int count = 0;
            foreach (var item in this)
            {
                if (bushu > 0 && item.bushu_chimeiv1 == bushu)
                {
                    count++;
                }
            }
            if (count >= 2)
                return true;
            return false;
        }
        /// <summary>
        /// Follows the same rule, applied to the v3 chimei group.
        /// </summary>
        public bool checkDaburuiChimeiGrp(int bushu)
        {
            int count = 0;
            foreach (var item in this)
            {
                if (bushu > 0 && item.bushu_chimeigrp == bushu)
                {
                    count++;
                }
            }
            if (count >= 2)
                return true;
            return false;
        }
    }
}
