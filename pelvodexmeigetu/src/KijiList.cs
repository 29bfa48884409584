/*
 * A list of article items with linear searches and a filter that combines a new text search with
 * an earlier result by OR or AND. Duplicates are judged by the kiji string alone, so two items
 * with equal kiji count as the same even if their other fields differ.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace pelvodex.meigetu
{
    //親かページに属する記事群
    public class KijiList : List<KijiItem>
    {
        /// <summary>
        /// bAndOR true means AND and false means OR, and a null prelst returns just this search's
        /// matches. For example, matches {A,B} with prelst {B,C} give {A,B,C} for OR and {B} for
        /// AND.
        /// </summary>
        public KijiList findList(string buf, KijiList prelst, bool bAndOR)
        {
            Console.WriteLine("kijilist findlist 1 buf[{0}]", buf);
            if (prelst != null)
            {
                Console.WriteLine(" pre count={0}", prelst.Count);
            }
            // シワケ
            KijiList lst = new KijiList();
            foreach (KijiItem ki in this)
            {
                if (ki.findText(buf))
                {
                    lst.Add(ki);
                }
            }
            Console.WriteLine("kijilist findlist 2 count={0}", lst.Count);
            // 前回の条件があるなら組み合わせる
            if (prelst != null)
            {
                if (bAndOR == false)
                {
                    // OR
                    foreach (KijiItem ki_pre in prelst)
                    {
                        // OR appends earlier results whose kiji is not already present, which
                        // keeps the new matches first.
                        if (!lst.find(ki_pre))
                        {
                            lst.Add(ki_pre);
                        }
                    }
                } 
                else
                {
                    // AND
                    // 前回の条件で上がっているもので、今回、上がっていないものを外す
                    foreach (KijiItem ki_pre in prelst)
                    {
                        if (!lst.find(ki_pre))
                        {
                            Console.WriteLine("kijilist findlist 3 ないので削除 buf={0}",ki_pre.kiji);
                            lst.Remove(ki_pre);
                        }
                    }
                    // 今回の条件で上がっているものの中で、前回の条件で上がっていないものは削除
                    for (int i = lst.Count - 1; i >= 0; --i)
                    {
                        KijiItem ki = lst[i];
                        // Walking backwards lets items be removed without skipping the next index,
                        // and only items whose kiji also appears in prelst survive.
                        if ( ! prelst.find(ki))
                        {
                            Console.WriteLine("kijilist findlist 3 ないので削除 buf={0}", ki.kiji);
                            lst.Remove(ki);
                        }
                    }
                }
            }
            Console.WriteLine("kijilist findlist Z AND/OR={0} count={1}",bAndOR, lst.Count);
            return lst;
        }
        // 同じのは入れない
        public bool find(KijiItem item)
        {
            foreach (KijiItem ki in this)
            {
                // 全項目同値ではないが、多分一緒
                if (ki.kiji == item.kiji)
                {
                    return true;
                }
            }
            return false;
        }

        // 含まれているかを調べる
        public bool findText(string buf)
        {
            foreach(KijiItem ki in this)
            {
                if (ki.findText(buf))
                {
                    return true;
                }
            }
            return false;
        }
        //JIS通し番号の昇順でソート
        public void sortIndex()
        {
            //匿名メソッドで比較
            this.Sort(delegate (KijiItem x, KijiItem y)
            {
                return x.Index.CompareTo(y.Index);
            });

        }
        // 巻とページで探す
        public KijiItem find(int kan, int page)
        {
            // Returns the first item whose kan and page both match, or null when none does.
            foreach (KijiItem ki in this)
            {
                if (ki.kan == kan && ki.page == page)
                {
                    return ki;
                }
            }
            return null;
        }
    }
}
