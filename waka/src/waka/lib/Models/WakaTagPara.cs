/*
 * A paragraph holds an ordered list of tagged text segments plus layout values; WakaTagParaList
 * collects paragraphs, and addTag appends a segment to the last one. write and read handle name,
 * sy_bai, lineIndex, gyokan1000, yokokei, shita and then the segments, in that order. mondo_ and
 * jisage_ are not stored, so they come back as 0 after read. replaceText splits segments around
 * search strings, turning one segment into several copies with the same attributes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using pelvodex.kihon;

namespace waka.lib.Models
{
    [Serializable()]
    public class WakaTagPara
    {
        protected WakaTagTextList tagtexts_ = new WakaTagTextList();
        private string name_;
        private float sy_bai_;
        private int lineIndex_;
        private int gyokan1000;
        private bool bYokokei_;
        private bool bShita_;
        private int mondo_;  //==1なら、問題番号2,3,.. 問い2,3,..
        private int jisage_;
        /// <summary>
        /// Takes the kumino of the first segment, so the paragraph must have at least one.
        /// </summary>
        public int Kumino { get { return tagtexts_[0].Kumino; } }

        /// <summary>
        /// Any error is rethrown as a plain Exception that carries only the original message text.
        /// </summary>
        public void write(BinaryWriter bw)
        {
            try
            {
                BinUtil bu = new BinUtil(bw);
                bu.w(name_);
                bu.wf(sy_bai_);
                bu.wi(lineIndex_);
                bu.wi(gyokan1000);
                bu.w(bYokokei_);
                bu.w(bShita_);
                this.tagtexts_.write(bw);
            }
            catch (Exception ex)
            {
                throw new Exception("書き込み中にエラー(WakaTagPapra) msg=" + ex.Message);
            }
        }
        /// <summary>
        /// Returns true as soon as any search string occurs anywhere in buf.
        /// </summary>
        private bool findText(string buf, List<string> searchlst)
        {
            foreach (string search in searchlst)
            {
                if (buf.IndexOf(search) >= 0)
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Each segment containing a search string is split into tokens. The first token replaces
        /// the segment's own text, and the remaining tokens become copies inserted right after it.
        /// The Kakko bit is only ever added to the original segment, while each copy gets it set or
        /// cleared by its own token.
        /// </summary>
        public void replaceText(List<string> searchlst)
        {
            for (int i = 0; i < this.TagTexts.Count; i++)
            {
                WakaTagText tag = this.TagTexts[i];

                if (findText(tag.Text, searchlst))
                {
                    TokenList tks = new TokenList();
                    TokenListUtil.createTokenListFromSearchList(tag.Text, searchlst, ref tks);
                    System.Console.WriteLine("story replace 1 あったので置換 buf={0}", tks.ToString());
                    for (int j = 0; j < tks.Count; j++)
                    {
                        if (j == 0)
                        {
                            if (tks[j].isKakko)
                            {
                                tag.TagFlag |= TagFlagHelper.flagbit(TagFlag.Kakko);
                            }
                            tag.Text = tks[j].token;
                        }
                        else
                        {
                            var tag2 = new WakaTagText(tag);
                            if (tks[j].isKakko)
                            {
                                tag2.TagFlag |= TagFlagHelper.flagbit(TagFlag.Kakko);
                            }
                            else
                            {
                                tag2.TagFlag &= ~TagFlagHelper.flagbit(TagFlag.Kakko);
                            }
                            tag2.Text = tks[j].token;
                            tagtexts_.Insert(i + j, tag2);
                        }
                    }

                    // Skips the copies just inserted so they are not scanned again. Example: a
                    // segment at i=2 split into 3 tokens puts copies at 3 and 4, i becomes 4, and
                    // the loop resumes at 5.
                    i += tks.Count - 1;
                }
            }


        }
        /// <summary>
        /// Must read fields in the same order write emits them, or every later field in the stream
        /// is misread.
        /// </summary>
        public void read(BinaryReader br)
        {
            try
            {
                BinUtil bu = new BinUtil(br);
                name_ = bu.rt();
                sy_bai_ = bu.rf();
                lineIndex_ = bu.ri();

                gyokan1000 = bu.ri();
                bYokokei_ = bu.rb();
                bShita_ = bu.rb();
                this.tagtexts_.read(br);
            }
            catch (Exception ex)
            {
                throw new Exception("読み込み中にエラー(WakaTagPapra) msg=" + ex.Message);
            }
        }
        public bool Yokokei { get { return bYokokei_; } set { bYokokei_ = value; } }
        public int LineIndex { get { return lineIndex_; }  }
        public int Gyokan1000 { get { return gyokan1000; } set { gyokan1000 = value; } }
        public bool ShitaSoroe { get { return bShita_; } }
        public int Mondo { get { return mondo_; } set { mondo_ = value; } }
        public int Jisage
        {
            get { return jisage_; }
            set { jisage_ = value; }
        }
        /// <summary>
        /// read uses this empty constructor; all fields start at their defaults until the stream
        /// fills them.
        /// </summary>
        public WakaTagPara()
        {
        }

        public WakaTagPara(
            string name,
            int lineIndex,
            float sy_bai,
            int g,
            bool bShita)
        {
            name_ = name;
            lineIndex_ = lineIndex;
            sy_bai_ = sy_bai;
            gyokan1000 = g;
            bShita_ = bShita;
        }

        public string Name { get { return this.name_; } }
        public WakaTagText add(WakaTagText attr)
        {
            this.tagtexts_.Add(attr);
            return attr;
        }
        /// <summary>
        /// Returns null instead of throwing when the paragraph has no segments.
        /// </summary>
        public WakaTagText getLast()
        {
            if (this.tagtexts_.Count == 0)
            {
                return null;
            }
            return this.tagtexts_[this.tagtexts_.Count - 1];
        }
        public bool hasLast()
        {
            return this.tagtexts_.Count > 0;
        }
        public override string ToString()
        {
            return "<p>" + this.tagtexts_.ToString() + "</p>";
        }
        public WakaTagTextList TagTexts
        {
            get
            {
                return this.tagtexts_;
            }
            set
            {
                this.tagtexts_ = value;
            }
        }

        public float StartYBaiForce_obsolete
        {
            get { return sy_bai_; }
        }

    }

    [Serializable()]
    public class WakaTagParaList : List<WakaTagPara>
    {
        /// <summary>
        /// Null when the list is empty; Last2 below gives the second-to-last paragraph, or null
        /// with fewer than two.
        /// </summary>
        public WakaTagPara Last
        {
            get
            {
                if (this.Count < 1)
                {
                    return null;
                }
                return this[this.Count - 1];
            }
        }
        public WakaTagPara Last2
        {
            get
            {
                if (this.Count < 2)
                {
                    return null;
                }
                return this[this.Count - 2];
            }
        }

        /// <summary>
        /// Writes the paragraph count first so read knows how many paragraphs follow.
        /// </summary>
        public void write(BinaryWriter bw)
        {
            try
            {
                BinUtil bu = new BinUtil(bw);
                bu.wi(this.Count);
                foreach (WakaTagPara para in this)
                {
                    para.write(bw);
                }
            }
            catch (Exception ex)
            {
                throw new Exception("書き込み中にエラー(WakaTagPapraList) msg=" + ex.Message);
            }
        }

        public void read(BinaryReader br)
        {
            try
            {
                BinUtil bu = new BinUtil(br);
                int cnt = bu.ri();
                for (int i = 0; i < cnt; i++)
                {
                    var para = new WakaTagPara();
                    para.read(br);
                    this.Add(para);
                }
                // read appends to the existing contents, so a list that was not empty before the
                // call ends with Count above cnt and this check throws.
                if (cnt != this.Count)
                {
                    throw new Exception("個数が違う(WakaTagPapraList) read=" + cnt.ToString() + " count=" + Count.ToString());
                }

            }
            catch (Exception ex)
            {
                throw new Exception("読み込み中にエラー(WakaTagPapraList) msg=" + ex.Message);
            }
        }
        /// <summary>
        /// Null when there are no paragraphs or the last paragraph has no segments.
        /// </summary>
        public WakaTagText getLastText()
        {
            if (this.Count == 0)
            {
                return null;
            }
            return this.getLast().getLast();
        }
        /// <summary>
        /// Unlike Last, this has no empty check, and the list indexer throws on an empty list.
        /// </summary>
        public WakaTagPara getLast()
        {
            return this[this.Count - 1];
        }
        /// <summary>
        /// Returns 0 when there are no paragraphs.
        /// </summary>
        public int getLastLineIndex()
        {
            if (this.Count == 0)
            {
                return 0;
            }
            return this[this.Count - 1].LineIndex;
        }
        /// <summary>
        /// Appends the segment to the last paragraph and returns the same object, or throws when no
        /// paragraph exists yet.
        /// </summary>
        public WakaTagText addTag(WakaTagText tagtxt)
        {
            if (this.Count == 0)
            {
                throw new Exception("挿入するParagraphがありません");
            }
            return this[this.Count - 1].add(tagtxt);
        }
    }

}
