/*
 * Holds a document made of a title, a mado list, a chosu list, paragraphs of tagged text and a
 * chuki start/end pair. write and read handle these in a fixed order: mado list, chosu list,
 * title, paragraphs, chukiStart, chukiEnd. Both methods must be changed together. addHantenLine
 * marks the text segments whose kumino falls in a range by setting the AllHanTen bit, after first
 * clearing that bit everywhere.
 */
using System;
using System.IO;
using System.Text;
using pelvodex.kihon;

namespace waka.lib.Models
{
    [Serializable]
    public class WakaStory
    {
        private string title_;
        private WakaMadoList madolst_ = new WakaMadoList();
        private WWChosuList chosulst_ = new WWChosuList();
        private WakaTagParaList paras_ = new WakaTagParaList();
        private int chukiStart_;
        private int chukiEnd_;

        public void write(BinaryWriter bw)
        {
            BinUtil bu = new BinUtil(bw);
            madolst_.write(bw);
            chosulst_.write(bw);
            bu.w(title_);
            paras_.write(bw);
            bu.wi(chukiStart_);
            bu.wi(chukiEnd_);
        }
        public void read(BinaryReader br)
        {
            BinUtil bu = new BinUtil(br);
            madolst_.read(br);
            chosulst_.read(br);
            title_ = bu.rt();
            paras_.read(br);
            chukiStart_ = bu.ri();
            chukiEnd_ = bu.ri();
        }

        /// <summary>
        /// Empties the mado list and the paragraphs and blanks the title; the chosu list and the
        /// chuki values keep their contents.
        /// </summary>
        public void clear()
        {
            madolst_.Clear();
            paras_.Clear();
            Title = "";
        }

        /// <summary>
        /// Clears only the AllHanTen bit of every segment; all other flag bits are kept.
        /// </summary>
        private void resetHanten()
        {
            for (int i = 0; i < paras_.Count; i++)
            {
                WakaTagPara para = paras_[i];
                for (int j = 0; j < para.TagTexts.Count; j++)
                {
                    para.TagTexts[j].TagFlag &= (~TagFlagHelper.flagbit(TagFlag.AllHanTen));
                }
            }
        }
        /// <summary>
        /// The range is inclusive. If either bound is zero or negative, the call only clears
        /// existing marks. Example: stt=3, end=5 marks segments with kumino 3, 4 and 5.
        /// </summary>
        public void addHantenLine(int stt, int end)
        {
            resetHanten();
            if (stt > 0 && end > 0)
            {

                for (int i = 0; i < paras_.Count; i++)
                {
                    WakaTagPara para = paras_[i];
                    for (int j = 0; j < para.TagTexts.Count; j++)
                    {
                        WakaTagText txt = para.TagTexts[j];
                        if (stt <= txt.Kumino && txt.Kumino <= end)
                        {
                            txt.TagFlag |= TagFlagHelper.flagbit(TagFlag.AllHanTen);
                        }
                    }
                }
            }
        }
        public WakaMadoList MadoList { get { return this.madolst_; } }
        public WWChosuList ChosuList { get { return chosulst_; } }
        public int ChukiStart
        { 
            get{ return chukiStart_; }
            set { chukiStart_ = value; }
        }
        public int ChukiEnd
        {
            get { return chukiEnd_; }
            set { chukiEnd_ = value; }
        }
        public string Title
        {
            get { return this.title_; }
            set { this.title_ = value; }
        }
        public WakaTagParaList Paras { get { return paras_; } set { paras_ = value; } }

        /// <summary>
        /// Concatenates each paragraph's "&lt;p&gt;...&lt;/p&gt;" form with no separator.
        /// </summary>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            foreach (WakaTagPara para in this.Paras)
            {
                sb.Append(para.ToString());
            }
            return sb.ToString();
        }
    }
}
