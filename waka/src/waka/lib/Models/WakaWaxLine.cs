/*
 * Represents one vertical text line: its characters, layout settings and a cache of images already
 * fetched. draw picks one of three paths by Name. "図版" draws only a link icon that is loaded once.
 * "画像" draws a bitmap named by LinkName, downloading it on first use and then reusing it from the
 * per-line cache. Any other name asks each character to draw itself, then adds a horizontal rule
 * when Yokokei is set. isSanshoLink hit-tests a vertical point against the characters, and
 * getTextCopyText builds plain text with readings in parentheses.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Text;
using wakalib.login.Models;

namespace waka.lib.Models
{
    public class WakaWaxLine
    {
        W2AbstractWaxCharList chars_ = new W2AbstractWaxCharList();
        string name_;
        string lnkname_;
        bool bYokokei_;
        bool bShitaSoroe_;
        int mondo_;
        int jisage_;
        bool bStartLine_;
        float gyokan_;
        Image linkIcon_;

        /// <summary>
        /// This has a setter only. It pushes the value into every character currently in the line,
        /// so characters added afterwards do not receive it.
        /// </summary>
        public float DanTopY {
            set {
                foreach (W2AbstractWaxChar wch in chars_) {
                    wch.DanTopY = value;
                }
            }
        }
        public string Name { get => name_; set => name_ = value; }
        public string LinkName { get => lnkname_; set => lnkname_ = value; }
        public bool Yokokei { get => bYokokei_; set => bYokokei_ = value; }
        public bool ShitaSoroe { get => bShitaSoroe_; set => bShitaSoroe_ = value; }

        public int Mondo
        {
            get => mondo_;
            set => mondo_ = value;
        }

        public int Jisage
        {
            get => jisage_;
            set => jisage_ = value;
        }

        public bool StartLine { get => bStartLine_; set => bStartLine_ = value; }

        /// <summary>
        /// Returns true as soon as any character's attribute name equals value.
        /// </summary>
        public bool findLinkName(string name,string value)
        {
            foreach(var ch in Chars) {
                if(ch.Attrs[name]==value) {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 行間指定=gyokan_*FontSize
        /// </summary>
        public float Gyokan {
            get => gyokan_;
        }
        /// <summary>
        /// Stores the spacing in thousandths, for example 1500 gives 1.5. The constructor's default
        /// is 1.
        /// </summary>
        public void setGyokan1000(int gyokan1000)
        {
            gyokan_ = gyokan1000 / 1000.0f;
        }
        public W2AbstractWaxCharList Chars { get => chars_; set => chars_ = value; }

        public WakaWaxLine()
        {
            gyokan_ = 1;
        }

        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            foreach (W2AbstractWaxChar wch in chars_) {
                sb.Append(wch.ToString());
            }
            return sb.ToString();
        }

        public LinkList isSanshoLink(float y_pt)
        {
            foreach (var ch in Chars) {
                // A character matches when y_pt lies between PosY + 0.5*Size and PosY + 1.5*Size,
                // for example 105 to 115 for PosY 100 and Size 10. The first matching reference
                // character with ids decides the result, and null means there is no hit.
                if (ch.PosY + ch.Size * 0.5 <= y_pt && y_pt <= ch.PosY + ch.Size * 1.5) {
                    // Only the TAG_SANSHO bit (1L << 40) of TagFlag marks a character as a
                    // reference link.
                    if ((ch.TagFlag & WakaStoryReader.TAG_SANSHO) != 0) {
                        string idstr = ch.Attrs["ID"];
                        string titlestr = ch.Attrs["title"];
                        // The ID and title attributes are comma lists paired by position.
                        List<string> idcols = pelvodex.kihon.Tokens.createStrListFromText(idstr, ',');
                        List<string> subcols = pelvodex.kihon.Tokens.createStrListFromText(titlestr, ',');
                        if (idcols != null) {
                            LinkList rc = new LinkList();
                            for (int i = 0; i < idcols.Count; i++) {
                                string id = idcols[i];
                                string title = "";
                                // An id with no title at its position gets an empty title.
                                if (subcols != null && i < subcols.Count) {
                                    title = subcols[i];
                                }
                                rc.Add(new LinkItem(id, title));
                            }
                            return rc;
                        }
                    }
                }
            }
            return null;
        }

        public string getTextCopyText()
        {
            StringBuilder sb = new StringBuilder();
            // Each character's text is followed by its reading in full-width parentheses when it
            // has one, for example "和" with ruby "わ" gives "和（わ）".
            foreach (W2AbstractWaxChar wch in chars_) {
                sb.Append(wch.Text);
                string ruby =wch.Attrs["ruby"];
                if(ruby.Length>0) {
                    sb.AppendFormat("（{0}）", ruby);
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Downloaded images are cached per line instance and keyed by the bitmap file name.
        /// </summary>
        List<ImageItem> imglst_ = new List<ImageItem>();
        public class ImageItem
        {
            public string fname;
            public Image img;
            public ImageItem(string f, Image i)
            {
                fname = f;
                img = i;
            }
        }

        private Image findFromImagelist(string fname)
        {
            foreach (ImageItem i in imglst_) {
                if (i.fname == fname) {
                    return i.img;
                }
            }
            return null;
        }

        private float pix2pt(Graphics g, float pix)
        {
            // Converts at 72 points per inch, for example 96 px at 96 dpi gives 72 pt.
            return pix / g.DpiX * 72.0f;
        }
        

        public void draw(Graphics g, string fnt, float sx, bool bSel, float gamenw, float topy,string gaidir)
        {
            var kankyo = WakaKankyoUtil.get();
            kankyo.addLog("wakawaxline", "draw name=" + Name);
            if (Name == "図版") {
                string dllpath = System.IO.Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                var linkname = pelvodex.kihon.StringExtensions.combine(dllpath, "link.png");
                pelvodex.kihon.StringExtensions.existFile(linkname, true, "");
                // linkname already comes from combine(dllpath, ...), so it is passed through
                // combine again before loading. The icon is loaded once and kept for later draws.
                if (linkIcon_ == null) {
                    linkIcon_ = Image.FromFile(pelvodex.kihon.StringExtensions.combine(dllpath, linkname));
                }
                // The icon is placed at sx - Gyokan/0.2 (sx - 5 when Gyokan is 1) and y 20.
                // Characters are not drawn on this path.
                g.DrawImage(linkIcon_, new Point((int)(sx - Gyokan / 0.2f), 20));
                return;
            }
            if (Name == "画像") {
                Console.WriteLine("WaxLine draw <画像> name={0}", LinkName);
                // The converted link name plus ".bmp" is both the download name and the cache key.
                string imgurl = WakaUtil.toHankaku(LinkName)+".bmp";

                Image img = findFromImagelist(imgurl);
                // A failed download adds nothing to the cache, so the next draw tries the download
                // again.
                if(img==null) {
                    string fileTemp = WakaUtil.getTempPath();
                    if (WTLoginUtil.downloadImage(WakaKankyoUtil.get().TargetURL, WTLogin.AppType.koku, imgurl, fileTemp)) {
                        img = Image.FromFile(fileTemp);
                        imglst_.Add(new ImageItem(imgurl, img));
                    }
                }
                if (img == null) {
                    return;
                }
                //sx-Gyokan=>半字、
                float ix = sx - Gyokan / 0.2f;
                float iy = 30;
                
                //bmp ピクセル -> pt
                var dw = pix2pt(g, img.Width)/15;
                // The point size is divided by 15, and the image is drawn at fixed y 30.
                var dh = pix2pt(g, img.Height)/15;

                g.DrawImage(img, ix, iy, dw, dh);
                return;
            }
            // Each character draws itself with the same origin and settings, and the rule is drawn
            // afterwards on top.
            foreach (W2AbstractWaxChar wch in chars_) {
                wch.draw(g, fnt, sx, bSel, gamenw, topy,gaidir);
            }
            if (Yokokei) {
                drawYokokei(g, sx, topy);
            }
            kankyo.addLog("wakawaxline", "draw z");
            
        }

        void drawYokokei(Graphics g, float sx, float topy)
        {
            var kankyo = WakaKankyoUtil.get();
            float fontsize = kankyo.FontSize;
            // The rule sits 0.4 font sizes below topy and spans sx ± FontSize*Gyokan. For example,
            // font size 10 with Gyokan 1.5 gives a 30-unit line drawn with a 0.25-wide pen.
            float ypos = topy + fontsize * 0.4f;

            float len = fontsize * Gyokan;
            PointF tp = new PointF(sx + len * 1.0f, ypos);
            PointF bp = new PointF(sx - len * 1.0f, ypos);
            using (Pen pen = new Pen(Brushes.Black, 0.25f)) {
                g.DrawLine(pen, tp, bp);
            }
        }
        public float Width
        {
            get => Chars.Width;
        }
    }
}
