/*
 * Reads a CSV outline into a two-level tree and draws vertical Japanese text with GDI+. Each
 * W2WaxCharBase subclass holds a run of text with a bitmask of style flags, a start y, a base font
 * size and string attributes for rubies. Each subclass sizes, shifts or lays out its run in its
 * own way, then hands it to the shared drawText and drawTagText routines. drawText walks the run
 * one character at a time, moving the Graphics origin to each character's cell and back, and
 * returns the y where the next run should start. WakaHonbunDraw switches the page unit to points,
 * moves the origin to the top right of the view and draws lines from right to left, collecting
 * their copy text as it goes. WakaHistoryList keeps strings without duplicates, most recent last,
 * and round-trips them through a '|'-separated string.
 */
using pelvodex.kihon;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using wakalib.login.Models;

namespace waka.lib.Models
{
    /// <summary>
    /// Builds a two-level tree from CSV rows: a row with a positive id becomes a child of the most
    /// recent top-level item, and any other row becomes a top-level item with its level.
    /// </summary>
    public class W2TreeListReader
    {
        WakaLogger log_;

        public W2TreeListReader(WakaLogger log)
        {
            log_ = log;
        }

        /// <summary>
        /// Appends to lst rather than replacing it, so a child row at the start of the file can
        /// attach to an item already in lst. Errors are logged, not thrown: a bad row is skipped,
        /// while an exception ends reading and leaves the items added so far in lst.
        /// </summary>
        public void readFile(string path, ref W2TreeList lst)
        {



            CSVData csv = new CSVData();
            // Counts every CSV row, comment rows included, so logged row numbers take comment rows
            // into account.
            var lineno = 0;
            try
            {
                var enc = System.Text.Encoding.UTF8;

                CSVFileReader csvr = new CSVFileReader(log_);
                csvr.readFile(path, enc, false, ref csv);


                foreach (CSVRow row in csv.Rows)
                {
                    lineno++;

                    // Comment rows start with '#'; a blank row falls to the short-row check below.
                    if (row[0].StartsWith("#"))
                    {
                        continue;
                    }

                    if (row.Count < 3)
                    {
                        log_.log(path, lineno, "treeread", "項目が少ない " + row.toString(","));
                        continue;
                    }

                    var linestr = row.toString(",");

                    int lev = ConvUtil.toInt(row[0], 0);
                    int id = ConvUtil.toInt(row[1], 0);
                    string ttl = row[2];


                    // The id alone decides the branch: any value not greater than 0 makes a
                    // top-level item, and a positive one makes a child.
                    if (id > 0)
                    {
                        if (lst.Count == 0)
                        {
                            log_.log(path, lineno, "treeread", "子供項目が先に来た " + row.toString(","));
                            continue;
                        }

                        // Children always go to the last top-level item, whatever their level
                        // column says; lev is read for child rows but not used for them.
                        lst[lst.Count - 1].addChild(id, ttl);
                    }
                    else
                    {
                        lst.Add(new W2TreeItem(lev, ttl));
                    }
                }




            }
            catch (Exception ec)
            {
                // Any exception, including one from reading the file, ends the loop; lineno is
                // then the row being processed, or 0 if the read itself failed.
                log_.log(path, lineno, "treeread", ec.Message);
            }



        }
    }



    /// <summary>
    /// A unit of drawable text, either an ordinary character or a gaiji image named by file;
    /// drawText branches on isGaiji to use either getChar or getFname.
    /// </summary>
    public abstract class W2CharBase
    {
        public abstract bool isGaiji();
        public abstract string getChar();
        public abstract string getFname();
    }



    public class W2Char : W2CharBase
    {
        private string _ch;
        public W2Char(string ch)
        {
            _ch = ch;
        }
        public override bool isGaiji()
        {
            return false;
        }
        public override string getChar()
        {
            return _ch;
        }

        public override string getFname()
        {
            // Placeholder text for a plain character, which has no image file.
            return "***無効***";
        }
    }

    public class W2Gaiji : W2CharBase
    {
        private string _fname;
        public W2Gaiji(string fname)
        {
            _fname = fname;
        }
        public override bool isGaiji()
        {
            return true;
        }
        public override string getChar()
        {
            // A gaiji has no text form, so '?' stands in wherever its text is asked for.
            return "?";
        }

        public override string getFname()
        {
            return _fname;
        }
    }

    public class W2AbstractWaxCharList : List<W2AbstractWaxChar>
    {


        /// <summary>
        /// Throws when the list is empty, because the indexer is then called with -1.
        /// </summary>
        public W2AbstractWaxChar Last
        {
            get
            {
                return this[Count - 1];
            }
        }

        /// <summary>
        /// Sum of each item's Width, i.e. the total advance of the items placed one after another;
        /// 0 for an empty list.
        /// </summary>
        public float Width
        {
            get
            {
                float wid = 0;
                foreach (var item in this)
                {
                    wid += item.Width;



                }
                return wid;
            }
        }
    }


    public class W2WaxCharBase : W2AbstractWaxChar
    {
        /// <summary>
        /// Bit flags combined in tagflag_ and tested with hasFlag. Each is a distinct power of two,
        /// so several can be set at once; FLAG_YOSE_COLOR is 2^40, which needs the long type.
        /// </summary>
        private const long FLAG_SHITA = 8L; // 下付
        private const long FLAG_NAKA = 16L; // 中付
        private const long FLAG_TATEYOKO = 64L; // 縦横
        private const long FLAG_RUBY = 128L;
        private const long FLAG_JOURO = 32768L; // 上欄
        private const long FLAG_UE = 262144L; // 上付
        private const long FLAG_HANGO = 524288L;
        private const long FLAG_KENTEN = 1048576L; // 圏点
        private const long FLAG_SOEMJI = 4194304L;
        private const long FLAG_L_SOEMON = 8388608L; // Ｌのソエモン
        private const long FLAG_UTABAN = 268435456L;
        private const long FLAG_BOLD = 536870912L; // 太字
        private const long FLAG_YOSE_COLOR = 1099511627776L; // 寄席文字
        /// <summary>
        /// Created once for the type and shared by every instance.
        /// </summary>
        private static readonly System.Drawing.Brush yoseBrush_ = new System.Drawing.SolidBrush(System.Drawing.Color.FromArgb(10, 10, 255));

        private string text_;

        /// <summary>
        /// Vertical start of this run; drawing begins here and moves down as characters are laid
        /// out.
        /// </summary>
        protected float posy_;

        /// <summary>
        /// Base font size in points. Subclasses scale it in Size, while the ruby, kenten and gaiji
        /// x offsets use fs_ unscaled.
        /// </summary>
        protected float fs_;

