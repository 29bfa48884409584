using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using pelvodex.kihon;

namespace waka.lib.Models
{
    public class WakaPrintListCore
    {
        private PrintDocument prtdoc_ = new System.Drawing.Printing.PrintDocument();
        private string appTitle_;
        private string copyRight_;
        private List<String> strlst_;

        /// <summary>
        /// Pages of already-wrapped lines; createPageList clears and refills this on every layout.
        /// </summary>
        private WakaPrintPageList pglst_ = new WakaPrintPageList();
        private int sttPage_;
        private int endPage_;
        /// <summary>
        /// 1-based number of the next page to draw; pd_PrintPage resets it to 1 after the last
        /// page, so the next run starts with a fresh layout.
        /// </summary>
        private int curPage_ = 1;
        /// <summary>
        /// Both values are in points, because every Graphics used here has PageUnit set to Point.
        /// </summary>
        private float FontSize { get { return 10.5f; } }
        private float Gyokan { get { return 14.0f; } }
        /// <summary>
        /// MG_LEFT and MG_TOP offset the drawn lines; MG_BTM is subtracted from the paper width
        /// when the text area is computed.
        /// </summary>
        private float MG_RIGHT = 25;
        private float MG_LEFT = 25;
        private float MG_TOP = 25;
        private float MG_BTM = 50;
        private PrintDialog prtdlg_;

