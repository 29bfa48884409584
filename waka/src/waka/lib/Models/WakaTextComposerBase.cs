/*
 * Lays a WakaStory out as WakaWaxLines made of positioned character objects. composeStory sets the
 * body size, runs createWaxLines over each paragraph, and then shifts lines marked ShitaSoroe to
 * the bottom. Subclasses supply the start Y and choose the mode. When isNariyuki is false, each
 * tag text becomes one character on its paragraph's line. When it is true, text is split into
 * characters that wrap at Depth, with KinsokuUtil checks and continuation lines from
 * addLineNextGyo. createWaxChar picks the character class from the tag flags, and
 * changePosLongRuby pushes ruby down when the previous character's ruby overhangs.
 */
using System.Collections.Generic;

namespace waka.lib.Models
{
    /// <summary>
    /// TextWaxの作成を行う 通常のTagText用
    /// </summary>
    public abstract class WakaTextComposerBase
    {
        /// <summary>
        /// Single-bit masks. WARICHU and ZUKEI sit at bits 31 and 35, above the int range, so flag
        /// words are long. SHITA, NAKA and UETUKI match the values that WakaTagText uses.
        /// </summary>
        private const long TAG_SHITA = 8L;
        private const long TAG_NAKA = 16L;
        private const long TAG_TATEYOKO = 64L;
        private const long TAG_UETUKI = 262144L;
        private const long TAG_NEWLINE = 268435456L;
        private const long TAG_WARICHU = 2147483648L;
        private const long TAG_ZUKEI = 34359738368L;
        /// <summary>
        /// A paragraph Gyokan1000 equal to this leaves line spacing untouched; any other value is
        /// pushed onto the line.
        /// </summary>
        private const int GYOKAN1000_DEFAULT = 1000;

        private string gaidir_;
        protected int jizume_;
        protected float fs_;
        private wakalib.login.Models.WTLogin.AppType app_;
        private bool bPrint_;

        public abstract float getStartY();

        public abstract bool isNariyuki();

        public string GaijiDir
        {
            get { return this.gaidir_; }
        }

        /// <summary>
        /// Usable line length, computed as body size times characters per line: size 10 with jizume
        /// 40 gives 400. Flowing text wraps once posy reaches it, bottom alignment measures from
        /// it, and it is 0 until composeStory sets the size.
        /// </summary>
        public float Depth
        {
            get { return HonbunSize * jizume_; }
        }


        public WakaWaxLines WaxLines
        {
            get; set;
        }