        /// <summary>
        /// Added to PosY only by W2WaxZukei.draw among the classes here.
        /// </summary>
        private float danTopY_;
        public float DanTopY
        {
            get
            {
                return danTopY_;
            }
            set
            {
                danTopY_ = value;
            }
        }

        private long tagflag_;

        public long TagFlag
        {
            get
            {
                return tagflag_;
            }
        }

        /// <summary>
        /// Passed on only to the figure drawing routine in W2WaxZukei.
        /// </summary>
        protected bool bPrint_;

        protected bool hasFlag(long tag)
        {
            if ((tagflag_ & tag) != 0)
            {
                return true;
            }
            return false;
        }


        /// <summary>
        /// The ruby and spacing properties below read from this. draw calls Length on Ruby, RubyL
        /// and the others directly, so lookups must not return null for missing keys.
        /// </summary>
        private AttrList attrs_ = new AttrList();
        public AttrList Attrs
        {
            get
            {
                return attrs_;
            }
            set
            {
                attrs_ = value;
            }
        }


        public string Ruby
        {
            get
            {
                return attrs_["ruby"];
            }
        }
        /// <summary>
        /// Ruby size as a fraction of Size, read from ruby_s through WakaUtil.toFloatFrom100 with
        /// 0.5f as the second argument; drawLeftRuby multiplies Size by it.
        /// </summary>
        public float RubySize
        {
            get
            {
                return WakaUtil.toFloatFrom100(attrs_["ruby_s"], 0.5f);
            }
        }
        public string RubyL
        {
            get
            {
                return attrs_["rubyl"];
            }
        }
        private float rubyPlusY_;
        public float RubyPlusY
        {
            get
            {
                return rubyPlusY_;
            }
            set
            {
                rubyPlusY_ = value;
            }
        }

        /// <summary>
        /// When positive, drawLeftRuby uses it as the absolute ruby y instead of PosY + RubyPlusY;
        /// 0 or less keeps the relative placement.
        /// </summary>
        private float rubyForceY_;
        public float RubyForceY
        {
            get
            {
                return rubyForceY_;
            }
            set
            {
                rubyForceY_ = value;
            }
        }


        public string Type
        {
            get
            {
                return attrs_["TYPE"];
            }
        }
        public string Len
        {
            get
            {
                return attrs_["長さ"];
            }
        }
        /// <summary>
        /// Character advance factor read from 字送, with 1f as the second argument to
        /// toFloatFrom1000. Width, getCharWidth and the main text in draw multiply each character's
        /// height by it.
        /// </summary>
        public virtual float JiokuriY
        {
            get
            {
                return WakaUtil.toFloatFrom1000(attrs_["字送"], 1f);
            }
        }
        public float RubyLSize
        {
            get
            {
                return WakaUtil.toFloatFrom100(attrs_["rubyl_s"], 0.75f);
            }
        }

        public string RubyR2
        {
            get
            {
                return attrs_["rubyr2"];
            }
        }
        public float RubyR2Size
        {
            get
            {
                return WakaUtil.toFloatFrom100(attrs_["rubyr2_s"], 0.75f);
            }
        }
        public string RubyL2
        {
            get
            {
                return attrs_["rubyl2"];
            }
        }
        public float RubyL2Size
        {
            get
            {
                return WakaUtil.toFloatFrom100(attrs_["rubyl2_s"], 0.75f);
            }
        }

        /// <summary>
        /// Fixed 0.7 ratio that drawUtaban applies to both of its tokens.
        /// </summary>
        public float SizeUtaban
        {
            get
            {
                return 0.7f;
            }
        }

        /// <summary>
        /// Passed to every KSTextUtil.calcCharWidth call in this class, so it changes all
        /// measurements of the run.
        /// </summary>
        private bool bCalcWidth_;
        public virtual bool CalcWidth
        {
            get
            {
                return bCalcWidth_;
            }
            set
            {
                bCalcWidth_ = value;
            }
        }

        public W2WaxCharBase(string text, long flag, float posy, float fs, bool bPrint)
        {
            text_ = text;
            tagflag_ = flag;
            posy_ = posy;
            fs_ = fs;
            bPrint_ = bPrint;
        }
        public string Text
        {
            get
            {
                return text_;
            }
            set
            {
                text_ = value;
            }
        }

        public float PosY
        {
            get
            {
                return posy_;
            }
            set
            {
                posy_ = value;
            }
        }
        /// <summary>
        /// Font size for the main text; the base returns fs_ unchanged, while Naka, Uetuki, Shita
        /// and Warichu shrink it.
        /// </summary>
        public virtual float Size
        {
            get
            {
                return fs_ * 1.0f;
            }
        }



        /// <summary>
        /// Advance of the whole run: the measured text at Size (70% of it when FLAG_HANGO is set,
        /// matching the smaller font drawChar uses) times JiokuriY. Example: fs_ 10 with FLAG_HANGO
        /// measures at 7, and with JiokuriY 1.2 returns 1.2 times that measurement.
        /// </summary>
        public virtual float Width
        {
            get
            {
                var charSize = Size;
                if (hasFlag(FLAG_HANGO))
                {
                    charSize = charSize * 0.7f;
                }
                return KSTextUtil.calcCharWidth(Text, charSize, CalcWidth) * JiokuriY;
            }
        }
        /// <summary>
        /// Draws Ruby through drawTagText so the ruby may carry tags. It is drawn at Size times
        /// RubySize, placed 5/6 of fs_ to the right of sx (fs_ 12 puts it at sx + 10). Nothing is
        /// drawn when Ruby is empty.
        /// </summary>
        protected void drawLeftRuby(Graphics g, float sx, string fnt, bool bSel, float gamenw, float topy, string gaidir)
        {
            if (Ruby.Length > 0)
            {
                float posB = PosY;
                float fsRuby = Size * RubySize;
                float ry = posB + RubyPlusY;

                if (RubyForceY > 0)
                {
                    ry = RubyForceY;
                }

                drawTagText(g, Ruby, sx + (fs_ * 5.0f / 6), ry, fnt, fsRuby, 0, 1.0f, bSel, gamenw, topy, true, gaidir);
            }
        }

        /// <summary>
        /// Advance of the single character at index m; m must lie within Text or Substring throws.
        /// When the run starts with '&lt;', every index measures as 'あ', giving one full-width
        /// cell.
        /// </summary>
        public virtual float getCharWidth(int m)
        {
            float hbnsz = Size;
            var cht = Text.Substring(m, 1);
            if ((Text[0] == '<'))
            { // タグは幅を考慮しない
                cht = "あ";
            }
            return KSTextUtil.calcCharWidth(cht, hbnsz, CalcWidth) * JiokuriY;
        }