        public WakaPrintListCore(string appTitle, string copyRight)
        {
            appTitle_ = appTitle;
            copyRight_ = copyRight;

            prtdoc_.PrintPage += new PrintPageEventHandler(this.pd_PrintPage);
            prtdoc_.BeginPrint += new PrintEventHandler(this.pd_PrintBegin);

        }
        private void addLine(string gyo)
        {
            pglst_.addLine(gyo);
        }
        private void kaiPage()
        {
            pglst_.kaiPage();
        }
        /// <summary>
        /// Converts hundredths of an inch to millimetres, e.g. 850 gives 8.5 × 25.4 = 215.9.
        /// </summary>
        private float u2mm(float v)
        {
            return (v / 100.0f) * 25.4f;
        }
        private void outFooter(Graphics g, float pageWidth)
        {
            float curY = 5;

            using (Font pageFont = getFont())
            {
                g.DrawString(string.Format("{0} PAGE:{1}", appTitle_, curPage_), pageFont, Brushes.Black, 5, curY);
            }
            float tb_lm = 0;
            curY += FontSize;
            g.DrawLine(new Pen(Brushes.Black, 0.25f), new PointF(tb_lm, curY), new PointF(tb_lm + pageWidth, curY));
            if (copyRight_.Length > 0)
            {
                System.Console.WriteLine("outfoot copyright={0} page.width={1}", copyRight_, pageWidth);
                Font drawFont = getFont();
                System.Drawing.StringFormat sf = new System.Drawing.StringFormat();
                //文字列の配置を右にする
                sf.Alignment = System.Drawing.StringAlignment.Far;

                float xx = pageWidth;
                float yy = 5;
                PointF rigTop = new System.Drawing.PointF(xx, yy);

                g.DrawString(copyRight_, drawFont, Brushes.Black, rigTop, sf);

                drawFont.Dispose();
            }
        }
        /// <summary>
        /// Draws each line at MG_LEFT, starting at MG_TOP and moving down by Gyokan. No wrapping
        /// happens here, because createPageList has already split the lines to fit.
        /// </summary>
        private void drawPage(Graphics g, WakaPrintPage pg)
        {


            float curY = MG_TOP;

            Font fnt = getFont();
            foreach (string gyo in pg.GyoList)
            {
                float curX = MG_LEFT;
                g.DrawString(gyo, fnt, Brushes.Black, curX, curY);
                curY += Gyokan;
            }
            fnt.Dispose();
        }
        private void pd_PrintBegin(object sender, PrintEventArgs e)
        {
            System.Console.WriteLine("printlist pd_BeginPrint 1");
        }
        private void createPageListFirst()
        {
            // Mono は CreateMeasurementGraphics を実装していないため、ビットマップの Graphics で（ポイント単位で）測る
            Graphics g = Graphics.FromImage(new Bitmap(1, 1));
            g.PageUnit = System.Drawing.GraphicsUnit.Point;

            // PaperSize is in hundredths of an inch, the same unit as PageBounds, so
            // createPageList can take either.
            PaperSize paper = prtdlg_.PrinterSettings.DefaultPageSettings.PaperSize;
            float paperWidth = paper.Width;
            float paperHeight = paper.Height;
            var pageSize = new Rectangle(0, 0, (int)paperWidth, (int)paperHeight);
            createPageList(g, pageSize);
        }
        private void pd_PrintPage(object sender, PrintPageEventArgs e)
        {
            e.Graphics.PageUnit = System.Drawing.GraphicsUnit.Point;

            System.Console.WriteLine("printlist pd_PrintPage 3 drawpage page={0} pages.count={1} stt={2} end={3}", curPage_, pglst_.Count, sttPage_, endPage_);
            // The first page repeats the layout with the printer's own Graphics and bounds, so the
            // page breaks used for drawing follow the printer's measurements. The dialog's page
            // count came from the bitmap layout.
            if (curPage_ == 1)
            {
                createPageList(e.Graphics, e.PageBounds);
            }
            // When a range starting after page 1 was chosen, printing jumps straight to its first
            // page.
            if (curPage_ < sttPage_)
            {
                curPage_ = sttPage_;
            }

            // PageBounds width is in hundredths of an inch; taking off 25 on each side and
            // dividing by 100 gives inches. For example, 850 gives 8.0 before conversion to
            // points.
            float pageWidth = WakaHonbunDraw.inch2pt((e.PageBounds.Width - 25 - 25) / 100.0f);
            outFooter(e.Graphics, pageWidth);
            // The page list is 0-based while curPage_ is 1-based.
            drawPage(e.Graphics, pglst_[curPage_ - 1]);

            curPage_++;
            e.HasMorePages = true;

            // Printing stops once curPage_ passes endPage_. With stt=2 and end=3, pages 2 and 3
            // are drawn, then the third check ends the job and resets the counter.
            if (endPage_ < curPage_)
            {
                e.HasMorePages = false;
                curPage_ = 1;
            }
        }
        /// <summary>
        /// Previews every page: the range is fixed to 1 through the page count of the bitmap
        /// layout.
        /// </summary>
        public void viewPreview(List<string> lst)
        {
            this.strlst_ = lst;
            prtdlg_ = new PrintDialog();
            prtdlg_.PrinterSettings = new System.Drawing.Printing.PrinterSettings();
            createPageListFirst();
            sttPage_ = 1;
            endPage_ = this.pglst_.Count;
            var pdv = new PrintPreviewDialog();
            pdv.Document = prtdoc_;
            pdv.ShowDialog();
        }
        private System.Drawing.Font getFont()
        {
            // Each caller disposes the font this returns.
            return new Font("ＭＳ 明朝", FontSize);
        }
        /// <summary>
        /// Uses the same text-area formula as createPageList: paper width minus MG_BTM, and paper
        /// height minus 75 points.
        /// </summary>
        private System.Drawing.SizeF getHanmenSize(Rectangle pageSize)
        {
            float paperWidth = WakaHonbunDraw.inch2pt(pageSize.Width / 100.0f);
            float paperHeight = WakaHonbunDraw.inch2pt(pageSize.Height / 100.0f);

            return new System.Drawing.SizeF(paperWidth - MG_BTM, paperHeight - 25 - 25 - 25);
        }
        /// <summary>
        /// Measures the width of one character with MeasureCharacterRanges. A full-width space is
        /// measured as あ and an ASCII space as A, so a blank takes the width of a visible character
        /// of the same kind.
        /// </summary>
        private float charw(System.Drawing.Graphics g, char ch, System.Drawing.Font fnt)
        {
            if (ch == '　')
            {
                ch = 'あ';
            }
            if (ch == ' ')
            {
                ch = 'A';
            }
            var sf = new System.Drawing.StringFormat();
            var sz = new System.Drawing.RectangleF(0, 0, 500, 100);
            System.Drawing.CharacterRange[] chr = {
                new System.Drawing.CharacterRange(0, 1),
            };

            sf.SetMeasurableCharacterRanges(chr);

            var rgns = g.MeasureCharacterRanges(ch.ToString(), fnt, sz, sf);
            return rgns[0].GetBounds(g).Width;
        }
        /// <summary>
        /// Wraps each source line by adding up character widths. A line breaks when the width plus
        /// two FontSize reserves exceeds han_w, and a page breaks when the next line would pass
        /// han_h. Example: with han_w=500 and 10.5-pt characters, 46 characters give
        /// 483+21=504&gt;500, so the 46th character ends the line.
        /// </summary>
        private void createPageList(Graphics g, Rectangle pageSize)
        {
            pglst_.Clear();
            float paperWidth = WakaHonbunDraw.inch2pt(pageSize.Width / 100.0f);
            float paperHeight = WakaHonbunDraw.inch2pt(pageSize.Height / 100.0f);
            float han_w = paperWidth - MG_BTM;
            float han_h = paperHeight - 25 - 25 - 25;

            System.Console.WriteLine("printlist createpagelist 1 page w,h={0},{1}", paperWidth, paperHeight);
            System.Console.WriteLine("printlist createpagelist 2 han w,h={0},{1}", han_w, han_h);

            Font fnt = getFont();
            float curY = 0;
            foreach (string srcLine in this.strlst_)
            {
                float curX = 0;
                string txt = "";
                for (int i = 0; i < srcLine.Length; i++)
                {
                    char ch = srcLine[i];
                    txt += ch;
                    float charW = charw(g, ch, fnt);
                    curX += charW;
                    if (curX + this.FontSize * 2 > han_w)
                    {
                        addLine(txt);
                        txt = "";
                        curX = 0;
                        curY += Gyokan;
                        // curY is the height already used on the current page; the break happens
                        // before a line that would not fit.
                        if (han_h < curY + Gyokan)
                        {

                            System.Console.WriteLine("printlist createpagelist 3 超えたので改頁 cury={0} han.h={1} txt={2}", curY, han_h, txt);
                            kaiPage();
                            curY = 0;
                        }
                    }

                }
                // Adds the text left after the last wrap; an empty source line still produces one
                // blank printed line.
                if (txt.Length > 0 || srcLine.Length == 0)
                {
                    System.Console.WriteLine("printlist createpagelist 3 addline おつり txt={0}", txt);
                    addLine(txt);
                    curY += Gyokan;
                    if (han_h < curY + Gyokan)
                    {
                        kaiPage();
                        curY = 0;
                    }
                }
            }
            fnt.Dispose();
            System.Console.WriteLine("printlist createpagelist pages.count={0}", pglst_.Count);
        }
        /// <summary>
        /// Returns without any dialog when the list is null or empty. Otherwise it lays the pages
        /// out first so MaximumPage is known, and the FromPage/ToPage chosen in the dialog become
        /// the print range.
        /// </summary>
        public void startProcess(List<string> strlst)
        {
            if (strlst == null || strlst.Count == 0)
            {
                return;
            }

            this.strlst_ = strlst;


            PrintDialog pdlg = new PrintDialog();
            prtdlg_ = pdlg;
            pdlg.PrinterSettings = new System.Drawing.Printing.PrinterSettings();
            pdlg.Document = prtdoc_;
            createPageListFirst();
            pdlg.PrinterSettings.MaximumPage = this.pglst_.Count;
            pdlg.PrinterSettings.MinimumPage = 1;
            pdlg.PrinterSettings.FromPage = 1;
            pdlg.PrinterSettings.ToPage = pdlg.PrinterSettings.MaximumPage;
            pdlg.AllowSomePages = true;


            if (pdlg.ShowDialog() == DialogResult.OK)
            {
                sttPage_ = pdlg.PrinterSettings.FromPage;
                endPage_ = pdlg.PrinterSettings.ToPage;
                prtdoc_.Print();
            }
            pdlg.Dispose();

        }
    }
}
