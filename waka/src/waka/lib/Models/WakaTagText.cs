/*
 * Holds one run of tagged text: its string, a bit-flag word, an attribute list and three layout
 * numbers (start-Y force, group number and ruby Y force). write and read serialize these six
 * values with BinUtil in one fixed order, so the two must change together. The ruby strings and
 * ruby sizes are not fields; they are entries in the attribute list under fixed keys. ToString
 * renders the run as nested markup from the flags and the ruby text, and WakaTextComposerBase
 * reads these values when it lays the text out.
 */
using System.IO;
using pelvodex.kihon;

namespace waka.lib.Models
{
    [System.Serializable]
    public class WakaTagText
    {
        /// <summary>
        /// Single-bit masks at bits 4, 18 and 29, tested against tagflag_. The first two have the
        /// same values as the composer's TAG_NAKA and TAG_UETUKI.
        /// </summary>
        private const long TAG_NAKA = 16L;
        private const long TAG_UETUKI = 262144L;
        private const long TAG_FUTOJI = 536870912L;

        protected string text_;
        protected long tagflag_;
        protected float syb_force_; //StartYBai
        protected int kumino_;
        protected AttrList tagattrs_ = new AttrList();
        protected float ruby_force_y_;

        /// <summary>
        /// geti does not use this value; its fallback comes from WakaUtil.RUBYRATE_DEFAULT.
        /// </summary>
        public const float RUBYRATE_DEFAULT = 75f;

        public AttrList Attrs
        {
            get { return this.tagattrs_; }
        }

        /// <summary>
        /// Writes text, flags, attributes, start-Y force, group number and ruby Y force in that
        /// order. read consumes the same order, so a new field must be added at the same place in
        /// both.
        /// </summary>
        public void write(System.IO.BinaryWriter bw)
        {
            BinUtil ba = new BinUtil(bw);
            ba.w(text_);
            ba.wl(tagflag_);
            ba.w(this.tagattrs_);
            ba.wf(syb_force_);
            ba.wi(kumino_);
            ba.wf(ruby_force_y_);
        }

        /// <summary>
        /// The attribute list reads itself from the raw reader, matching the ba.w(tagattrs_) call
        /// in write.
        /// </summary>
        public void read(System.IO.BinaryReader br)
        {
            BinUtil ba = new BinUtil(br);
            text_ = ba.rt();
            tagflag_ = ba.rl();
            this.tagattrs_.read(br);
            syb_force_ = ba.rf();
            kumino_ = ba.ri();
            ruby_force_y_ = ba.rf();
        }

        public int Kumino
        {
            get { return this.kumino_; }
            set { this.kumino_ = value; }
        }

        public long TagFlag
        {
            get { return this.tagflag_; }
            set { this.tagflag_ = value; }
        }

        public float StartYBaiForce
        {
            get { return this.syb_force_; }
            set { this.syb_force_ = value; }
        }

        public float RubyForceY
        {
            get { return this.ruby_force_y_; }
            set { this.ruby_force_y_ = value; }
        }

        /// <summary>
        /// Returns the same list object as Attrs. Assigning null is possible, and copy skips its
        /// attribute loop in that case.
        /// </summary>
        public AttrList TagAttrs
        {
            get { return this.tagattrs_; }
            set { this.tagattrs_ = value; }
        }


        public WakaTagText()
        {
        }

        /// <summary>
        /// コピーコンストラクタ
        /// </summary>
        /// <param name="tag"></param>
        public WakaTagText(WakaTagText tag)
        {
            this.copy(tag);
        }

        /// <summary>
        /// Called only from the copy constructor, into the list created by the field initializer,
        /// so items go into an empty list. Items are added as they are, while the four-argument
        /// constructor passes each one through new AttrItem.
        /// </summary>
        private void copy(WakaTagText tag)
        {
            this.text_ = tag.text_;
            this.tagflag_ = tag.tagflag_;
            if (tag.tagattrs_ != null)
            {
                foreach (AttrItem item in tag.tagattrs_)
                {
                    this.tagattrs_.Add(item);
                }
            }
            this.syb_force_ = tag.syb_force_;
            this.kumino_ = tag.kumino_;
            this.ruby_force_y_ = tag.ruby_force_y_;
        }