        /// <summary>
        /// Widths are computed on demand from Text, so growing the run needs no cached value reset.
        /// </summary>
        public void addChar(char ch)
        {
            text_ += ch.ToString();
        }

        /// <summary>
        /// Debug text shared by the subclasses' ToString. Braces in text and ruby are shown as 〈 〉,
        /// and the ruby is included only when present.
        /// </summary>
        public string ToStringCommon()
        {
            var sb = new System.Text.StringBuilder();


            string ptext = Text.Replace("{", "〈").Replace("}", "〉");

            sb.Append(string.Format("text:{0} pos:{1} size:{2}", ptext, PosY, this.Size));
            if (Ruby.Length > 0)
            {
                var sruby = Ruby.Replace("{", "〈").Replace("}", "〉");
                sb.Append(string.Format(" ruby:{0}", sruby));
            }

            return sb.ToString();
        }

        /// <summary>
        /// Draws the decorations first and the main text last, all starting at PosY. The order is:
        /// the ruby on the right via drawLeftRuby, RubyR2 further right, RubyL and RubyL2 on the
        /// left, then the kenten mark. Rubies are passed bruby true, so no side line is added to
        /// them.
        /// </summary>
        public virtual void draw(System.Drawing.Graphics g, string fnt, float sx, bool bSel, float gamenw, float topy, string gaidir)
        {
            WakaKankyoUtil.get();



            float posB = PosY;
            float fsallC = Size;

            drawLeftRuby(g, sx, fnt, bSel, gamenw, topy, gaidir);

            if (RubyR2.Length > 0)
            {
                float fsRubyC = fsallC * RubyR2Size;
                // Placed right of the main text by fs_ plus the ruby size; with fs_ 10 and ratio
                // 0.75 that is sx + 17.5.
                drawText(g, RubyR2, sx + (fs_ + fsRubyC) * 1, posB, fnt, fsRubyC, 0, 1.0f, true, bSel, gamenw, topy, true, gaidir);
            }
            if (RubyL.Length > 0)
            {
                float fsRubyLC = fsallC * RubyLSize;
                // Left ruby sits one ruby size plus an eighth to the left of sx. Example: Size 10
                // and RubyLSize 0.75 give 7.5, so x = sx - 8.4375.
                drawText(g, RubyL, sx - fsRubyLC - fsRubyLC / 8, posB, fnt, fsRubyLC, 0f, 1.0f, true, bSel, gamenw, topy, true, gaidir);
            }
            if (RubyL2.Length > 0)
            {
                float fsRubyL2C = fsallC * RubyL2Size;
                // Placed two of its own sizes left of sx, which is beyond RubyL when both use the
                // same ratio.
                drawText(g, RubyL2, sx - fsRubyL2C - fsRubyL2C, posB, fnt, fsRubyL2C, 0f, 1.0f, true, bSel, gamenw, topy, true, gaidir);
            }

            if (hasFlag(FLAG_KENTEN))
            {
                var kentenSize = fsallC * 0.5f;

                // The mark text comes from the 圏点文字 attribute, drawn at half Size, 5/6 of fs_ to
                // the right and fs_/3 down.
                drawText(g, Attrs["圏点文字"], sx + (fs_ * 5.0f / 6), posB + (fs_ / 3.0f), fnt, kentenSize, 0, 1.0f, true, bSel, gamenw, topy, true, gaidir);
            }


            // Main text keeps the subclass's ShiftX and JiokuriY, and is the only call in this
            // method with bruby false, so soemji side lines appear only on it.
            posB = drawText(g, Text, sx, posB, fnt, Size, ShiftX, JiokuriY, true, bSel, gamenw, topy, false, gaidir);
        }

        /// <summary>
        /// Horizontal offset added to sx in drawText; 0 here, and overridden by the smaller run
        /// types to move them off the column centre.
        /// </summary>
        public virtual float ShiftX
        {
            get
            {
                return 0;
            }
        }

        /// <summary>
        /// Paints a background box at (cx, cy), one font size wide and one measured text height
        /// tall, transparent unless selected. It then draws the text with the given format.
        /// </summary>
        private void drawString(Graphics g, string text, Font font, Brush brush,
            float cx, float cy, System.Drawing.StringFormat sf, bool bSel)
        {
            Brush brushBack = System.Drawing.Brushes.Transparent;
            if (bSel)
            {
                brushBack = System.Drawing.Brushes.LightSteelBlue;
            }

            float charHeight = KSTextUtil.calcCharWidth(text, font.Size, CalcWidth);

            RectangleF rcText = new RectangleF(cx, cy, font.Size, charHeight);
            g.FillRectangle(brushBack, rcText);

            g.DrawString(text,
            font,
             brush,
            cx,
            cy,
            sf
            );
        }

        /// <summary>
        /// Draws utaban text at 0.7 of hbnsz. With a '|' in the text, the first token is drawn bold
        /// in ＭＳ ゴシック a quarter size right of curx, and the second in fntname three quarters left;
        /// tokens after the second are not drawn. Without '|', the whole text goes a quarter size
        /// left of curx. Each token ends at cury, because its y is cury minus its measured height.
        /// </summary>
        private void drawUtaban(Graphics g, string text, float curx, float cury, string fntname, float hbnsz,
            Brush brush, System.Drawing.StringFormat sf, bool bSel)
        {
            float utabanSize = hbnsz * SizeUtaban;

            Font fnt = new Font("ＭＳ ゴシック", utabanSize, FontStyle.Bold);
            Font fntW = new Font(fntname, utabanSize, FontStyle.Regular);
            Tokens tk = new Tokens(text, new char[] { '|' });
            if (tk.Count >= 2)
            {
                var padRight = "　";
                // A token with a full-width lowercase letter gets no padding; others are measured
                // with a trailing full-width space, which lifts them one cell higher. Example:
                // hbnsz 10 draws at 7, with x = curx + 2.5.
                if (System.Text.RegularExpressions.Regex.IsMatch(tk[0], "[ａ-ｚ]"))
                {
                    padRight = "";
                }
                float chw = KSTextUtil.calcCharWidth(tk[0] + padRight, utabanSize, CalcWidth);

                float x = curx + hbnsz / 4; ;
                float y = cury - chw;
                drawString(g, tk[0], fnt, brush, x, y, sf, bSel);

                padRight = "　";
                if (System.Text.RegularExpressions.Regex.IsMatch(tk[1], "[ａ-ｚ]"))
                {
                    padRight = "";
                }
                chw = KSTextUtil.calcCharWidth(tk[1] + padRight, utabanSize, CalcWidth);

                x = curx - (hbnsz / 4) * 3;
                y = cury - chw;
                drawString(g, tk[1], fntW, brush, x, y, sf, bSel);
            }
            else
            {
                String padRight = "　";
                if (System.Text.RegularExpressions.Regex.IsMatch(text, "[ａ-ｚ]"))
                {
                    padRight = "";
                }
                float charw = KSTextUtil.calcCharWidth(text + padRight, utabanSize, CalcWidth);

                float x = curx - hbnsz / 4;
                float y = cury - charw;
                drawString(g, text, fnt, brush, x, y, sf, bSel);
            }

            fnt.Dispose();
            fntW.Dispose();
        }

