/*
 * Turns one XML story file into a WakaStory: readPath pulls nodes with an XmlTextReader and sends
 * element starts, element ends, text and single-space whitespace to readOpenElement,
 * readEndElement, readTextNode and an inline whitespace case. These handlers share a bitmask of
 * open tag flags (tagflag_), a carried attribute list (tagattrs_), ruby buffers (rbtxt_), a text
 * buffer (curtext_), a pending start Y (sy_b_) and the current group number (kumino_). Their
 * output is WakaTagText items and WakaTagPara paragraphs in story_.Paras, plus the title, window
 * list, chosu list and note range. Callers construct the reader, which builds the tag table, and
 * then call startProcess, which sets the tate-yoko digit count before reading.
 */
using pelvodex.kihon;
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using System.Xml;

namespace waka.lib.Models
{
    public class WakaStoryReader
    {
        /// <summary>
        /// Each flag is a distinct power of two, so any set of open tags fits in one bitmask.
        /// Values from 2^31 upward do not fit in int, so the constants are long.
        /// </summary>
        public const long TAG_RUBY = 2;
        public const long TAG_RT = 4;
        public const long TAG_SHITA = 8;
        public const long TAG_NAKA = 16;
        public const long TAG_BUNSHO = 32;
        public const long TAG_TATEYOKO = 64;
        public const long TAG_HANTEN = 128;
        public const long TAG_KU = 256;
        public const long TAG_UTA = 512;
        public const long TAG_YOMI = 1024;
        public const long TAG_KARAGYO = 2048;
        public const long TAG_SHUMEI = 4096;
        public const long TAG_MADO = 8192;
        public const long TAG_AKAJI = 32768;
        public const long TAG_UCHIUTA = 65536;
        public const long TAG_CHUKYO = 131072;
        public const long TAG_UETUKI = 262144;
        public const int TAG_GOSI = 524288;
        public const long TAG_KENTEN = 1048576;
        public const long TAG_ICHI = 2097152;
        public const long TAG_KASEN = 4194304;
        public const long TAG_UESEN = 8388608;
        public const long TAG_GAZO = 16777216;
        public const long TAG_KAIDAN = 33554432;
        public const long TAG_JOUTA = 67108864;
        public const long TAG_MIDASHI = 134217728;
        public const long TAG_UTABAN = 268435456;
        public const long TAG_BOLD = 536870912;
        public const long TAG_LT = 1073741824;
        public const long TAG_WARICHU = 2147483648;
        public const long TAG_R2 = 4294967296;
        public const long TAG_L2 = 8589934592;
        public const long TAG_KODAN = 17179869184;
        public const long TAG_ZUKEI = 34359738368;
        public const long TAG_ZUHAN = 68719476736;
        public const long TAG_TOCHU = 137438953472;
        public const long TAG_YOKOZOE = 274877906944;
        public const long TAG_KATATUKI = 549755813888;
        public const long TAG_SANSHO = 1099511627776;
        public const long TAG_YOKOMUKI = 2199023255552;


        /// <summary>
        /// True between the start and end of a 集名 element; its text is appended to the story title.
        /// </summary>
        private bool bShumeiFlag_;
        /// <summary>
        /// Set when the 集名 element carries 組行; its text then also goes into the body as well as the
        /// title.
        /// </summary>
        private bool bShumeiHonbun_;
        private bool yomiMode_;
        /// <summary>
        /// Digit count handed to isTateyoko when text is split; startProcess sets it before any
        /// reading.
        /// </summary>
        private int tateYokoKeta_;
        private pelvodex.kihon.ILogger log_;
        private bool bNariyuki_;
        private bool bFoundPreLRuby_;
        private bool bFoundLRuby_;
        /// <summary>
        /// Current reader; all handlers read the node it is positioned on.
        /// </summary>
        private XmlTextReader tr_ = null;
        /// <summary>
        /// Set by a よみ start when yomiMode_ is off; text is dropped until the matching end.
        /// </summary>
        private bool bYomiMushi_;
        /// <summary>
        /// Set inside elements marked as zones in the tag table (窓左, 窓右); all their content is
        /// ignored until an end tag of a zone element.
        /// </summary>
        private bool bMushiZone_;
        /// <summary>
        /// One-shot flag: the next kept text node is recorded as a chosu item and the flag is
        /// cleared.
        /// </summary>
        private bool bChosu_;
        private WakaTagList tagList_ = new WakaTagList();
        private WakaStory story_;
        /// <summary>
        /// Attributes carried from element to element; clearAttrs trims them, and inside ruby they
        /// accumulate.
        /// </summary>
        private AttrList tagattrs_ = new AttrList();
        /// <summary>
        /// Bitmask of flags for the tags that are open now; set at element start, cleared at
        /// element end.
        /// </summary>
        private long tagflag_ = 0;
        private RubyText rbtxt_ = new RubyText();
        /// <summary>
        /// Pending start Y. The next emitted tag takes it as StartYBaiForce and it is then reset to
        /// 0.
        /// </summary>
        private float sy_b_ = 0;
        private float ruby_force_y_ = 0;
        private int gyono_ = 1;
        private string curtext_ = "";
        private string chktext_ = "";
        private string curtag_ = "";
        /// <summary>
        /// Current group number from 行番 or 組番; every emitted tag is stamped with it.
        /// </summary>
        private int kumino_ = 0;
        private string curpath_ = "";
        /// <summary>
        /// readPath reads this at call time, so a story set after construction is the one that gets
        /// filled.
        /// </summary>
        public WakaStory WakaStory { get; set; }
        public delegate void OnEventStoryReading(object sender, EventArgs e);
        /// <summary>
        /// Raised with the current line number as sender when that line number is a multiple of
        /// 1000. It fires once for each node on such a line, and also before the first read, when
        /// the line number is 0.
        /// </summary>
        public event OnEventStoryReading EventStoryReading;
        private bool isNariyuki()
        {
            return bNariyuki_;
        }