        /// <summary>
        /// A null attrs leaves the list empty. syb_force_ and ruby_force_y_ stay 0, which the
        /// composer treats as no forced position because it applies them only when they are greater
        /// than 0.
        /// </summary>
        public WakaTagText(string text, long tagflag, int kumino, AttrList attrs)
        {
            this.kumino_ = kumino;
            this.text_ = text;
            this.tagflag_ = tagflag;
            if (attrs != null)
            {
                foreach (AttrItem attr in attrs)
                {
                    this.tagattrs_.Add(new AttrItem(attr));
                }
            }
        }

        public string Text
        {
            get { return this.text_; }
            set { this.text_ = value; }
        }

        /// <summary>
        /// Example: Text 花, Ruby はな and flags with bits 18 and 29 set give
        /// &lt;ruby&gt;&lt;上付&gt;&lt;太字&gt;花&lt;/太字&gt;&lt;/上付&gt;&lt;rt&gt;はな&lt;/rt&gt;&lt;/ruby&gt;.
        /// </summary>
        public override string ToString()
        {
            System.Text.StringBuilder bld = new System.Text.StringBuilder();
            if (this.Ruby.Length > 0)
            {
                bld.Append("<ruby>");
            }
            if ((this.TagFlag & TAG_UETUKI) != 0)
            {
                bld.Append("<上付>");
            }
            if ((this.TagFlag & TAG_NAKA) != 0)
            {
                bld.Append("<中付>");
            }
            if ((this.TagFlag & TAG_FUTOJI) != 0)
            {
                bld.Append("<太字>");
            }
            bld.Append(this.Text);
            // Closing tags come out in the reverse of the opening order.
            if ((this.TagFlag & TAG_FUTOJI) != 0)
            {
                bld.Append("</太字>");
            }
            if ((this.TagFlag & TAG_NAKA) != 0)
            {
                bld.Append("</中付>");
            }
            if ((this.TagFlag & TAG_UETUKI) != 0)
            {
                bld.Append("</上付>");
            }
            if (this.Ruby.Length > 0)
            {
                bld.Append("<rt>");
                bld.Append(this.Ruby);
                bld.Append("</rt></ruby>");
            }
            return bld.ToString();
        }

        /// <summary>
        ///
        /// RubyTop
        /// </summary>
        public virtual string Ruby
        {
            get
            {
                // Stored in the attribute list under the key ruby, so it is serialized and copied
                // along with the other attributes.
                return this.tagattrs_["ruby"];
            }
            set
            {
                this.tagattrs_["ruby"] = value;
            }
        }

        /// <summary>
        ///
        /// RubyL:Left
        /// </summary>
        public virtual string RubyL
        {
            get
            {
                return this.tagattrs_["rubyl"];
            }
            set
            {
                this.tagattrs_["rubyl"] = value;
            }
        }

        public virtual string RubyR2
        {
            get
            {
                return this.tagattrs_["rubyr2"];
            }
            set
            {
                this.tagattrs_["rubyr2"] = value;
            }
        }

        public virtual string RubyL2
        {
            get
            {
                return this.tagattrs_["rubyl2"];
            }
            set
            {
                this.tagattrs_["rubyl2"] = value;
            }
        }

        /// <summary>
        /// Parses an attribute text as an int, passing (int)(0.5f * 100) = 50 to ConvUtil.toInt as
        /// the default. Every ruby size getter goes through this method.
        /// </summary>
        public virtual int geti(string v)
        {
            return ConvUtil.toInt(v, (int)(WakaUtil.RUBYRATE_DEFAULT * 100));
        }

        public virtual int RubySize
        {
            get
            {
                return geti(this.tagattrs_["ruby_s"]);
            }
            set
            {
                // The setter stores the number as text: RubySize = 80 puts "80" under ruby_s, and
                // the getter parses it back through geti.
                this.tagattrs_["ruby_s"] = value.ToString();
            }
        }

        public virtual int RubyLSize
        {
            get
            {
                return geti(this.tagattrs_["rubyl_s"]);
            }
            set
            {
                this.tagattrs_["rubyl_s"] = value.ToString();
            }
        }
        public virtual int RubyR2Size
        {
            get
            {
                return geti(this.tagattrs_["rubyr2_s"]);
            }
            set
            {
                this.tagattrs_["rubyr2_s"] = value.ToString();
            }
        }
        public virtual int RubyL2Size
        {
            get
            {
                return geti(this.tagattrs_["rubyl2_s"]);
            }
            set
            {
                this.tagattrs_["rubyl2_s"] = value.ToString();
            }
        }
    }//end class WakaTagText
}