        /// <summary>
        /// Example: 12pt at 96 DPI is 16 pixels.
        /// </summary>
        private float pt2pix(Graphics g, float pt)
        {
            // 72pt=1inch

            return (pt * g.DpiX) / 72;
        }

        /// <summary>
        /// Draws one character at the origin of g, so callers must first translate g to the
        /// character's cell. FLAG_BOLD switches the font to ＭＳ ゴシック, and FLAG_HANGO draws bold at
        /// 70% size, matching the shrink in Width.
        /// </summary>
        private void drawChar(Graphics g, String ch, string fontName, float hbnsz, System.Drawing.Brush ch_brush, System.Drawing.StringFormat sf, bool bHiratai)
        {
            FontStyle fstyle = FontStyle.Regular;
            if (hasFlag(FLAG_BOLD))
            {
                fontName = "ＭＳ ゴシック";
            }
            if (hasFlag(FLAG_HANGO))
            {
                fstyle = FontStyle.Bold;
                hbnsz = hbnsz * 0.7f;
            }

            if (bHiratai)
            { // 平体を エミュレートする
                // この大きさは 大きめに文字を縮小することに使っている
                float hiratai_ratio = 5f;
                int bmpyoko = 300; // 出力を横長にしておいて次の処理で縦につぶす
                int bmptate = bmpyoko * 2;
                // The character is drawn at 5 times size into a 300x600 bitmap with x stretched 2
                // times. The bitmap is then drawn into a 60x120 rectangle (each side divided by 5)
                // at the origin, in points. This path uses a black brush regardless of ch_brush.
                using (Bitmap bmp = new Bitmap(bmpyoko, bmptate))
                {
                    Graphics bmpgra = Graphics.FromImage(bmp);

                    bmpgra.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;

                    bmpgra.ScaleTransform(2f, 1f);

                    using (Font bmpfont = new Font(fontName, hbnsz * hiratai_ratio, fstyle))
                    {
                        bmpgra.DrawString(pelvodex.kihon.CharUtil.sjis2utf_ch(ch), bmpfont, System.Drawing.Brushes.Black,
                            0, 0);
                    }

                    Rectangle rct = new Rectangle(0, 0, (int)(bmpyoko / hiratai_ratio), (int)(bmptate / hiratai_ratio));
                    g.DrawImage(bmp, rct, 0, 0, bmpyoko, bmptate, GraphicsUnit.Point);
                }
            }
            else
            {
                using (Font f = new Font(fontName, hbnsz, fstyle))
                {
                    g.DrawString(pelvodex.kihon.CharUtil.sjis2utf_ch(ch), f, ch_brush,
                        0,
                        0,
                        sf);
                }
            }
        }