        /// <summary>
        /// Starts with a new empty story.
        /// </summary>
        public WakaStoryReader(bool yomiMode, bool bNariyuki, ILogger log)
        {
            log_ = log;
            yomiMode_ = yomiMode;
            bNariyuki_ = bNariyuki;
            this.WakaStory = new WakaStory();
            init();
        }
        /// <summary>
        /// Fills the supplied story instead of a new one.
        /// </summary>
        public WakaStoryReader(WakaStory story, bool yomiMode, bool bNariyuki, WakaLogger log)
        {
            log_ = log;
            yomiMode_ = yomiMode;
            bNariyuki_ = bNariyuki;
            this.WakaStory = story;
            init();
        }
        /// <summary>
        /// Maps element names to flags. Entries with flag 0 are kept only to count their use.
        /// Entries with a third argument of true mark zones whose content is skipped. 上付 and 肩付
        /// share TAG_UETUKI, so either one sets the same bit.
        /// </summary>
        private void createTagList(bool yomiMode)
        {
            tagList_.Clear();
            tagList_.add("序歌", TAG_JOUTA); //0
            tagList_.add("WEB和歌", 0);
            tagList_.add("wakajiten", 0);
            tagList_.add("kokin", 0);
            tagList_.add("本文", 0);
            tagList_.add("内歌", TAG_UCHIUTA);
            tagList_.add("窓一覧", 0);
            tagList_.add("窓左", 0, true); //7
            tagList_.add("窓右", 0, true); //8
            tagList_.add("画像", TAG_GAZO); //9
            tagList_.add("反転", TAG_HANTEN); //10
            tagList_.add("下線", TAG_KASEN); //11
            tagList_.add("上線", TAG_UESEN); //12
            tagList_.add("赤字", TAG_AKAJI); //13
            tagList_.add("歌番", TAG_UTABAN); //14
            tagList_.add("文章", TAG_BUNSHO); //15
            tagList_.add("注挙", TAG_CHUKYO); //16
            tagList_.add("ゴシ", TAG_GOSI); //17
            tagList_.add("圏点", TAG_KENTEN); //18
            tagList_.add("位置", TAG_ICHI); //19
            tagList_.add("句", TAG_KU); //20
            tagList_.add("歌", TAG_UTA); //21
            tagList_.add("よみ", TAG_YOMI); //22
            tagList_.add("空行", TAG_KARAGYO); //23
            tagList_.add("集名", TAG_SHUMEI); //24
            tagList_.add("窓", TAG_MADO); //25
            tagList_.add("改段", TAG_KAIDAN); //26
            tagList_.add("見出", TAG_MIDASHI); //27
            tagList_.add("RUBY", TAG_RUBY); //28
            tagList_.add("RT", TAG_RT); //29
            tagList_.add("LT", TAG_LT);
            tagList_.add("R2", TAG_R2);
            tagList_.add("L2", TAG_L2);
            tagList_.add("K", TAG_KODAN);
            tagList_.add("下付", TAG_SHITA);
            tagList_.add("中付", TAG_NAKA);
            tagList_.add("上付", TAG_UETUKI);
            tagList_.add("太字", TAG_BOLD);
            tagList_.add("縦横", TAG_TATEYOKO);
            tagList_.add("横向", TAG_YOKOMUKI);
            tagList_.add("割注", TAG_WARICHU);
            tagList_.add("図形", TAG_ZUKEI);
            tagList_.add("図版", TAG_ZUHAN);
            tagList_.add("頭注", TAG_TOCHU);
            tagList_.add("頭注", TAG_TOCHU);
            tagList_.add("横添", TAG_YOKOZOE);
            tagList_.add("肩付", TAG_UETUKI);
            tagList_.add("参照", TAG_SANSHO);
        }
        /// <summary>
        /// True only for a known name whose flag is 0; unknown names give false.
        /// </summary>
        private bool isMushiTag(string tagName)
        {
            WakaTagItem item;
            item = tagList_.find(tagName);
            if (item != null)
            {
                if (item.flag == 0)
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// True only for names added with the zone marker.
        /// </summary>
        private bool isMushiZone(string tagName)
        {
            WakaTagItem item;
            item = tagList_.find(tagName);
            if (item != null)
            {
                if (item.mushi)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Removes only the first attribute with this name.
        /// </summary>
        private void clearAttrValue(string name, ref AttrList attrs)
        {
            for (int i = 0; i < attrs.Count; i++)
            {
                if (attrs[i].Name == name)
                {
                    attrs.RemoveAt(i);
                    return;
                }
            }
        }
        /// <summary>
        /// Leaves the list unchanged while the RUBY bit is set in tagflag_, so attributes collect
        /// across ruby children. Otherwise it drops every attribute except 字送. It walks backward so
        /// RemoveAt does not shift entries that are still to be visited.
        /// </summary>
        private void clearAttrs(long tagflag, ref AttrList attrs)
        {
            if ((tagflag_ & TAG_RUBY) != 0)
            {
                return;
            }
            string[] names =
            {
               "字送"
            };

            for (int i = attrs.Count - 1; i >= 0; i--)
            {
                AttrItem item = attrs[i];
                int no = Array.IndexOf(names, item.Name);
                if (no < 0)
                {
                    attrs.RemoveAt(i);
                }
            }
        }
        /// <summary>
        /// Returns "" when the attribute is absent. MoveToElement puts the reader back on the
        /// element, so the Name and IsEmptyElement reads that follow refer to the element and not
        /// to its last attribute.
        /// </summary>
        private string getAttr(XmlTextReader tr, string name)
        {
            string ret = "";
            for (int i = 0; i < tr.AttributeCount; i++)
            {
                tr.MoveToAttribute(i);
                if (tr.Name == name)
                {
                    ret = tr.Value;
                    break;
                }
            }
            tr.MoveToElement();
            return ret;
        }

        private void getAttrsFromXmlTag(XmlTextReader tr, ref AttrList attrs)
        {
            for (int i = 0; i < tr.AttributeCount; i++)
            {
                tr.MoveToAttribute(i);
                attrs.add(tr.Name, tr.Value);
            }
            tr.MoveToElement();
        }
        /// <summary>
        /// Keeps the first token split on '(' and appends the second token split on ')' when there
        /// is one, which drops the bracketed part.
        /// </summary>
        private string delKakko(string buf)
        {
            Tokens tokL = new Tokens(buf, new char[] { '(' });
            Tokens tokR = new Tokens(buf, new char[] { ')' });
            string ret = tokL[0];

            if (tokR.Count >= 2)
            {
                ret += tokR[1];
            }
            return ret;
        }
        /// <summary>
        /// A value with exactly two '+' tokens is cleaned per part and joined with '|'. Any other
        /// value is cleaned whole.
        /// </summary>
        private string delKakkoUtaban(string buf)
        {
            string ret;
            Tokens tok = new Tokens(buf, new char[] { '+' });
            if (tok.Count == 2)
            {
                ret = delKakko(tok[0]) + "|" + delKakko(tok[1]);
            }
            else
            {
                ret = delKakko(buf);
            }
            return ret;
        }

        private void addChosuInfo(string value, int kumino)
        {
            story_.ChosuList.Add(new WWChosuItem(value, kumino));
        }
        /// <summary>
        /// レベル defaults to 0, which adds a top-level entry; any other level adds a child. An empty
        /// 内容 or a level of 2 or more is logged, and the entry is still added. Exceptions from the
        /// list are logged and not rethrown.
        /// </summary>
        private void addMadoInfo(int kumino)
        {
            int level = ConvUtil.toInt(tagattrs_["レベル"], 0);
            string buf = tagattrs_["内容"];
            if (buf.Length == 0)
            {
                log_.err(curpath_, gyono_, "STORREAD", "窓の文字列がない");
            }
            if (level >= 2)
            {
                log_.err(curpath_, gyono_, "STORREAD", "窓にレベル2以上あり");
            }
            try
            {
                if (level == 0)
                {
                    story_.MadoList.addItem(buf, kumino);
                }
                else
                {
                    story_.MadoList.addChild(buf, kumino);
                }
            }
            catch (Exception ex)
            {
                log_.err(curpath_, gyono_, "STORREAD", ex.Message);
            }
        }
        private void readOpenElement()
        {
            WakaKankyo kankyo;
            kankyo = WakaKankyoUtil.get();
            // These elements start new blocks, so stale line attributes from an earlier element
            // must not trigger a paragraph here.
            if (tr_.Name == "文章" || tr_.Name == "集名" || tr_.Name == "歌")
            {
                clearAttrValue("組行", ref tagattrs_);
                clearAttrValue("行番", ref tagattrs_);
            }
            if (tr_.Name == "文章")
            {
                bFoundLRuby_ = false;
            }
            chktext_ = "";
            curtag_ = tr_.Name;
            if (curtag_ == "集名")
            {
                bShumeiFlag_ = true;
                if (getAttr(tr_, "組行").Length > 0)
                {
                    bShumeiHonbun_ = true;
                }
            }
            // Returns before flags are set, so the よみ start itself has no further effect.
            if (curtag_ == "よみ")
            {
                if (!yomiMode_)
                {
                    bYomiMushi_ = true;
                    return;
                }
            }
            // A zone start sets the skip state and returns, so none of the processing below runs.
            if (isMushiZone(tr_.Name))
            {
                bMushiZone_ = true;
                return;
            }
            if (bMushiZone_ == false)
            {
                // The argument is not consulted. This trims the previous element's attributes
                // unless ruby is open.
                clearAttrs(0, ref tagattrs_);
                // An element with a line attribute but no 字送 gets a default of "1000" before its
                // own attributes are merged in.
                if (getAttr(tr_, "行番").Length > 0 || getAttr(tr_, "組行").Length > 0)
                {
                    if (getAttr(tr_, "字送").Length == 0)
                    {
                        tagattrs_["字送"] = "1000";
                    }
                }
                getAttrsFromXmlTag(tr_, ref tagattrs_);
                // The RT size changes only when 変形 is given. LT, R2 and L2 always take 変形,
                // defaulting to 50.
                if (tr_.Name.ToLower() == "rt")
                {
                    if (tagattrs_["変形"].Length > 0)
                    {
                        rbtxt_.ruby_s = ConvUtil.toInt(tagattrs_["変形"], 50);
                    }
                }
                if (tr_.Name.ToLower() == "lt")
                {
                    rbtxt_.rubyl_s = ConvUtil.toInt(tagattrs_["変形"], 50);
                }
                if (tr_.Name.ToLower() == "r2")
                {
                    rbtxt_.rubyr2_s = ConvUtil.toInt(tagattrs_["変形"], 50);
                }
                if (tr_.Name.ToLower() == "l2")
                {
                    rbtxt_.rubyl2_s = ConvUtil.toInt(tagattrs_["変形"], 50);
                }
                if (tr_.Name == "位置") { sy_b_ = ConvUtil.toFloat2(tagattrs_["X"], 0f); }
                // 行番 wins and 組番 is the fallback; for example 行番="0" with 組番="5" gives group 5. A
                // positive value starts a new group, and its pending Y comes from X, or 0 when X
                // is missing.
                int kumino = ConvUtil.toInt(tagattrs_["行番"], 0);
                if (kumino == 0)
                {
                    kumino = ConvUtil.toInt(tagattrs_["組番"], 0);
                }
                if (kumino > 0)
                {
                    kumino_ = kumino;
                    sy_b_ = 0;
                    sy_b_ = ConvUtil.toFloat2(tagattrs_["X"], 0f);
                }
                int gyokan = ConvUtil.toInt(tagattrs_["行間"], 1000);
                // 下付 with a 私用 attribute marks the next text for the chosu list.
                if (curtag_ == "下付")
                {
                    if (tagattrs_["私用"].Length > 0)
                    {
                        bChosu_ = true;
                    }
                }

                // A window element is recorded and returns, so it sets no flag, counts no use and
                // makes no paragraph.
                if (curtag_ == "窓")
                {
                    this.addMadoInfo(kumino_);
                    return;
                }
                // Ruby start: forced Y and base ruby size are read here; the sizes stay in rbtxt_
                // until the ruby element ends.
                if (curtag_.ToLower() == "ruby")
                {
                    ruby_force_y_ = ConvUtil.toFloat2(tagattrs_["Y"], 0f);
                    rbtxt_.ruby_s = ConvUtil.toInt(tagattrs_["ruby_s"], 50);
                }
                if (curtag_ == "圏点")
                {
                    tagattrs_["圏点文字"] = tagattrs_["文字"];
                }
                // Inside ruby text, the marker goes into every open ruby buffer, because more than
                // one of RT, LT, R2 and L2 can be set at once.
                if (curtag_ == "縦横")
                {
                    string buf = "<縦横>";

                    if ((tagflag_ & TAG_RT) != 0)
                    {
                        rbtxt_.ruby += buf;
                    }
                    if ((tagflag_ & TAG_LT) != 0)
                    {
                        rbtxt_.rubyl += buf;
                    }
                    if ((tagflag_ & TAG_R2) != 0)
                    {
                        rbtxt_.rubyr2 += buf;
                    }
                    if ((tagflag_ & TAG_L2) != 0)
                    {
                        rbtxt_.rubyl2 += buf;
                    }
                }
                // Inside 割注, nested starts are written into curtext_ as inline markup,
                // self-closing when the element is empty. K and 項段 become a '|' separator instead.
                if ((tagflag_ & TAG_WARICHU) != 0)
                {
                    if (curtag_.ToLower() == "k" || (curtag_ == "項段"))
                    {
                        curtext_ += "|";
                    }
                    else
                    {
                        if (tr_.IsEmptyElement)
                        {
                            curtext_ += "<" + curtag_ + "/>";
                        }
                        else
                        {
                            curtext_ += "<" + curtag_ + ">";
                        }
                    }
                }
                // Gaiji with fname is routed to the warichu buffer, then to RT or LT ruby text (RT
                // first), then to ruby base text, or else becomes its own tag. In the last case
                // the pending Y is reset without being applied. The element always returns, so it
                // never sets a flag or starts a paragraph.
                if (curtag_ == "外字")
                {
                    if (string.IsNullOrEmpty(tagattrs_["fname"]) == false)
                    {
                        string buf = string.Format("<外字 fname={0}>", tagattrs_["fname"]);

                        if ((tagflag_ & TAG_WARICHU) != 0)
                        {
                            curtext_ += buf;
                            return;
                        }
                        if ((tagflag_ & TAG_RT) != 0 || (tagflag_ & TAG_LT) != 0)
                        {
                            if ((tagflag_ & TAG_RT) != 0)
                            {
                                rbtxt_.ruby += buf;
                            }
                            else if ((tagflag_ & TAG_LT) != 0)
                            {
                                rbtxt_.rubyl += buf;
                            }
                            return;
                        }
                        if ((tagflag_ & TAG_RUBY) != 0)
                        {
                            curtext_ += buf;
                            return;
                        }

                        WakaTagText io = new WakaTagText(buf, tagflag_, kumino_, tagattrs_);
                        sy_b_ = 0;
                        story_.Paras.addTag(io);
                    }
                    return;
                }
                // A figure becomes an empty tag with the pending Y and returns. sy_b_ is not reset
                // here.
                if (curtag_ == "図形")
                {
                    WakaTagText io = new WakaTagText("", TAG_ZUKEI, kumino_, tagattrs_);
                    io.StartYBaiForce = sy_b_;
                    story_.Paras.addTag(io);
                    tagflag_ &= ~TAG_ZUKEI;
                    return;
                }
                bool bYokokei;
                bYokokei = false;
                // Only the exact value "1000" is not required; 横罫 must be exactly "1" to turn the
                // horizontal rule on.
                if (tagattrs_["横罫"] == "1")
                {
                    bYokokei = true;
                }
                int lineidx;
                // 組行 first, then 行番, else -1. A paragraph is added only when the index differs
                // from the last paragraph's index, so 組行="3" after a paragraph 3 appends to that
                // same paragraph.
                lineidx = ConvUtil.toInt(tagattrs_["組行"], -1);
                if (lineidx < 0)
                {
                    lineidx = ConvUtil.toInt(tagattrs_["行番"], -1);
                }
                if (lineidx >= 0)
                {
                    if (lineidx >= 0)
                    {
                        if (story_.Paras.getLastLineIndex() != lineidx)
                        {
                            addPara(lineidx, gyokan, bYokokei);
                        }
                    }
                }
                // The first 注挙 sets the start while ChukiStart is still 0; later ones overwrite
                // the end.
                if(tr_.Name == "注挙")
                {
                    if (story_.ChukiStart == 0)
                    {
                        story_.ChukiStart = lineidx;
                    }
                    else
                    {
                        story_.ChukiEnd = lineidx;
                    }
                }
                // The SHITA bit is recomputed at every element start from 種類.
                tagflag_ &= ~TAG_SHITA;
                if (tagattrs_["種類"] == "肩付")
                {
                    tagflag_ |= TAG_SHITA;
                }
                if (tagattrs_["歌番"].Length > 0)
                {
                    string v;
                    v = delKakkoUtaban(tagattrs_["歌番"]);
                    long flag;
                    flag = tagflag_ | TAG_BOLD | TAG_UTABAN;
                    // A poem number whose cleaned text starts with ':' is not emitted.
                    if (!v.StartsWith(":"))
                    {
                        story_.Paras.addTag(new WakaTagText(v, flag, kumino_, null));
                    }
                }
                // Unknown names leave the bitmask unchanged. Known ones add their bit and their
                // use count.
                WakaTagItem item = tagList_.find(tr_.Name);
                if (item != null)
                {
                    tagflag_ |= item.flag;
                    item.used++;
                }
            }
        }


        /// <summary>
        /// The paragraph takes the element name and the current pending Y without resetting it.
        /// 揃え="下" sets bottom alignment, and 字下 and 問答 default to 0.
        /// </summary>
        private void addPara(int lineidx, int gyokan, bool bYokokei)
        {
            bool bFlag;
            bFlag = false;
            if (tagattrs_["揃え"] == "下")
            {
                bFlag = true;
            }
            WakaTagPara para;
            para = new WakaTagPara(tr_.Name, lineidx, sy_b_, gyokan, bFlag);
            para.Yokokei = bYokokei;
            para.Jisage = tagattrs_.findValueInt("字下", true, true, 0);
            para.Mondo = tagattrs_.findValueInt("問答", true, true, 0);
            story_.Paras.Add(para);
        }
        /// <summary>
        /// True when the text ends with ・ or ～; empty text gives false.
        /// </summary>
        private bool isNariyukiMushiTateyoko(string buf)
        {
            if (buf.Length > 0)
            {
                string lastChar;
                lastChar = buf.Substring(buf.Length - 1, 1);
                if (lastChar == "・" || lastChar == "～")
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// The order of checks decides where text goes: title, chosu, ruby, warichu, kodan
        /// continuation, then body tags. Each branch that returns keeps the text out of the later
        /// ones.
        /// </summary>
        private void readTextNode()
        {
            WakaKankyo kankyo;
            kankyo = WakaKankyoUtil.get();
            chktext_ = tr_.Value;
            if (bMushiZone_ == false)
            {
                if (bYomiMushi_ == false)
                {
                    // Title text stops here unless the 集名 also belongs to the body.
                    if (bShumeiFlag_)
                    {
                        story_.Title += tr_.Value;
                        if (!bShumeiHonbun_)
                        {
                            return;
                        }
                    }
                    if (bChosu_)
                    {
                        addChosuInfo(tr_.Value, kumino_);
                        bChosu_ = false;
                    }
                    // While ruby is open, text goes to the first open ruby kind in the order RT,
                    // LT, R2, L2. With none of them open it becomes base text, and it is emitted
                    // when ruby ends.
                    if ((tagflag_ & TAG_RUBY) != 0)
                    {
                        if ((tagflag_ & TAG_RT) != 0)
                        {
                            rbtxt_.ruby += tr_.Value;
                        }
                        else if ((tagflag_ & TAG_LT) != 0)
                        {
                            rbtxt_.rubyl += tr_.Value;
                        }
                        else if ((tagflag_ & TAG_R2) != 0)
                        {
                            rbtxt_.rubyr2 += tr_.Value;
                        }
                        else if ((tagflag_ & TAG_L2) != 0)
                        {
                            rbtxt_.rubyl2 += tr_.Value;
                        }
                        else
                        {
                            curtext_ += tr_.Value;
                        }
                        return;
                    }
                    if ((tagflag_ & TAG_WARICHU) != 0)
                    {
                        curtext_ += tr_.Value;
                        return;
                    }
                    // K consumes one text node: it appends "|" and the text to the last tag of the
                    // last paragraph, so a paragraph with at least one tag must already exist.
                    if (hasFlag(TAG_KODAN))
                    {
                        tagflag_ &= ~TAG_KODAN;
                        WakaTagText io;
                        io = story_.Paras.getLast().getLast();
                        io.Text += "|" + tr_.Value;
                        return;
                    }
                    // An explicit 縦横 keeps the whole text as one tag.
                    if (hasFlag(TAG_TATEYOKO))
                    {
                        WakaTagText io = new WakaTagText(tr_.Value, tagflag_, kumino_, tagattrs_);
                        io.StartYBaiForce = sy_b_;
                        sy_b_ = 0;
                        story_.Paras.addTag(io);
                    }
                    else
                    {
                        // The text is split into runs, and a run gets TATEYOKO when isTateyoko
                        // accepts it for tateYokoKeta_. In nariyuki mode it is also refused while
                        // 横向 is open or when the previous run ends in ・ or ～. Only the first run
                        // takes the pending Y.
                        List<KSTextItem> item = new List<KSTextItem>();
                        KSTextUtil.getTateyokoTextList(tr_.Value, ref item);
                        string last_text = "";
                        for (int i = 0; i < item.Count; i++)
                        {
                            long flag = tagflag_;
                            if (isNariyuki())
                            {
                                if (item[i].isTateyoko(tateYokoKeta_) && (tagflag_ & TAG_YOKOMUKI) == 0 && !isNariyukiMushiTateyoko(last_text))
                                {
                                    flag |= TAG_TATEYOKO;
                                }
                            }
                            else
                            {
                                if (item[i].isTateyoko(tateYokoKeta_))
                                {
                                    flag |= TAG_TATEYOKO;
                                }
                            }
                            WakaTagText io = new WakaTagText(item[i].text, flag, kumino_, tagattrs_);
                            if (i == 0)
                            {
                                io.StartYBaiForce = sy_b_;
                            }
                            sy_b_ = 0;
                            story_.Paras.addTag(io);
                            last_text = item[i].text;
                        }
                    }
                    curtext_ = "";
                }
            }
        }

        private void readEndElement()
        {
            // A 文章 with no LT ruby in it also clears the earlier LT-ruby marker.
            if (tr_.Name == "文章")
            {
                if (bFoundLRuby_ == false)
                {
                    bFoundPreLRuby_ = false;
                }
                bFoundLRuby_ = false;
            }
            if (tr_.Name == "集名")
            {
                bShumeiFlag_ = false;
                bShumeiHonbun_ = false;
            }
            // Any zone end clears the skip state, even one nested in another zone.
            if (isMushiZone(tr_.Name))
            {
                bMushiZone_ = false;
                return;
            }
            if (bMushiZone_ == false)
            {
                if ((bYomiMushi_) && (tr_.Name == "よみ"))
                {
                    bYomiMushi_ = false;
                    return;
                }
                if (tr_.Name == "縦横")
                {
                    string buf = "</縦横>";

                    if ((tagflag_ & TAG_RT) != 0)
                    {
                        rbtxt_.ruby += buf;
                    }
                    if ((tagflag_ & TAG_LT) != 0)
                    {
                        rbtxt_.rubyl += buf;
                    }
                    if ((tagflag_ & TAG_R2) != 0)
                    {
                        rbtxt_.rubyr2 += buf;
                    }
                    if ((tagflag_ & TAG_L2) != 0)
                    {
                        rbtxt_.rubyl2 += buf;
                    }
                }
                // The buffered warichu text becomes one tag. WARICHU and the position bits that
                // can be set inside it are then cleared.
                if (tr_.Name == "割注")
                {
                    WakaTagText io = new WakaTagText(curtext_, tagflag_, kumino_, tagattrs_);
                    io.StartYBaiForce = sy_b_;
                    sy_b_ = 0;
                    story_.Paras.addTag(io);
                    curtext_ = "";
                    tagflag_ = tagflag_ & ~TAG_WARICHU;
                    tagflag_ = tagflag_ & ~TAG_SHITA;
                    tagflag_ = tagflag_ & ~TAG_KODAN;
                    tagflag_ = tagflag_ & ~TAG_NAKA;
                    tagflag_ = tagflag_ & ~TAG_UETUKI;
                }
                else if ((tagflag_ & TAG_WARICHU) != 0)
                {
                    curtext_ += "<" + curtag_ + "";
                    foreach (AttrItem item in tagattrs_)
                    {
                        curtext_ += " " + item.Name + "=" + item.Value;
                    }
                    curtext_ += ">";
                    return;
                }
                // Ruby end emits the base text with all four ruby strings and sizes, then resets
                // the buffers for the next ruby.
                if (tr_.Name.ToLower() == "ruby")
                {
                    WakaTagText io = new WakaTagText(curtext_, tagflag_, kumino_, tagattrs_);
                    io.Ruby = rbtxt_.ruby;
                    io.RubyL = rbtxt_.rubyl;
                    io.RubyR2 = rbtxt_.rubyr2;
                    io.RubyL2 = rbtxt_.rubyl2;
                    io.RubySize = rbtxt_.ruby_s;
                    io.RubyLSize = rbtxt_.rubyl_s;
                    io.RubyR2Size = rbtxt_.rubyr2_s;
                    io.RubyL2Size = rbtxt_.rubyl2_s;
                    io.StartYBaiForce = sy_b_;
                    io.RubyForceY = ruby_force_y_;
                    sy_b_ = 0;
                    story_.Paras.addTag(io);
                    curtext_ = "";
                    rbtxt_.reset();

                    // The LT-ruby marker is cleared by a later R2 or RT ruby and set again by any
                    // ruby that has LT text.
                    if (io.RubyR2.Length > 0 && bFoundPreLRuby_ == true)
                    {
                        bFoundPreLRuby_ = false;
                    }
                    else if (io.Ruby.Length > 0 && bFoundPreLRuby_ == true)
                    {
                        bFoundPreLRuby_ = false;
                    }
                    if (io.RubyL.Length > 0)
                    {
                        bFoundPreLRuby_ = true;
                        bFoundLRuby_ = true;
                    }
                }
                // The name is lower-cased before the lookup; the lookup ignores case, so RUBY or RT
                // lose their flag here as well.
                WakaTagItem tagItem = tagList_.find(tr_.Name.ToLower());
                if (tagItem != null)
                {
                    tagflag_ &= ~tagItem.flag;
                }
                // Trims attributes with the flags as they are after this end tag.
                clearAttrs(tagflag_, ref tagattrs_);
            }
        }
        protected bool hasFlag(long tag)
        {
            if ((tagflag_ & tag) != 0)
            {
                return true;
            }
            return false;
        }
        //
        // xstoryの内容を処理し、story_に格納
        //
        private void readPath(string path)
        {
            WakaStory story;
            story = this.WakaStory;
            if (story == null)
            {
                log_.err(path, 0, "readstor", "Storyがnullです");
                return;
            }
            story_ = story;

            if (!File.Exists(path))
            {
                log_.err(path, 0, "readstor", "ファイルがありません");
                return;
            }
            curpath_ = path;
            try
            {
                tr_ = new XmlTextReader(path);
                tr_.XmlResolver = null;
            }
            catch (Exception ex)
            {
                log_.err(path, 0, "readstor", "XMLをオープンできません msg="+ex.Message);
                return;
            }
            sy_b_ = 0;
            int i;
            i = 0;
            while (!tr_.EOF)
            {
                try
                {
                    if (tr_.LineNumber % 1000 == 0)
                    {
                        if (this.EventStoryReading != null)
                        {
                            this.EventStoryReading(tr_.LineNumber, new System.EventArgs());
                        }
                    }
                    gyono_ = tr_.LineNumber;
                    switch (tr_.NodeType)
                    {
                        case XmlNodeType.Element:
                            readOpenElement();
                            i++;
                            break;

                        case XmlNodeType.EndElement:
                            readEndElement();
                            break;
                        case XmlNodeType.Text:
                            readTextNode();
                            break;
                        // Only a whitespace node that is exactly one space becomes a tag; newlines
                        // and indentation are dropped.
                        case XmlNodeType.Whitespace:
                            if (tr_.Value == " ")
                            {
                                WakaTagText io = new WakaTagText(" ", tagflag_, kumino_, tagattrs_);
                                io.StartYBaiForce = sy_b_;
                                sy_b_ = 0;
                                story_.Paras.addTag(io);
                            }
                            break;
                    }
                    tr_.Read();
                }
                catch (Exception ex)
                {
                    log_.err(curpath_, gyono_, "readstor", string.Format("type={0} value={1} msg={2}", tr_.NodeType, tr_.Value, ex.Message));
                    break;
                }
            }
            tr_.Close();
        }
        //
        // 処理統計情報出力
        // 
        public void outLog_obsolete(int fileCount, string dir)
        {
            log_.log("storread", string.Format("DIR={0}", dir));
            log_.log("storread", string.Format("ファイル数={0}", fileCount));
            log_.log("storread", "*---------\r\n* 使用タグ一覧\r\n*---------");
            for (int i = 0; i < tagList_.Count; i++)
            {
                WakaTagItem item = tagList_[i];
                if (item.used > 0)
                {
                    log_.log("storread", string.Format("#{0:00}:{1} {2}回\r\n", i + 1, item.name, item.used));
                }
            }
            log_.log("storread", "*---------\r\n* 未使用タグ一覧\r\n*---------");
            for (int i = 0; i < tagList_.Count; i++)
            {
                WakaTagItem item = tagList_[i];
                if (item.used == 0)
                {
                    log_.log("storread", string.Format("#{0:00}:{1}\r\n", i + 1, item.name));
                }
            }
            log_.log("storread", "** EOF **");
        }
        private void init()
        {
            createTagList(yomiMode_);
        }
        /// <summary>
        /// Awaiting Task.Delay(0) continues at once, so the whole read runs on the caller's thread
        /// before the task completes. Reader state such as tagflag_, tagattrs_ and kumino_ is not
        /// reset here, so a second call starts from what the last file left.
        /// </summary>
        public async Task startProcess(string path, int tateYokoKeta)
        {
            await Task.Delay(0);
            tateYokoKeta_ = tateYokoKeta;
            readPath(path);
            // The title is trimmed only after the read. story_ is null only if WakaStory is null,
            // and this line would then throw.
            if (string.IsNullOrEmpty(story_.Title) == false)
            {
                story_.Title = story_.Title.Trim();
            }
        }
    }
}
