using pelvodex.kihon;
using System.Collections.Generic;

namespace pelvodex.meigetu
{
    /// <summary>
    /// 人名見出しのリスト。親見出しの下に子見出しを持つ
    /// </summary>
    public class JinmeiList : List<JinmeiItem>
    {
        /// <summary>
        /// 1行分を追加する。親見出しmdがなければ作る。子見出しが空か親と同じなら親の記事、
        /// そうでなければ同じ子見出しの記事に足すか、新しい子を作る
        /// </summary>
        public void add(string atama, string md_ko, string md, CSVRow row)
        {
            JinmeiItem oya = null;
            foreach (JinmeiItem ji in this)
            {
                if (ji.midasi == md)
                {
                    oya = ji;
                    break;
                }
            }
            if (oya == null)
            {
                oya = new JinmeiItem(atama, md);
                Add(oya);
            }

            if (md_ko.Length == 0 || md_ko == md)
            {
                oya.addKiji(row);
                return;
            }
            JinmeiItem ko = oya.findMidasiKo(md_ko);
            if (ko != null)
            {
                ko.addKiji(row);
            }
            else
            {
                oya.addChild(md_ko, row);
            }
        }

        /// <summary>
        /// 子見出しをJIS順（Shift_JISの文字コード順）に並べる。addでは出てきた行の順に足される
        /// </summary>
        public void sortChild()
        {
            foreach (JinmeiItem oya in this)
            {
                oya.ChildList.Sort(delegate (JinmeiItem x, JinmeiItem y)
                {
                    byte[] bx = EncodingUtil.SJIS.GetBytes(x.midasi);
                    byte[] by = EncodingUtil.SJIS.GetBytes(y.midasi);
                    for (int i = 0; i < bx.Length && i < by.Length; i++)
                    {
                        if (bx[i] != by[i])
                        {
                            return bx[i].CompareTo(by[i]);
                        }
                    }
                    return bx.Length.CompareTo(by.Length);
                });
            }
        }
    }
}