        /// <summary>
        /// Lays out text from (sx + shiftX, sy), downward when bFollow is set and rightward
        /// otherwise, and returns the y where the next text should begin. hbnsz of 0 or less
        /// throws. gamenw and topy are received but not used; placement relies on the current
        /// transform of g.
        /// </summary>
        protected float drawText(Graphics g, string text, float sx, float sy, string fontName, float hbnsz, float shiftX, float jiokuriY,
             bool bFollow, bool bSel, float gamenw, float topy, bool bruby, string gaidir)
        {
            WakaKankyoUtil.get();

            if (hbnsz <= 0)
            {
                throw new Exception("フォントサイズが0以下です text=" + text);
            }

            // Colour precedence follows the order of the checks, with later ones winning:
            // FLAG_JOURO over FLAG_YOSE_COLOR over FLAG_RUBY over black.
            System.Drawing.Brush ch_brush = System.Drawing.Brushes.Black;
            if (hasFlag(FLAG_RUBY))
            { // ルビの場合は 色と大きさ変更
                ch_brush = System.Drawing.Brushes.Blue;
            }
            if (hasFlag(FLAG_YOSE_COLOR))
            { // 寄席文字の色
                ch_brush = yoseBrush_;
            }
            if (hasFlag(FLAG_JOURO))
            { // 上欄　色
                ch_brush = System.Drawing.Brushes.DarkBlue;
            }

            StringFormat sf = new StringFormat();
            if (bFollow)
            {
                sf.FormatFlags = StringFormatFlags.DirectionVertical;
            }

            float posy = sy;
            float posx = sx + shiftX;

            // Selection overrides the light blue of FLAG_JOURO; with neither set, no box is filled
            // below.
            System.Drawing.Brush brush_back = System.Drawing.Brushes.Transparent;

            if (hasFlag(FLAG_JOURO))
            {
                // 文字の背景  上欄枠の色
                brush_back = System.Drawing.Brushes.LightBlue;

            }
            if (bSel)
            {// 文字の背景  選択時の色
                brush_back = System.Drawing.Brushes.LightSteelBlue;
            }
            if (hasFlag(FLAG_UTABAN))
            {

                drawUtaban(g, text, posx, posy, fontName, hbnsz, ch_brush, sf, bSel);
            }
            else
            {
                // The box is centred on posx, one size wide and as tall as the text's advance.
                // Example: posx 100 and hbnsz 10 give x from 95 to 105.
                var charHeight = KSTextUtil.calcCharWidth(text, hbnsz, CalcWidth) * jiokuriY;
                System.Drawing.RectangleF rcText = new RectangleF(posx - hbnsz / 2, posy, hbnsz, charHeight);
                // 背景に四角を描く
                if (bSel || hasFlag(FLAG_JOURO))
                {
                    g.FillRectangle(brush_back, rcText);
                }

                if (!bruby)
                {
                    // A thin vertical line runs beside the text from 0.1 size below posy, for 95%
                    // of its unscaled measured height. It sits 0.4 size left of centre for
                    // FLAG_SOEMJI and 0.55 size right for FLAG_L_SOEMON, which wins when both are
                    // set.
                    if (hasFlag(FLAG_SOEMJI) || hasFlag(FLAG_L_SOEMON))
                    {
                        // マジックナンバーを使っている

                        var tenx = posx - hbnsz / 2 * 0.8f;
                        if (hasFlag(FLAG_L_SOEMON))
                        {
                            tenx = posx + hbnsz / 2 * 1.1f;
                        }

                        PointF pt_ten0 = new PointF(tenx, posy + hbnsz * 0.1f);
                        float charheight = KSTextUtil.calcCharWidth(text, hbnsz, CalcWidth);

                        PointF pt_ten1 = new PointF(tenx, posy + hbnsz * 0.1f + charheight * 0.95f);
                        using (Pen pen = new Pen(Brushes.Black, 0.25f))
                        {
                            g.DrawLine(pen, pt_ten0, pt_ten1);
                        }
                    }
                }

                var chlst = new W2CharList();
                chlst.createCharList(text); // 外字をサポートするため文字をグループに分ける

                // Each character is drawn with the origin of g moved to its cell's top-left (posx
                // - hbnsz/2, posy), and the move is undone afterwards, so later characters and
                // runs start from the same transform.
                foreach (var ch in chlst)
                {
                    float zurax = posx - hbnsz / 2;
                    float zuray = posy;

                    if (ch.isGaiji())
                    {
                        // A gaiji advances one 'あ' height downward even when bFollow is false,
                        // unlike text characters.
                        drawGaijiImage(g, hbnsz, gaidir, ch.getFname(), zurax, zuray);
                        posy += KSTextUtil.calcCharWidth("あ", hbnsz, CalcWidth);
                    }
                    else
                    {
                        var chs = ch.getChar();

                        g.TranslateTransform(zurax, zuray);
                        float width_ch = 0;
                        float height_ch = 0;
                        float angle = 0;

                        // Characters in the range Ⅰ to Ⅻ, and ´ ∴ －, are turned -90 degrees after
                        // moving the origin 1.25 size down. ＜ and ＞ are turned 90 degrees after
                        // moving it 1.25 size right.
                        if (System.Text.RegularExpressions.Regex.IsMatch(chs.ToString(), "[Ⅰ-Ⅻ´∴－]"))
                        {
                            height_ch = hbnsz * 1.25f;
                            angle = -90;
                        }
                        if (System.Text.RegularExpressions.Regex.IsMatch(chs.ToString(), "[＜＞]"))
                        {
                            width_ch = hbnsz * 1.25f;
                            angle = 90;
                        }

                        // Applied even when both offsets are 0, and reversed in the opposite order
                        // below (rotate back, then translate back), which restores the transform
                        // exactly.
                        g.TranslateTransform(width_ch, height_ch);
                        if (angle != 0)
                        {
                            g.RotateTransform(angle);
                        }

                        drawChar(g, chs.ToString(), fontName, hbnsz, ch_brush, sf, false);

                        float chHeight = KSTextUtil.calcCharWidth(chs.ToString(), hbnsz, CalcWidth);
                        if (jiokuriY != 1.0f)
                        {
                            WakaKankyoUtil.get();

                        }
                        // ここで字送り
                        chHeight = chHeight * jiokuriY;

                        // The advance is the measured height times jiokuriY, moving down for
                        // vertical text and right for horizontal text. Example: hbnsz 10 with
                        // jiokuriY 1.2 moves 1.2 times the measured height of that character.
                        if (bFollow)
                        {
                            posy += chHeight;
                        }
                        else
                        {
                            posx += chHeight;
                        }

                        if (angle != 0)
                        {
                            g.RotateTransform(-angle);
                        }
                        g.TranslateTransform(-width_ch, -height_ch);

                        g.TranslateTransform(-zurax, -zuray);
                    }

                }
            }



            // A horizontal run still takes one full 'あ' cell of vertical space, so the returned y
            // lies below it.
            if (!bFollow)
            {
                posy += KSTextUtil.calcCharWidth("あ", hbnsz, CalcWidth);
            }

            sf.Dispose();


            return posy;
        }

        /// <summary>
        /// Splits text into tags and plain segments and draws each segment with drawText, chaining
        /// the returned y so segments follow one another. Open and close tags of 縦横, 上付, 下付, 中付 and
        /// 太字 set and clear bits in a local flag, which is read for each later plain segment. A tag
        /// left unclosed applies to the rest of the text.
        /// </summary>
        protected float drawTagText(Graphics g, string text, float sx, float sy, string fontName, float hbnsz, float shiftX,
            float jiokuriY, bool bSel, float gamenw, float topy, bool bruby, string gaidir)
        {
            float posy = sy;
            TagList tgs = new TagList();
            string err = "";
            TagTextUtil.parseText(text, ref tgs, false, ref err);
            long tagflag = 0L;
            foreach (var tg in tgs)
            {
                if ((tg.isOpen()) && (tg.getName() == "外字"))
                {
                    var fname = tg.Attrs["fname"];
                    if (!string.IsNullOrEmpty(fname))
                    { // 下記のような外字タグの場合無視する
                        // 《外字:中毒・毒薬・殺傷->FIX_SATUSYO》
                        var zurax = sx;
                        this.drawGaijiImage(g, hbnsz, gaidir, fname, zurax, posy);
                        var charHeight = KSTextUtil.calcCharWidth("あ", hbnsz, CalcWidth);
                        posy += charHeight;
                    }
                }
                else if (tg.isOpen())
                {
                    if (tg.getName() == "縦横")
                    {
                        tagflag |= FLAG_TATEYOKO;
                    }
                    if (tg.getName() == "上付")
                    {
                        tagflag |= FLAG_UE;
                    }
                    if ((tg.getName() == "下付"))
                    {
                        tagflag |= FLAG_SHITA;
                    }
                    if ((tg.getName() == "中付"))
                    {
                        tagflag |= FLAG_NAKA;
                    }


                    if ((tg.getName() == "太字"))
                    {
                        tagflag |= FLAG_BOLD;
                    }
                }
                else if (tg.isClose())
                {
                    if (tg.getName() == "縦横")
                    {
                        tagflag &= (~FLAG_TATEYOKO);
                    }
                    if (tg.getName() == "上付")
                    {
                        tagflag &= (~FLAG_UE);
                    }
                    if (tg.getName() == "下付")
                    {
                        tagflag &= (~FLAG_SHITA);
                    }
                    if (tg.getName() == "中付")
                    {
                        tagflag &= (~FLAG_NAKA);
                    }
                    if ((tg.getName() == "太字"))
                    {
                        tagflag &= (~FLAG_BOLD);
                    }
                }
                else
                {
                    var follow = true;
                    if ((tagflag & FLAG_TATEYOKO) != 0)
                    {
                        follow = false;
                    }
                    // 縦横 makes the segment horizontal. 上付, 下付 and 中付 draw at 70% size, and 上付 also
                    // moves right by twice the reduced size: hbnsz 10 under 上付 draws at 7 with
                    // shiftX increased by 14. With several open, the size is 70% once, not
                    // compounded.
                    var kouhosx = sx;
                    var kouhoHanbunSZ = hbnsz;
                    var kouhoShiftX = shiftX;
                    if ((tagflag & FLAG_UE) != 0)
                    {
                        kouhoHanbunSZ = hbnsz * 0.7f;
                        kouhoShiftX += kouhoHanbunSZ / 0.5f;
                    }
                    if ((tagflag & FLAG_SHITA) != 0)
                    {
                        kouhoHanbunSZ = hbnsz * 0.7f;
                    }
                    if ((tagflag & FLAG_NAKA) != 0)
                    {
                        kouhoHanbunSZ = hbnsz * 0.7f;
                    }
                    posy = drawText(g, tg.getText(), kouhosx, posy, fontName, kouhoHanbunSZ, kouhoShiftX, jiokuriY,
                        follow, bSel, gamenw, topy, bruby, gaidir);
                }
            }
            return posy;
        }

