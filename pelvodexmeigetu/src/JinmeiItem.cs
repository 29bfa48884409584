/*
 * Holds one heading of a two-level name index: a parent made from its initial and heading, and
 * children that each carry articles parsed from a CSV row starting at column 3. Both kinds share
 * this class and are told apart by bParent_, which decides the indented display in ToString and
 * whether KijiListAll merges the children's articles.
 */
using pelvodex.kihon;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace pelvodex.meigetu
{
    // 人名(見出し)情報
    public class JinmeiItem 
    {
        public string atama;        // 「あ」とか「レ」とか
        public string midasi;       // 「阿」とか「伽藍」とか

        const int STTCOL = 3;        //記事情報はこの列から
        private JinmeiList childlst_ = new JinmeiList();
        public JinmeiList ChildList { get { return childlst_; } }
        private KijiList kijilst_ = new KijiList();
        public KijiList KijiList { get { return kijilst_; } }
        /// <summary>
        /// Set by the constructor used: true for a parent, false for a child built from a row.
        /// </summary>
        private bool bParent_ = true; // 親か？

        // csvファイルの値 頭 見出し　記事情報
        public JinmeiItem(string md_ko, CSVRow row)
        {
            this.bParent_ = false;
            this.midasi = md_ko;
            this.addKiji(row);
        }

        public JinmeiItem(string at, string md)
        {
            this.bParent_ = true;
            this.atama = at;
            this.midasi = md;
        }

        //オーバーライド 子は省スペースの空白付きで表示
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            if (this.bParent_ == false)
            {
                sb.Append('\u3000'); // 全角空白
            }
            sb.Append(this.midasi);
            return sb.ToString();
        }

        // 検索 部分一致
        public bool findText(string buf)
        {
            // An empty search string matches nothing rather than everything, and only the heading
            // is tested as a substring, not the articles.
            if (buf.Length > 0)
            {
                if (midasi.IndexOf(buf) >= 0)
                {
                    return true;
                }
            }
            return false;
        }

        // 子を追加
        public void addChild(string md_ko, CSVRow row)
        {
            this.childlst_.Add(new JinmeiItem(md_ko, row));
        }
        //項目を追加
        public void addKiji(CSVRow row)
        {
            this.kijilst_.Add(new KijiItem(row, STTCOL));
        }
        //指定された見出しにある記事リスト全てをソート付きの結合で返す
        // 検索用に
        public KijiList KijiListAll
        {
            get
            {
                // A child returns its own list object, not a copy, so changing the result changes
                // the item.
                if (bParent_ == false)
                {
                    //親でなければ自分のを返す
                    return KijiList;
                }

                // A parent builds a new list on each call, with its own articles first and then
                // each child's, and sorts the whole list by Index.
                KijiList lst = new KijiList();
                lst.AddRange(this.KijiList);
                foreach (JinmeiItem ji in this.ChildList)
                {
                    lst.AddRange(ji.KijiList);
                }
                lst.sortIndex();
                foreach (KijiItem ki in lst)
                {
                    Console.WriteLine("kijilsitall #{0} kiji={1}", ki.Index, ki.ToString());
                }
                return lst;
            }
        }
        // 子で見出しから探す
        public JinmeiItem findMidasiKo(string midasi_ko)
        {
            foreach (JinmeiItem ji in childlst_)
            {
                if (ji.midasi == midasi_ko)
                {
                    return ji;
                }
            }
            return null;
        }
    }
}