        /// <summary>
        /// プロパティ
        /// </summary>
        protected float HonbunSize
        {
            get
            {
                return this.fs_;
            }
            set
            {
                this.fs_ = value;
            }
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="app"></param>
        /// <param name="jizume"></param>
        public WakaTextComposerBase(wakalib.login.Models.WTLogin.AppType app, int jizume, string gaijidir)
        {
            this.app_ = app;
            this.jizume_ = jizume;
            this.gaidir_ = gaijidir;
            //
            WaxLines = new WakaWaxLines();
        }

        /// <summary>
        /// Appends into the given list rather than a new one; nothing here clears it.
        /// </summary>
        public WakaTextComposerBase(WakaWaxLines lines, wakalib.login.Models.WTLogin.AppType app, int jizume, string gaijidir)
        {
            this.app_ = app;
            this.jizume_ = jizume;
            this.gaidir_ = gaijidir;
            //
            WaxLines = lines;
        }
        //end constructor

        /// <summary>
        /// 印刷用のときには外字画像にしない
        /// </summary>
        public bool PrintMode
        {
            get { return this.bPrint_; }
            set { this.bPrint_ = value; }
        }

        /// <summary>
        /// ファクトリメソッド
        /// 場合分けが面倒なためにこちらを使う方式とした
        /// </summary>
        public static WakaTextComposerBase createComposer(wakalib.login.Models.WTLogin.AppType app, int jizume, bool bNariyuki, string gaijidir)
        {
            // True selects JitenTextComposer (start Y 0, flowing text); false selects
            // WakaTextComposer (start Y 30, one character per tag text).
            if (bNariyuki)
            {
                return new JitenTextComposer(app, jizume, gaijidir);
            }
            else
            {
                return new WakaTextComposer(app, jizume, gaijidir);
            }
        }

        /// <summary>
        /// Flags are tested in a fixed priority: warichu, shita, naka, uetuki, tateyoko, zukei. A
        /// flag word with both NAKA and UETUKI set therefore yields a W2WaxNaka. Attributes are
        /// copied as new name/value pairs, and tagattrs must not be null because its Count is read.
        /// </summary>
        private W2AbstractWaxChar createWaxChar(string text, float posy, float fs, long tagflag, pelvodex.kihon.AttrList tagattrs, bool bCalcWidth)
        {
            W2AbstractWaxChar ch = null;
            if ((tagflag & TAG_WARICHU) != 0)
            {
                ch = new W2WaxWarichu(text, tagflag, posy, fs, PrintMode);
            }
            else if ((tagflag & TAG_SHITA) != 0)
            {
                ch = new W2WaxShita(app_, text, tagflag, posy, fs, PrintMode);
            }
            else if ((tagflag & TAG_NAKA) != 0)
            {
                ch = new W2WaxNaka(text, tagflag, posy, fs, PrintMode);
            }
            else if ((tagflag & TAG_UETUKI) != 0)
            {
                ch = new W2WaxUetuki(text, tagflag, posy, fs, PrintMode);
            }
            else if ((tagflag & TAG_TATEYOKO) != 0)
            {
                ch = new W2WaxTateyoko(text, tagflag, posy, fs, PrintMode);
            }
            else if ((tagflag & TAG_ZUKEI) != 0)
            {
                ch = new W2WaxZukei(text, tagflag, posy, fs, PrintMode);
            }
            else
            {
                ch = new W2WaxChar(text, tagflag, posy, fs, PrintMode);
            }

            if (tagattrs.Count > 0)
            {
                foreach (pelvodex.kihon.AttrItem item in tagattrs)
                {
                    ch.Attrs.Add(new pelvodex.kihon.AttrItem(item.Name, item.Value));
                }
            }
            ch.CalcWidth = bCalcWidth;

            return ch;
        }//end createWaxChar

        /// <summary>
        /// WakaTextからWakaWaxLinesを作成する
        /// </summary>
        /// <param name="story"></param>
        private void createWaxLines(WakaStory story, bool bCalcWidth, ref WakaWaxLines lines)
        {
            // Each paragraph gets one line up front; only the flowing mode adds continuation
            // lines. All lines are appended to the list passed in.
            WakaTagParaList paras = story.Paras;
            int i = 0;
            foreach (WakaTagPara tp in paras)
            {
                i++;
                WakaWaxLine line = lines.addLine(tp);
                // For lines named 図版 or 画像, the paragraph's tag text string is stored as LinkName.
                if (line.Name == "図版")
                {
                    line.LinkName = tp.TagTexts.ToString();
                }
                if (line.Name == "画像")
                {
                    line.LinkName = tp.TagTexts.ToString();
                }

                WakaTagTextList texts = tp.TagTexts;

                //縦位置の開始
                float posy = getStartY();
                // Example: start Y 30, Jisage 2 and size 10 give posy 50. This first line adds no
                // Mondo, unlike continuation lines.
                if (line.Jisage != 0)
                {
                    posy += line.Jisage * HonbunSize;
                }
                if (texts.Count == 0)
                {
                    //pass
                }
                else
                {
                    int prevkumino = -1;
                    for (int j = 0; j < texts.Count; j++)
                    {
                        WakaTagText text = texts[j];

                        //行間調節
                        if (tp.Gyokan1000 != GYOKAN1000_DEFAULT)
                        {
                            // Applied to whichever line is last when each text starts. In flowing
                            // mode, continuation lines opened by earlier texts therefore also get
                            // the paragraph's spacing.
                            lines.Last.setGyokan1000(tp.Gyokan1000);
                        }
                        //行間調節逆R2
                        if (text.RubyR2.Length > 0 && lines.Last2 != null)
                        {
                            if (lines.Last2.Gyokan >= 1.0)
                            {
                                lines.Last2.setGyokan1000(2000);//ルビーを大きくしたので、その分だけ行間を調節する
                            }
                            else
                            {
                                lines.Last2.setGyokan1000(1500);//ルビーを大きくしたので、その分だけ行間を調節する
                            }
                        }
                        //行間調節逆L2
                        if (text.RubyL2.Length > 0 && lines.Last2 != null)
                        {
                            lines.Last2.setGyokan1000(1500);//ルビーを大きくしたので、その分だけ行間を調節する
                        }

                        //改行フラグがたっていたら、縦を初期化（図版など用）
                        if ((text.TagFlag & TAG_NEWLINE) != 0)
                        {
                            posy = getStartY();
                        }

                        //縦位置の開始差分
                        if (text.StartYBaiForce > 0)
                        {
                            // This runs after the newline reset, so a forced start wins.
                            // StartYBaiForce 2000 with start Y 30 and size 10 gives 30 + 2 * 10 =
                            // 50; values of 0 or less mean no forced start.
                            posy = getStartY() + text.StartYBaiForce / 1000.0f * HonbunSize;
                        }

                        if (!isNariyuki())
                        {
                            // Fixed mode: the whole text becomes one character at posy, with no
                            // wrap check against Depth.
                            W2AbstractWaxChar ch = createWaxChar(text.Text, posy, HonbunSize, text.TagFlag, text.TagAttrs, bCalcWidth);

                            //ルビー縦位置デフォルトでは行位置
                            if (text.RubyForceY > 0)
                            {
                                // Uses the same thousandths scale counted from start Y: 500 with
                                // size 10 and start Y 30 gives 35.
                                ch.RubyForceY = getStartY() + text.RubyForceY / 1000.0f * HonbunSize;
                            }

                            WakaWaxLine curline = lines[lines.Count - 1];
                            curline.Chars.Add(ch);
                            // A newline-flagged character does not advance posy, so the next text
                            // starts where this one was placed.
                            if ((text.TagFlag & TAG_NEWLINE) == 0)
                            {
                                posy += ch.Width;
                            }

                            //前後がルビーの組で、ルビーの収まりが悪いとき
                            if (prevkumino == text.Kumino)
                            {
                                if (curline.Chars.Count >= 2)
                                {
                                    changePosLongRuby(lines, ref ch);
                                }
                            }
                        }
                        else
                        {
                            bool bLast = false;
                            // bLast marks the paragraph's final text, so that text's last
                            // character never triggers a wrap.
                            if (j == texts.Count - 1)
                            {
                                bLast = true;
                            }
                            addCharNariyuki(text, bLast, tp, bCalcWidth, ref posy, ref lines);
                        }
                        prevkumino = text.Kumino;
                    }
                }
            }
        }//end createWaxLines()

        /// <summary>
        /// TATEYOKO and WARICHU text is placed as one unit and never split. The wrap check runs
        /// after placing it, so the unit may run past Depth. The new line starts at start Y plus
        /// (Jisage + Mondo) times size: 0 + (1 + 2) * 10 = 30.
        /// </summary>
        private void addCharTateChuyokoWarichu(WakaTagText tag, WakaTagPara para, bool bCalcWidth, ref float posy, ref WakaWaxLines lines)
        {
            W2AbstractWaxChar ch = createWaxChar(tag.Text, posy, HonbunSize, tag.TagFlag, tag.TagAttrs, bCalcWidth);
            posy += ch.Width;
            lines.Last.Chars.Add(ch);

            if (posy >= this.Depth)
            {
                posy = getStartY();
                WakaWaxLine curline = lines.addLineNextGyo(para);
                posy += (curline.Jisage + curline.Mondo) * HonbunSize;
            }
        }

        private void addCharTateWarichu_obsolete(WakaTagText tag, WakaTagPara para, bool bCalcWidth, ref float posy, ref WakaWaxLines lines)
        {
            W2AbstractWaxChar ch = createWaxChar(tag.Text, posy, HonbunSize, tag.TagFlag, tag.TagAttrs, bCalcWidth);
            posy += ch.Width;
            lines.Last.Chars.Add(ch);

            if (posy >= this.Depth)
            {
                posy = getStartY();
                WakaWaxLine curline = lines.addLineNextGyo(para);
                posy += (curline.Jisage + curline.Mondo) * HonbunSize;
            }
        }

        /// <summary>
        /// Places the characters one by one, advancing by each one's getCharWidth(0), and opens
        /// continuation lines as posy reaches Depth.
        /// </summary>
        private void addCharNariyukiNormal(WakaTagText tag, bool bLast, WakaTagPara para, bool bCalcWidth, ref float posy, ref WakaWaxLines lines)
        {
            bool bExistRuby = false;
            List<string> clist = pelvodex.kihon.TagTextUtil.createCharList(tag.Text);
            for (int ci = 0; ci < clist.Count; ci++)
            {
                string ict = clist[ci];
                W2AbstractWaxChar ch = createWaxChar(ict, posy, HonbunSize, tag.TagFlag, tag.TagAttrs, bCalcWidth);
                // Example with Depth 400 and w 10: at posy 390 the check below is true, so a
                // character for which isStartChar holds moves to a new line before it is placed.
                float w = ch.getCharWidth(0);
                // A character that may not end a line but would land at the end of one moves to
                // a new line first; PosY must be reset because the character was built at the old
                // position.
                if (posy >= this.Depth - w && pelvodex.kihon.Utils.KinsokuUtil.isStartChar(ict))
                {
                    //単体では改行できないため、そのまま終了させる
                    posy = getStartY();
                    WakaWaxLine curline = lines.addLineNextGyo(para);
                    posy += (curline.Jisage + curline.Mondo) * HonbunSize;
                    ch.PosY = posy;
                }

                // Every character carries the ruby copied from the tag attributes. From the second
                // character on it is blanked, so only the tag's first character keeps the ruby
                // text.
                if (ch.Attrs["ruby"].Length > 0)
                {
                    bExistRuby = true;
                    ch.Attrs["ruby_s"] = tag.TagAttrs["ruby_s"];
                }

                if (bExistRuby)
                {
                    if (ci > 0)
                    {
                        ch.Attrs["ruby"] = "";
                    }
                }

                posy += w;
                lines.Last.Chars.Add(ch);


                // At a tag's last character nstr stays empty, because the following tag's text is
                // not looked at.
                string nstr = "";
                // The next character is taken from the split list, like the current one.
                if (ci <= clist.Count - 2)
                {
                    nstr = clist[ci + 1];
                }

                bool bLastChar = false;
                if (bLast && ci == clist.Count - 1)
                {
                    bLastChar = true;
                }

                // No wrap after the last character of the paragraph, or when the next character
                // may not start a line. In that case it stays on this line and the line overflows.
                if (posy >= this.Depth &&
                    !bLastChar &&
                    !pelvodex.kihon.Utils.KinsokuUtil.isEndChar(nstr))
                {
                    posy = getStartY();
                    WakaWaxLine curline = lines.addLineNextGyo(para);
                    posy += (curline.Jisage + curline.Mondo) * HonbunSize;
                }

                //前後がルビーの組で、ルビーの収まりが悪いとき
                if (lines.Last.Chars.Count >= 2)
                {
                    // Unlike fixed mode, there is no Kumino test here: any character with a
                    // predecessor on the same line is compared. Right after a wrap the new line is
                    // empty, so the check is skipped.
                    changePosLongRuby(lines, ref ch);
                }
            }
        }//end function

        private void addCharNariyuki(WakaTagText tag, bool bLast, WakaTagPara para, bool bCalcWidth, ref float posy, ref WakaWaxLines lines)
        {
            // TATEYOKO or WARICHU text is placed whole, ZUKEI becomes an empty-text shape, and all
            // other text flows character by character.
            if (
                ((tag.TagFlag & TAG_TATEYOKO) != 0) ||
                ((tag.TagFlag & TAG_WARICHU) != 0)
                )
            {
                addCharTateChuyokoWarichu(tag, para, bCalcWidth, ref posy, ref lines);
            }
            else if ((tag.TagFlag & TAG_ZUKEI) != 0)
            {
                //図形ゾーン
                W2AbstractWaxChar ch = createWaxChar("", posy, HonbunSize, tag.TagFlag, tag.TagAttrs, bCalcWidth);
                lines.Last.Chars.Add(ch);

                // The shape advances posy by its 長さ attribute in body-size units: 3 with size 10
                // gives 30. A missing value passes 0 as the default, and no wrap check follows.
                int nagasa = pelvodex.kihon.ConvUtil.toInt(tag.Attrs["長さ"], 0);
                posy += HonbunSize * nagasa;
            }
            else
            {
                addCharNariyukiNormal(tag, bLast, para, bCalcWidth, ref posy, ref lines);
            }
        }

        /// <summary>
        /// Compares the line's second-to-last character with ch; that character must be a
        /// W2WaxCharBase or the cast throws. If its ruby, scaled by RubySize and measured at body
        /// size, plus its own RubyPlusY reaches past its width, the excess becomes ch's RubyPlusY.
        /// Example: RubyPlusY 0, ruby length 20 and width 10 give 10; a ruby length of 8 gives -2
        /// and leaves ch unchanged.
        /// </summary>
        private void changePosLongRuby(WakaWaxLines lines, ref W2AbstractWaxChar ch)
        {
            WakaWaxLine curline;

            curline = lines.Last;
            int preidx = curline.Chars.Count - 2;
            W2WaxCharBase prech = (W2WaxCharBase)curline.Chars[preidx];
            float rubyrate = prech.RubySize;
            string ruby = prech.Attrs["ruby"];
            float rubylen = rubyrate * KSTextUtil.calcTagTextWidth(ruby, HonbunSize, false);
            float newrubyplusy = prech.RubyPlusY + rubylen - prech.Width;

            //新しい文字がルビー付で、異常な変更割合ならば
            if (newrubyplusy > 0)
            {
                //新しいほうの文字のdiffFYに最大差分がいちの、diffをいれる
                ch.RubyPlusY = newrubyplusy;
            }
        }

        /// <summary>
        /// WakaTextオブジェクトを指定された配置に印刷するための
        /// Waxのリストを作成する（ＰＤＦ）
        /// </summary>
        /// <param name="honbunSize">本文文字の大きさ</param>
        /// <param name="story"></param>
        public async System.Threading.Tasks.Task composeStory(float honbunSize, WakaStory story)
        {
            // Task.Delay(0) is already complete, so the await continues at once and all layout
            // runs synchronously on the calling thread.
            await System.Threading.Tasks.Task.Delay(0);

            WakaWaxLines lines = WaxLines;

            // Must be set before createWaxLines, because Depth and every position are scaled by
            // it.
            HonbunSize = honbunSize;

            createWaxLines(story, true, ref lines);

            //下揃えが設定されていたら、それ用に位置を移動させる
            WakaKankyoUtil.@get();
            foreach (WakaWaxLine line in lines)
            {
                if (line.ShitaSoroe)
                {
                    // Shifts the whole line so it ends at Depth: Depth 400 and line Width 250 move
                    // each character down by 150.
                    float diffY = Depth - line.Width;
                    foreach (W2AbstractWaxChar ch in line.Chars)
                    {
                        ch.PosY += diffY;
                    }
                }
            }
        } //end
    }//end class WakaTextComposerBase
}