        /// <summary>
        /// Draws the image file fname from gaijidir one hbnsz wide, keeping the aspect ratio for
        /// the height; a 40x60 image at hbnsz 10 is drawn 10x15. Its top-left is nudged fs_/10
        /// right and hbnsz/20 down from (sx, posY). A missing file throws rather than skipping the
        /// character.
        /// </summary>
        protected void drawGaijiImage(Graphics g, float hbnsz, string gaijidir, string fname, float sx, float posY)
        {
            string path = System.IO.Path.GetFullPath(System.IO.Path.Combine(gaijidir, fname));
            if (!System.IO.File.Exists(path))
            {
                throw new Exception("外字ファイルがない PATH=" + path);
            }
            var img = System.Drawing.Image.FromFile(path);
            float imgWidth = hbnsz;
            float imgHeight = img.Height * hbnsz / img.Width;

            sx += fs_ / 10;
            float imgY = posY + hbnsz / 20;


            System.Drawing.Imaging.ImageAttributes ia =
               new System.Drawing.Imaging.ImageAttributes();

            //白 を 透過 色に設定
            ia.SetColorKey(System.Drawing.Color.White,
                           System.Drawing.Color.White);


            g.DrawImage(img, sx, imgY, imgWidth, imgHeight);
            img.Dispose();
        }
    }






    /// <summary>
    /// Ordinary text run using the base layout unchanged; it only labels its debug output.
    /// </summary>
    public class W2WaxChar : W2WaxCharBase
    {
        public W2WaxChar(string text, long flag, float posy, float fs, bool bPrint) : base(text, flag, posy, fs, bPrint)
        {
        }

        public override string ToString()
        {
            return string.Format(
                "[char " +
                ToStringCommon() +
                "]"
                );




        }




    }

    /// <summary>
    /// Figure run: its text is not drawn; instead the TYPE attribute picks the figure and 長さ gives
    /// its length.
    /// </summary>
    public class W2WaxZukei : W2WaxCharBase
    {
        public W2WaxZukei(string text, long flag, float posy, float fs, bool bPrint) : base(text, flag, posy, fs, bPrint)
        {
        }

        public override string ToString()
        {

            return string.Format(
                "[zukei " +
                ToStringCommon() +
                "]"
                );




        }


        /// <summary>
        /// Coordinates here add DanTopY, gamenw and topy, which the text path does not add; Size 10
        /// puts the figure at x = sx + 7 + gamenw and y = PosY + DanTopY + topy + 2. TYPE goes
        /// through int.Parse and throws if missing or non-numeric, while an unparsable 長さ falls
        /// back to 1.
        /// </summary>
        public override void draw(System.Drawing.Graphics g, string fnt, float sx, bool bSel, float gamenw, float topy, string gaidir)
        {
            var posy = PosY + DanTopY;

            var zukei = Type;
            if (!int.TryParse(Len, out int len))
            {
                len = 1;
            }

            KSZukeiUtil.drawZukeiCore(g,
                sx + this.Size * 0.7 + gamenw, posy  + topy + this.Size * 0.2,
                int.Parse(zukei), len, this.Size, bPrint_);

        }
    }

    /// <summary>
    /// Middle-placed run drawn at 75% of fs_ and shifted right by a fifth of that size: fs_ 10
    /// gives size 7.5 and shift 1.5.
    /// </summary>
    public class W2WaxNaka : W2WaxCharBase
    {
        public W2WaxNaka(string text, long flag, float posy, float fs, bool bPrint) : base(text, flag, posy, fs, bPrint)
        {
        }

        public override string ToString()
        {

            return string.Format(
                "[naka " +
                ToStringCommon() +
                "]"
                );




        }

        public override float Size
        {
            get
            {
                return fs_ * 0.75f * 1.0f;
            }
        }
        public override float ShiftX
        {
            get
            {
                return Size / 5;
            }
        }

    }
    /// <summary>
    /// Raised run drawn at 75% of fs_ and shifted right by half its size: fs_ 10 gives 7.5 and
    /// 3.75.
    /// </summary>
    public class W2WaxUetuki : W2WaxCharBase
    {
        public W2WaxUetuki(string text, long flag, float posy, float fs, bool bPrint) : base(text, flag, posy, fs, bPrint)
        {
        }

        public override string ToString()
        {

            return string.Format(
                "[uetuki " +
                ToStringCommon() +
                "]"
                );




        }


        public override float Size
        {
            get
            {
                return fs_ * 0.75f * 1.0f;
            }
        }
        public override float ShiftX
        {
            get
            {
                return Size / 2;
            }
        }
    }

    /// <summary>
    /// Lowered run whose size depends on the application type kept from construction: half of fs_
    /// for koku, three quarters otherwise.
    /// </summary>
    public class W2WaxShita : W2WaxCharBase
    {
        private wakalib.login.Models.WTLogin.AppType app_;
        public W2WaxShita(wakalib.login.Models.WTLogin.AppType app, string text, long flag, float posy, float fs, bool bPrint) : base(text, flag, posy, fs, bPrint)
        {
            app_ = app;
        }

        public override string ToString()
        {

            return string.Format(
                "[shita " +
                ToStringCommon() +
                "]"
                );




        }


        public override float Size
        {
            get
            {
                float size;

                if (app_ == wakalib.login.Models.WTLogin.AppType.koku)
                {
                    size = fs_ * 0.5f * 1.0f;
                }
                else
                {
                    size = fs_ * 0.75f * 1.0f;
                }
                return size;
            }
        }

        /// <summary>
        /// Negative, moving the run left by half the size lost. Example: fs_ 10 gives -2.5 for koku
        /// (size 5) and -1.25 otherwise (size 7.5).
        /// </summary>
        public override float ShiftX
        {
            get
            {

                return -(fs_ - Size) / 2;
            }
        }
    }
    /// <summary>
    /// Horizontal-in-vertical run: it takes exactly one fs_ of advance whatever its length, and
    /// draws its text left to right.
    /// </summary>
    public class W2WaxTateyoko : W2WaxCharBase
    {
        public W2WaxTateyoko(string text, long flag, float posy, float fs, bool bPrint) : base(text, flag, posy, fs, bPrint)
        {
        }

        public override string ToString()
        {

            return string.Format(
                "[tateyoko " +
                ToStringCommon() +
                "]"
                );




        }
        public override float Width
        {
            get
            {
                return (fs_ * 1.0f);
            }
        }

        /// <summary>
        /// Starts 0.15 Size below PosY and centres the measured text on the cell; both branches
        /// give (Size - width) / 2. Example: Size 10 with width 16 gives -3, and width 6 gives 2.
        /// JiokuriY is not applied, since 1.0 is passed.
        /// </summary>
        public override void draw(System.Drawing.Graphics g, string fnt, float sx, bool bSel, float gamenw, float topy, string gaidir)
        {
            var pos = this.PosY;
            pos += this.Size * 0.15f;

            float width = KSTextUtil.calcCharWidth(this.Text, this.Size, CalcWidth);
            float sa = 0;
            if (width - this.Size > 0)
            {
                sa = -(width - this.Size) / 2;
            }
            else
            {
                sa = (this.Size - width) / 2;
            }


            pos = drawText(g, Text, sx, pos, fnt, Size,
                sa, 1.0f, false, bSel, gamenw, topy, false, gaidir);



        }

    }

    /// <summary>
    /// Split-note run: Text holds lines separated by '|', drawn side by side at 75% of fs_ within
    /// one column.
    /// </summary>
    public class W2WaxWarichu : W2WaxCharBase
    {
        public W2WaxWarichu(string text, long flag, float posy, float fs, bool bPrint) : base(text, flag, posy, fs, bPrint)
        {
        }

        public override string ToString()
        {

            return string.Format(
                "[warichu " +
                ToStringCommon() +
                "]"
                );




        }

        public override float Size
        {
            get
            {
                return fs_ * 0.75f * 1.0f;
            }
        }
        /// <summary>
        /// Measured width of the longest segment by character count; an empty Text gives the width
        /// of an empty string.
        /// </summary>
        public override float Width
        { get { return KSTextUtil.calcCharWidth(getMaxText(), Size, CalcWidth); } }


        /// <summary>
        /// Of equally long segments, the first one is kept.
        /// </summary>
        private string getMaxText()
        {
            string maxstr = "";
            foreach (var tok in this.getTexts())
            {
                if (maxstr.Length < tok.Length)
                {
                    maxstr = tok;
                }
            }
            return maxstr;
        }

        private List<string> getTexts()
        {
            List<string> list = new List<string>();
            Tokens tk = new Tokens(Text, new char[] { '|' });
            foreach (string txt in tk)

            {
                list.Add(txt);
            }
            return list;
        }

        /// <summary>
        /// Each segment starts at PosY. The first is shifted half a size right, and each next one a
        /// full size further left: Size 7.5 gives shifts of 3.75, -3.75 and -11.25. The y returned
        /// for each segment is discarded.
        /// </summary>
        public override void draw(System.Drawing.Graphics g, string fnt, float sx, bool bSel, float gamenw, float topy, string gaidir)
        {


            float jiokuriY = 1.0f;

            var posy = PosY;
            var lst = getTexts();
            for (int ctr = 0; ctr < lst.Count; ctr++)
            {

                var curposx = Size * 0.5f - Size * ctr;
                drawTagText(g, lst[ctr], sx, posy, fnt, Size,
                    curposx, jiokuriY,
                    bSel, gamenw, topy, false, gaidir);
            }
        }


    }





    /// <summary>
    /// 歴史のリストを制御する
    /// 同じ項目を消して
    /// 最後尾に追加する
    /// </summary>
    public class WakaHistoryList : List<string>
    {
        const char CHAR_KUGIRI = '|'; // 区切り

        /// <summary>
        /// Keeps one copy of each string by moving an existing entry to the end instead of adding
        /// it again. Entries added through the inherited Add skip this check.
        /// </summary>
        public void add(string text)
        {
            var found = this.IndexOf(text);
            if (found < 0)
            {
                this.Add(text);

            }
            else
            {
                this.RemoveAt(found);
                Add(text);
            }
        }

        /// <summary>
        /// Appends to the current contents; null or empty text changes nothing. Tokens go through
        /// add, so duplicates collapse to their last position: "a|b|a" yields [b, a].
        /// </summary>
        public void readText(string text)
        {
            if (text != null && text.Length > 0)
            {
                var tkn = new Tokens(text, new char[] { CHAR_KUGIRI });
                foreach (var item in tkn)
                {
                    this.add(item);
                }
            }
        }
        /// <summary>
        /// Inverse of readText as long as no entry contains '|', which would split that entry into
        /// several on reading back.
        /// </summary>
        public override string ToString()
        {
            var sb = new System.Text.StringBuilder();
            {
                for (int ctr = 0; ctr < this.Count; ctr++)
                {
                    if (ctr != 0)
                    {
                        sb.Append(CHAR_KUGIRI);
                    }
                    sb.Append(this[ctr]);
                }

            }
            return sb.ToString();
        }
    }

    /// <summary>
    /// Draws a range of lines onto a Graphics in points, with columns running leftward from the
    /// right edge. After each drawHonbun it holds the copy text of the drawn lines and of the
    /// selected lines for the caller to read.
    /// </summary>
    public class WakaHonbunDraw
    {
        private string gaidir_;

        /// <summary>
        /// Rebuilt on each drawHonbun: cleared at the start, then one line appended per selected
        /// line drawn.
        /// </summary>
        private System.Text.StringBuilder seltxt_ = new System.Text.StringBuilder();
        public string ResultSelectText
        {
            get
            {
                return seltxt_.ToString();
            }
        }
        private System.Text.StringBuilder gamtxt_ = new System.Text.StringBuilder();
        public string ResultDownloadText
        {
            get
            {
                return gamtxt_.ToString();
            }
        }

        private wakalib.login.Models.WTLogin.AppType appType_;
        public WTLogin.AppType AppType
        {
            get
            {
                return appType_;
            }
            set
            {
                appType_ = value;
            }
        }


        /// <summary>
        /// Line pitch as a multiple of the body size; getGyokanPT multiplies the two.
        /// </summary>
        private float gyokan_ = 1.8f;
        const float MarginRightPIX = 25f; //pix
        const float MarginTopPIX = 25f; //pix

        private Graphics gra_;
        private int gamw_;
        private float hbnsz_;
        private string fnt_;
        /// <summary>
        /// Scroll position; each step moves the drawing 10 points up.
        /// </summary>
        private int scv_;


        /// <summary>
        /// Only a negative scv is rejected; 0 is accepted.
        /// </summary>
        public WakaHonbunDraw(Graphics g, int gamw, string fnt, float hbnsz, int scv, string gaidir)
        {
            gaidir_ = gaidir;
            if (scv < 0)
            {
                throw new Exception("scvが0(WakaHonbunDraw)");
            }
            gra_ = g;
            gamw_ = gamw;
            fnt_ = fnt;
            hbnsz_ = hbnsz;
            scv_ = scv;
        }


        public WakaStory Story
        { set { storyPtr_ = value; } }


        /// <summary>
        /// bNariyuki picks JitenTextComposer, otherwise WakaTextComposer; both receive the same
        /// app, jizume and gaiji folder.
        /// </summary>
        public static WakaTextComposerBase createComposer(wakalib.login.Models.WTLogin.AppType app, bool bNariyuki, int jizume, string gaijidir)
        {

            if (bNariyuki)
            {
                return new JitenTextComposer(app, jizume, gaijidir);
            }
            else
            {
                return new WakaTextComposer(app, jizume, gaijidir);
            }
        }




        private bool isSelectedText(int gyo, int gyo_s, int gyo_e)
        {
            if (gyo_s < 0 || gyo_e < 0)
            {
                return false;
            }
            if (gyo_s <= gyo_e)
            {
                if (gyo_s <= gyo && gyo <= gyo_e)
                {
                    return true;
                }
            }
            else
            {
                if (gyo_e <= gyo && gyo <= gyo_s)
                {
                    return true;
                }
            }

            return false;
        }
        /// <summary>
        /// Null or empty lines return before anything is changed, so the previous copy texts remain
        /// readable.
        /// </summary>
        public void drawHonbun(WakaWaxLines lines, int sttLine, int gyo_s, int ysel_stt, int gyo_e, int ysel_end)
        {
            WakaKankyoUtil.get();

            if (lines == null || lines.Count == 0)
            {
                return; // 行がないなら エラー防止 抜ける
            }
            linesPtr_ = lines;




            System.Drawing.Graphics g = gra_;
            float gyokanPT = getGyokanPT();

            var lineCount = getLineCountForViewWidth();
            g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.SystemDefault;
            // From here on g works in points, so pix2pt converts the pixel width, and all later
            // coordinates, margins included, are in points.
            g.PageUnit = GraphicsUnit.Point;

            float marginR = MarginRightPIX;
            float marginT = MarginTopPIX;
            // Example: gamw_ 800 at 96 DPI is 600 points, so GAMEN_w is 575; scv_ 3 gives a top of
            // 25 - 30 = -5.
            float GAMEN_w = pix2pt(g, gamw_) - marginR;
            float GAMEN_topYpix = marginT - scv_ * 10;


            // The origin moves to the right margin and the scrolled top; this translation is added
            // to whatever transform g already has.
            g.TranslateTransform(GAMEN_w, GAMEN_topYpix);

            float curx = 0.0f;
            // The end index is inclusive, so up to lineCount + 1 lines are drawn. When it overshoots it
            // is pulled back to the last valid index, and the loop's bounds check stops any index
            // still out of range.
            int endLine = sttLine + lineCount;
            if (endLine > lines.Count)
            {
                endLine = lines.Count - 1;
            }

            // 描画の直前に行テキストをクリアしないと重複する
            seltxt_.Length = 0;
            // 描画前にテキストをクリアする
            gamtxt_.Length = 0;


            for (int ctr = sttLine; ctr <= endLine; ctr++)
            {
                if (ctr < 0 || lines.Count <= ctr)
                {
                    break;
                }

                bool bSel = isSelectedText(ctr, gyo_s, gyo_e);
                lines[ctr].draw(g, fnt_, curx, bSel, GAMEN_w, GAMEN_topYpix, gaidir_);

                // Each line moves the next column left by the base pitch times that line's own
                // Gyokan factor.
                curx -= gyokanPT * lines[ctr].Gyokan;

                if (bSel)
                {
                    seltxt_.AppendLine(lines[ctr].getTextCopyText());
                }
                // Every drawn line is collected here, selected or not, as one line of text each.
                gamtxt_.AppendLine(lines[ctr].getTextCopyText());
            }
        }
        /// <summary>
        /// 半角文字の 行送りサイズを ポイントで返し
        /// </summary>
        /// <returns></returns>
        public float getGyokanPT()
        {
            // Example: size 10 and Gyokan 1.8 give 18 points.
            return this.HonbunSize * this.Gyokan;
        }

        private float HonbunSize
        {
            get
            {
                return hbnsz_;
            }
        }
        public float Gyokan
        {
            get
            {
                return gyokan_;
            }
            set
            {
                gyokan_ = value;
            }
        }
        /// <summary>
        /// Example: 96 pixels at 96 DPI are 72 points.
        /// </summary>
        private float pix2pt(Graphics g, float pix)
        {
            // 72pt=1inch

            return (pix / g.DpiX) * 72;
        }

        private float pt2pix(Graphics g, float pt)
        {
            // 72pt=1inch

            return (pt * g.DpiX) / 72;
        }
        /// <summary>
        /// Example: 1.5 inches are 108 points.
        /// </summary>
        static public float inch2pt(float value)
        {
            return 72 * value;
        }

        /// <summary>
        /// Whole columns that fit in the full view width, truncated; the margin is not subtracted.
        /// Example: 600 points at 18 points per column gives 33.
        /// </summary>
        public int getLineCountForViewWidth()
        {
            var pt = getGyokanPT();
            Graphics g = gra_;

            float imgw = pix2pt(g, gamw_);
            return (int)(imgw / pt);
        }

        /// <summary>
        /// Set to the lines of the last drawHonbun call that had any lines.
        /// </summary>
        protected WakaWaxLines linesPtr_;
        /// <summary>
        /// Set only through the Story setter.
        /// </summary>
        protected WakaStory storyPtr_;
    }


}
