/*
 * Parses a reading query into OR-groups joined by AND, and renders it as display text or as
 * numbered `yomiN` URL parameters. The same group shape is built from GUI reading inputs, which
 * can also be saved to and restored from an ini group. App types are mapped to their refinement
 * categories and category titles. Stories are composed into lines, the lines are split into pages
 * of stacked columns, and the pages are drawn through a PrintDocument whose page handler reads the
 * stored page table. CSV tree data is downloaded to a temp file, parsed, and loaded into
 * TreeViews.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Windows.Forms;
using pelvodex.kihon;
using waka.gui.lib.Controls;
using waka.lib.Models;
using wakamoji.lib;
using System.Threading.Tasks;
using System.Drawing;
using System.Drawing.Printing;
using kjlib.lib.Models;
using wakalib.login.Models;

namespace waka.gui.lib.Models
{
    public class KSYomiUtil
    {
        /// <summary>
        /// Splits buf on half-width and ideographic spaces. Any other token is appended to the last
        /// group, so "or" (any case) adds nothing and only "and" opens a new group. For example "a
        /// b AND c" gives [[a,b],[c]], and "a or b" gives [[a,b]]. Empty input gives an empty list.
        /// A trailing "and" leaves an empty last group.
        /// </summary>
        public static KSYomiListList createListList(string buf)
        {
            KSYomiListList rValue = new KSYomiListList();
            Tokens tokens = new Tokens(buf, new char[] { ' ', '　' });
            foreach (string token in tokens)
            {
                // Empty tokens are skipped so they never become search terms.
                if (token.Length == 0) continue;
                if (token.ToLower() == "and" || token.ToLower() == "or")
                { 
                    if( token.ToLower() == "and") rValue.Add(new KSYomiList());
                }
                else
                {
                    rValue.addToken(new KSYomi(token)); 
                }
            }
            return rValue;
        }
    }

    public class KSYomi
    {
        public string token;
        public KSYomi(string t)
        {
            token = t;
        }
    }

    public class KSYomiList : List<KSYomi>
    {
        /// <summary>
        /// Joins the URL-encoded tokens with commas, including empty tokens. This differs from
        /// ToString, which drops them.
        /// </summary>
        public string ToStringPHP()
        {
            StringBuilder tmp = new StringBuilder();
            bool isFirst = true;
            foreach (KSYomi token in this)
            {

                if (!isFirst) tmp.Append(",");
                tmp.Append(KSTextUtil.urlenc(token.token));
                isFirst = false;
            }
            return tmp.ToString();
        }

        /// <summary>
        /// Joins the non-empty tokens with " OR ". For example [a, "", b] gives "a OR b", and an
        /// all-empty list gives "".
        /// </summary>
        public override string ToString()
        {
            StringBuilder tmp = new StringBuilder();
            bool isAppend = false;
            foreach (KSYomi token in this)
            {
                if (token.token.Length > 0)
                {
                    if (isAppend)
                    {
                        tmp.Append(" OR ");
                        isAppend = false;
                    }
                    tmp.Append(token.token);
                    isAppend = true;
                }
            }
            return tmp.ToString();
        }
    }
    public class KSYomiListList : List<KSYomiList>
    {
        /// <summary>
        /// Numbers the groups from 1 in list order, including empty groups, so the N in yomiN
        /// always matches the group's position. For example [[a,b],[c]] gives
        /// "yomi1=a,b&amp;yomi2=c", each token passed through urlenc.
        /// </summary>
        public string ToStringPHP()
        {
            StringBuilder tmp = new StringBuilder();
            int idx = 1;
            foreach (KSYomiList yomilist in this)
            {
                if (idx != 1) tmp.Append("&");
                tmp.Append(string.Format("yomi{0}={1}", idx, yomilist.ToStringPHP()));
                idx++;
            }
            return tmp.ToString();
        }

        /// <summary>
        /// Joins the non-empty group texts with " AND ", so [[a,b],[c]] reads "a OR b AND c".
        /// Groups whose text is empty are skipped without adding a separator.
        /// </summary>
        public override string ToString()
        {
            StringBuilder tmp = new StringBuilder();
            bool isAnd = false;
            foreach (KSYomiList yomilist in this)
            {
                if (yomilist.ToString().Length > 0)
                {
                    if (isAnd)
                    {
                        tmp.Append(" AND ");
                        isAnd = false;
                    }
                    tmp.Append(yomilist.ToString());
                    isAnd = true;
                }
            }
            return tmp.ToString();
        }

        /// <summary>
        /// Creates the first group on demand so that tokens before any "and" have a group to join.
        /// The token then always goes into the last group.
        /// </summary>
        public void addToken(KSYomi token)
        {
            if (this.Count == 0) this.Add(new KSYomiList());
            this[Count - 1].Add(token);
        }
    }
    /// <summary>
    /// Pairs a reading input with a TextBox. The list classes shown here read only edtYomi.
    /// </summary>
    public struct YomiItem
    {
        public KSTextInput edtYomi;
        public TextBox edtNum;
        public YomiItem(KSTextInput i, TextBox n)
        {
            edtYomi = i;
            edtNum = n;
        }
    }

    public class YomiList : List<YomiItem>
    {
        /// <summary>
        /// Adds a comma before every item after the first, even when the input is not valid.
        /// Positions therefore stay aligned: a valid "a", an invalid input and a valid "b" give
        /// "a,,b". For HAN_KANA and HAN_HIRA the text first goes through WakaUtil.daku2sei, and
        /// other search types send the text as typed.
        /// </summary>
        public string ToStringPHP(SEARCHTYPE type)
        {
            StringBuilder tmp = new StringBuilder();
            bool isFirst = true;
            foreach (YomiItem input in this)
            {

                if (!isFirst) tmp.Append(",");
                if (input.edtYomi.isValid())
                {
                    string text = input.edtYomi.Text;
                    switch (type)
                    {
                        case SEARCHTYPE.HAN_KANA:
                        case SEARCHTYPE.HAN_HIRA:
                            text = WakaUtil.daku2sei(text);
                            break;
                    }
                    tmp.Append(KSTextUtil.urlenc(text));
                }
                isFirst = false;
            }
            return tmp.ToString();
        }

        /// <summary>
        /// Joins the text of inputs that are both valid and non-empty with " OR ". Unlike
        /// ToStringPHP, skipped inputs leave no empty slot.
        /// </summary>
        public string ToStringSearchResult()
        {
            StringBuilder tmp = new StringBuilder();
            bool isAppend = false;
            foreach (YomiItem input in this)
            {
                if (input.edtYomi.isValid() && input.edtYomi.Text.Length > 0)
                {
                    if (isAppend)
                    {
                        tmp.Append(" OR ");
                        isAppend = false;
                    }
                    tmp.Append(input.edtYomi.Text);
                    isAppend = true;
                }
            }
            return tmp.ToString();
        }

    }
    public class YomiListList : List<YomiList>
    {
        /// <summary>
        /// Does a linear search by control Name across every group and returns the first match, or
        /// null when no input has that name.
        /// </summary>
        private KSTextInput getInput(string name)
        {
            foreach (YomiList yomilist in this)
            {
                foreach (YomiItem input in yomilist)
                {
                    if (input.edtYomi.Name == name) return input.edtYomi;
                }
            }
            return null;
        }
        /// <summary>
        /// Builds 5 groups of 5 newly created input pairs, 25 items in all, without taking any
        /// existing controls.
        /// </summary>
        public void initForTest()
        {
            for (int i = 1; i <= 5; i++)
            {
                YomiList grp = new YomiList();
                for (int n = 1 ; n <= 5; n++)
                {
                    grp.Add(new YomiItem(new KSTextInput(), new TextBox()));
                }
                Add(grp);
            }
        }

        /// <summary>
        /// Joins the group texts with " AND ", skipping groups that produce no text.
        /// </summary>
        public string ToStringSearchResult()
        {
            StringBuilder tmp = new StringBuilder();
            bool isAND = false;
            foreach (YomiList grp in this)
            {
                if (grp.ToStringSearchResult().Length > 0)
                {
                    if (isAND)
                    {
                        tmp.Append(" AND ");
                        isAND = false;
                    }
                    tmp.Append(grp.ToStringSearchResult());
                    isAND = true;
                }
            }
            return tmp.ToString();
        }

        /// <summary>
        /// Builds the same yomiN numbering as KSYomiListList.ToStringPHP, using each group's
        /// search-type-aware encoding.
        /// </summary>
        public string ToStringPHP(SEARCHTYPE searchType)
        {
            StringBuilder tmp = new StringBuilder();
            int idx = 1;
            foreach (YomiList yomilist in this)
            {
                if (idx != 1) tmp.Append("&");
                tmp.Append(string.Format("yomi{0}={1}", idx, yomilist.ToStringPHP(searchType)));
                idx++;
            }
            return tmp.ToString();
        }

        //iniグループに残す
        public void getIniGroupFromComp(ref IniGroup grp)
        {
            foreach (YomiList yomilist in this)
            {
                foreach (YomiItem input in yomilist)
                {
                    if (input.edtYomi.Text.Length > 0)
                    {
                        grp[input.edtYomi.Name] = input.edtYomi.Text;
                    }
                }
            }
        }

        /// <summary>
        /// YomiItem is a struct, so input is a copy, but edtYomi refers to the control itself, so
        /// setting Text clears the real input.
        /// </summary>
        public void clearInput()
        {
            foreach (YomiList yomilist in this)
            {
                foreach (YomiItem input in yomilist)
                {
                    input.edtYomi.Text = "";
                }
            }
        }

        /// <summary>
        /// Clears first so that inputs with no entry in grp end up empty rather than keeping their
        /// old text. Entries whose name matches no input are ignored.
        /// </summary>
        public void setValueFromIniGroup(IniGroup grp)
        {
            clearInput();
            foreach (IniItem item in grp.Items)
            {
                KSTextInput input = getInput(item.name);
                if (input != null) input.Text = item.value;
            }
        }
    }
    /// <summary>
    /// ToString returns only the title, so controls that display items through ToString show the
    /// category name.
    /// </summary>
    public struct ShiboriItem
    {
        public string title;
        public SHIBORITYPE type;
        public ShiboriItem(string t, SHIBORITYPE s)
        {
            title = t;
            type = s;
        }
        public override string ToString()
        {
            return title;
        }

        /// <summary>
        /// appTypes must not be empty: with no items the code reaches appTypes[0] and throws. If
        /// all is present, its list alone is used. Otherwise, with several apps, the
        /// result is the intersection in the order of the first app's list. For example kota
        /// [kashu, jidai, shubetu] with kosi [kosikajin, kashu, jidai] gives [kashu, jidai].
        /// </summary>
        public static List<SHIBORITYPE> GetShiboriTypeFromAppTypes(List<WTLogin.AppType> appTypes, SEARCHTYPE searchType = SEARCHTYPE.HAN_KANA)
        {
            List<SHIBORITYPE> rValue;
            if( appTypes.Any( m=> m == WTLogin.AppType.all))
            {
                rValue = GetShiboriTypeFromAppType(WTLogin.AppType.all, searchType);
            }
            else if( appTypes.Count == 1)
            {
                rValue = GetShiboriTypeFromAppType(appTypes[0], searchType);
            }
            else
            {
                List<SHIBORITYPE> common = new List<SHIBORITYPE>( GetShiboriTypeFromAppType(appTypes[0], searchType));
                // Each later app narrows common, and an app with no categories in common empties
                // it for good. For example koku with HAN_KANA, [kashu, kokuBunruiId,
                // kokuSakushaId, kokuShuttenId, kokuKatagakiId, jidai], followed by kosi gives
                // [kashu, jidai].
                foreach( WTLogin.AppType apptype in appTypes.Skip(1))
                {
                    List<SHIBORITYPE> appShiboriTypes = GetShiboriTypeFromAppType(apptype, searchType);
                    List<SHIBORITYPE> kept = new List<SHIBORITYPE>();
                    foreach( SHIBORITYPE item in common)
                    {
                        if( appShiboriTypes.Any( m=> m == item))
                        {
                            kept.Add(item);
                        }
                    }
                    common = kept;
                }
                rValue = common;
            }
            return rValue;

        }

        /// <summary>
        /// Callers receive the categories in the order they are added here. searchType only affects
        /// koku: any search type other than HAN_KANA leaves out the three extra koku categories,
        /// giving [kashu, kokuBunruiId, jidai]. An app type not listed throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public static List<SHIBORITYPE> GetShiboriTypeFromAppType( WTLogin.AppType appType, SEARCHTYPE searchType )
        {
            List<SHIBORITYPE> rValue = new List<SHIBORITYPE>();
            switch (appType)
            {
                case WTLogin.AppType.kota:
                    rValue.Add(SHIBORITYPE.kashu);
                    rValue.Add(SHIBORITYPE.jidai);
                    rValue.Add(SHIBORITYPE.shubetu);
                    break;
                case WTLogin.AppType.kosi:
                    rValue.Add(SHIBORITYPE.kosikajin);
                    rValue.Add(SHIBORITYPE.kashu);
                    rValue.Add(SHIBORITYPE.jidai);
                    break;
                case WTLogin.AppType.kshu:
                    rValue.Add(SHIBORITYPE.kashu);
                    rValue.Add(SHIBORITYPE.jidai);
                    rValue.Add(SHIBORITYPE.shubetu);
                    break;
                case WTLogin.AppType.renga:
                    rValue.Add(SHIBORITYPE.kashu);
                    rValue.Add(SHIBORITYPE.jidai);
                    rValue.Add(SHIBORITYPE.shubetu);
                    break;
                case WTLogin.AppType.koku:
                    rValue.Add(SHIBORITYPE.kashu);
                    rValue.Add(SHIBORITYPE.kokuBunruiId);
                    if( searchType == SEARCHTYPE.HAN_KANA)
                    {
                        rValue.Add(SHIBORITYPE.kokuSakushaId);  //『金』作者
                        rValue.Add(SHIBORITYPE.kokuShuttenId);   //『金』出典
                        rValue.Add(SHIBORITYPE.kokuKatagakiId); //『金』肩書
                    }
                    rValue.Add(SHIBORITYPE.jidai);
                    break;
                case WTLogin.AppType.all:
                    rValue.Add(SHIBORITYPE.kashu);
                    rValue.Add(SHIBORITYPE.jidai);
                    break;
                default:
                    throw new ArgumentOutOfRangeException("appType", appType, null);
            }

            return rValue;
        }

        /// <summary>
        /// Rebuilds the map on every call. It covers each of the eight categories that
        /// GetShiboriTypeFromAppType can return. Any other value makes the indexer throw
        /// KeyNotFoundException.
        /// </summary>
        public static string GetTitle(SHIBORITYPE item)
        {
            var lst = new Dictionary<SHIBORITYPE, string>() {{SHIBORITYPE.kashu, "作品名"},
                                                             {SHIBORITYPE.jidai, "時代"},
                                                             {SHIBORITYPE.shubetu, "作品種別"},
                                                             {SHIBORITYPE.kosikajin, "歌人"},
                                                             {SHIBORITYPE.kokuBunruiId, "分類" },
                                                             {SHIBORITYPE.kokuSakushaId, "作者" },
                                                             {SHIBORITYPE.kokuShuttenId, "出典" },
                                                             {SHIBORITYPE.kokuKatagakiId, "肩書" }};
            return lst[item];

        }
    }
    public class WakaHonbunPrintMulti
    {
        WakaLogger log_;
        public WakaHonbunPrintMulti(WakaLogger log)
        {
            log_ = log;
        }
        /// <summary>
        /// Shows one print dialog for the whole batch, with page selection turned off. Each path
        /// then gets its own WakaHonbunPrint, and each one is awaited before the next starts, so
        /// the files print one after another with the dialog's PrinterSettings. Cancelling disposes
        /// the dialog and prints nothing. An exception from ShowDialog only shows its message.
        /// </summary>
        public async Task openPrintDialogMulti(string fnt, float fontSize,
                                        List<string> pathlst,
                                        bool bNariyuki, int jizume, int tateYokoKeta,
                                        string gaijidir)
        {
            PrintDialog prtdlg = new PrintDialog();
            prtdlg.UseEXDialog = true;
            prtdlg.PrinterSettings = new PrinterSettings();
            prtdlg.PrinterSettings.MinimumPage = 1;
            prtdlg.PrinterSettings.FromPage = 1;
            prtdlg.AllowSomePages = false;
            try
            {
                if (prtdlg.ShowDialog() != DialogResult.OK)
                {
                    prtdlg.Dispose();
                    return;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                return;
            }
            foreach (var path in pathlst)
            {
                string fname = Path.GetFileNameWithoutExtension(path);
                // The story is passed as null because startPrintForMulti reads it from the path
                // before composing.
                WakaHonbunPrint printer = new WakaHonbunPrint(WTLogin.AppType.kota, null, fnt, fontSize,
                                                           bNariyuki, jizume, tateYokoKeta, gaijidir, log_);
                printer.FileName = fname;

                await printer.startPrintForMulti(prtdlg, path, gaijidir);
            }
            prtdlg.Dispose();
        }
    }
    /// <summary>
    /// Holds the composed lines and the page table that pd_PrintPage reads. startPrintForMulti or
    /// openPrintDialog must fill both before printing starts. curPage_ counts from 1 and is reset
    /// to 1 after the last page, so the same object can print again.
    /// </summary>
    public class WakaHonbunPrint
    {

        #region プライベート変数
        private string gaidir_;
        private string fnt_;
        private float hbnsz_;
        private WakaWaxLines linesPtr_;
        private WakaStory storyPtr_;
        private WTLogin.AppType appType_;
        private WakaLogger log_;
        private bool bNariyuki_;
        private int jizume_;
        private int tateYokoKeta_;
        private string fileName_;

        //印刷用データとして使用
        private int dansu_ = 2; //印刷段数
        private int curPage_ = 1; //現在印刷中のページ数
        private int sttPage_;
        private int endPage_;
        /// <summary>
        /// Each Pair stores the first and last line index of one page, both zero-based and
        /// inclusive. The list index is the page number minus 1.
        /// </summary>
        private List<Pair<int, int>> pagelst_ = new List<Pair<int, int>>();
        #endregion

        #region 印刷関数
        private float HONBUN_PRTSIZE_WEBTOSHO = WTLogin.HBN_FONTSIZE_PRINT;
        private float mg_top = 35;
        private float mg_btm = 30;
        /// <summary>
        /// Drawing uses these fields, while createPageListFromLines uses the MG_RIGHT and MG_LEFT
        /// constants directly. The fields start with the constants' values, so both calculations
        /// get the same text-area width.
        /// </summary>
        private float mg_rgt = MG_RIGHT;
        private float mg_lft = MG_LEFT;
        private const float MG_RIGHT = 50.0f;
        private const float MG_LEFT = 25.0f;

        #endregion
        #region コンストラクタ等
        /// <summary>
        /// Only stores the settings. Nothing is composed here, and storyPtr may be null when a
        /// later call loads the story.
        /// </summary>
        public WakaHonbunPrint(WTLogin.AppType appType, WakaStory storyPtr, 
                                string fnt,float hbnsz, bool bNariyuki, int jizume, int tateYokoKeta, string gaidir, WakaLogger log)
        {
            gaidir_ = gaidir;
            appType_ = appType;
            storyPtr_ = storyPtr;

            fnt_ = fnt;
            hbnsz_ = hbnsz;
            log_ = log;
            bNariyuki_ = bNariyuki;
            jizume_ = jizume;
            tateYokoKeta_ = tateYokoKeta;
        #endregion
        }

#region 印刷関連
        private WTLogin.AppType AppType
        {
            get { return appType_; }
        }

        private WakaHonbunDraw getDraw(Graphics g)
        {
            return new WakaHonbunDraw(g, 0, fnt_, hbnsz_, 0, gaidir_);
        }

        private float gyokanRate_ = WTLogin.PRT_GYOKANRATE;//行間のサイズ比
        public float GyokanRate
        {
            set { gyokanRate_ = value; }
        }
        //印刷段数
        public int Dansu
        {
            get { return dansu_; }
            set { dansu_ = value; }
        }

        /// <summary>
        /// Line pitch in points is font size times rate times the line's own Gyokan factor. For
        /// example a 10 pt font with rate 1.5 and Gyokan 1 gives 15 pt.
        /// </summary>
        private float getGyokanPT(float gyokanPtr)
        {
            return hbnsz_ * gyokanRate_ * gyokanPtr;
        }
        public string FileName
        {
            get { return fileName_; }
            set { fileName_ = value; }
        }

        /// <summary>
        /// In nariyuki mode the characters per column come from the page: text-area height divided
        /// by font size and column count, truncated, minus 2. For example an area 780 pt high with
        /// a 10 pt font and 2 columns gives 39 - 2 = 37. The result uses the dansu_ value at the
        /// time of the call, and very small pages can make it zero or negative.
        /// </summary>
        private int getJizume( Rectangle pageSize)
        {
            //簡易組版の場合はJizumeは使用しない。
            if( bNariyuki_)
            {
                float h = getHanmenHeightPT(pageSize);
                int tmpJizume = (int)(h / hbnsz_ / dansu_);
                tmpJizume -= 2;
                return tmpJizume;
            }
            else return jizume_;
        }

        /// <summary>
        /// The steps run in a fixed order. The document is bound to the dialog's settings, the
        /// story is read from path, jizume is derived from the default page bounds, the story is
        /// composed into lines, and the page table is built. Only after all of that does printing
        /// start, because pd_PrintPage reads linesPtr_ and pagelst_.
        /// </summary>
        public async Task startPrintForMulti(PrintDialog prtdlg, string path, string gaijidir)
        {
            PrintDocument pd = new PrintDocument();
            pd.PrinterSettings = prtdlg.PrinterSettings;
            prtdlg.Document = pd;
            pd.PrintPage += new PrintPageEventHandler(pd_PrintPage);
            pd.DocumentName = Path.GetFileNameWithoutExtension(path);

            bool isYomiMode = true;

            WakaStoryReader reader = new WakaStoryReader(isYomiMode, bNariyuki_, log_);
            await reader.startProcess(path, tateYokoKeta_);
            storyPtr_ = reader.WakaStory;

            // Page bounds are in hundredths of an inch, and both getJizume and
            // createPageListFromLines convert them to points.
            Rectangle pageSize = prtdlg.Document.DefaultPageSettings.Bounds;
            int jizume = getJizume(pageSize);
            WakaTextComposerBase comp = WakaTextComposerBase.createComposer(
                                        WTLogin.AppType.kota, jizume, bNariyuki_, gaijidir);
            comp.PrintMode = true;
            await comp.composeStory(hbnsz_, storyPtr_);
            linesPtr_ = comp.WaxLines;

            createPageListFromLines(prtdlg.Document.DefaultPageSettings);

            sttPage_ = prtdlg.PrinterSettings.FromPage;
            endPage_ = prtdlg.PrinterSettings.ToPage;
            // Print runs synchronously and raises PrintPage once per page. A file that composes to
            // no page is not printed.
            if (getPageCount() > 0) pd.Print();
            pd.Dispose();
        }

        private int getPageCount()
        {
            return pagelst_.Count;
        }

        /// <summary>
        /// Subtracts the top and bottom margins from the page height in points. The existing
        /// comment notes the hundredths-of-an-inch input.
        /// </summary>
        private float getHanmenHeightPT(Rectangle pageSize)
        {
            //1/100インチをptにする
            float pageHeight = WakaHonbunDraw.inch2pt((float)(pageSize.Height) / 100);
            return pageHeight - (mg_top + mg_btm);
        }

        /// <summary>
        /// Runs once per page during Print. It draws the header, moves the origin to the text
        /// area's top-right corner, then draws this page's lines, starting a new column each time
        /// the accumulated pitch passes the text-area width.
        /// </summary>
        private void pd_PrintPage(object sender, PrintPageEventArgs e)
        {
            System.Console.WriteLine("WWTextView pd_PrintPage 1 curpage={0} from{1} to={2} dansu={3}", curPage_,
                              e.PageSettings.PrinterSettings.FromPage,
                              e.PageSettings.PrinterSettings.ToPage,
                              dansu_);
            // With a SomePages range, curPage_ advances without drawing until it reaches FromPage.
            // openPrintDialog sets curPage_ to FromPage beforehand, so that path starts drawing
            // right away.
            if (e.PageSettings.PrinterSettings.PrintRange == System.Drawing.Printing.PrintRange.SomePages &&
                curPage_ < e.PageSettings.PrinterSettings.FromPage)
            {
                e.HasMorePages = true;
                curPage_++;
                return;
            }
            PageSettings pg = e.PageSettings;
            Rectangle pageSize = pg.Bounds;//印刷可能領域
            System.Drawing.Graphics g = e.Graphics;
            g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
            // Points are set as the unit so that the margins, the inch2pt sizes and the line pitch
            // all share one unit.
            g.PageUnit = System.Drawing.GraphicsUnit.Point;

            float pageWidth = WakaHonbunDraw.inch2pt((float)(pageSize.Width) / 100);
            float hanmenWidth = pageWidth - (mg_rgt + mg_lft);
            float hanmenHeight = getHanmenHeightPT(pageSize);

            float titleY = 5;
            drawPageTitle(g, mg_lft, titleY, curPage_, getPageCount());
            drawCopyRight(g, mg_lft + hanmenWidth, titleY);

            // After this translation, x = 0 is the right edge of the text area (page width minus
            // right margin) and y = 0 is the top margin.
            g.TranslateTransform(mg_lft + hanmenWidth, mg_top);
            float y = 0;
            int idanNo = 1;

            int sttLine, endLine;
            // Looks up the page's line range in pagelst_, at index curPage_ - 1.
            getPageRangeFromPageList(curPage_ - 1, out sttLine, out endLine);
            for (int i = sttLine ; i <= endLine; i++)
            {
                if (linesPtr_.Count <= i) break;
                // Gives each line the height of one column, the text-area height divided by
                // dansu_.
                linesPtr_[i].DanTopY = (hanmenHeight / dansu_);
                linesPtr_[i].draw(g, fnt_, -y, false, 0, 0, gaidir_);

                float yLen = getGyokanPT(linesPtr_[i].Gyokan);
                y += yLen;
                if (hanmenWidth < y)
                {
                    if (idanNo == dansu_)
                    {
                        break;
                    }
                    y = 0;

                    g.TranslateTransform(0, hanmenHeight / dansu_);
                    idanNo++;
                }
            }
            //pagepaint完了
            //次のページありますか？
            if (getPageCount() <= curPage_ ||
                (e.PageSettings.PrinterSettings.PrintRange == System.Drawing.Printing.PrintRange.SomePages &&
                e.PageSettings.PrinterSettings.ToPage <= curPage_))
            {
                e.HasMorePages = false;
                curPage_ = 1;
            }
            else
            {
                e.HasMorePages = true;
                curPage_++;
            }
        }

        /// <summary>
        /// Prints with the WTLogin print font size, under the document name "webtosho".
        /// </summary>
        public void openPrintDialog_obsolete(string gaijidir)
        {
            openPrintDialog(HONBUN_PRTSIZE_WEBTOSHO, "webtosho", gaijidir);
        }
        /// <summary>
        /// Composing happens before the dialog opens, so the page count can bound the selectable
        /// range. Layout uses the document's default page settings at this point. Zero pages
        /// shows a message and prints nothing.
        /// </summary>
        public async void openPrintDialog(float hbnsz, string docname, string gaijidir)
        {

            PrintDocument pd = new PrintDocument();
            pd.PrintPage += new PrintPageEventHandler(pd_PrintPage);
            pd.DocumentName = Path.GetFileNameWithoutExtension(docname);

            PrintDialog prtdlg = new PrintDialog();
            prtdlg.UseEXDialog = true;
            prtdlg.PrinterSettings = new PrinterSettings();
            prtdlg.Document = pd;


            Rectangle pageSize = prtdlg.Document.DefaultPageSettings.Bounds;

            int jizume = getJizume(pageSize);
            WakaTextComposerBase comp = WakaTextComposerBase.createComposer(
                                        WTLogin.AppType.kota, jizume, bNariyuki_, gaijidir);
            comp.PrintMode = true;
            // Composition uses the hbnsz argument, while getJizume and the line pitch use the
            // constructor's hbnsz_.
            await comp.composeStory(hbnsz, storyPtr_);
            linesPtr_ = comp.WaxLines;

            System.Console.WriteLine("WWTextView openPrintDialog 3 prtdlg.Document = pd");
            createPageListFromLines(prtdlg.Document.DefaultPageSettings);
            System.Console.WriteLine("WWTextView openPrintDialog 3b page.count={0}",
                         getPageCount());
            if (!(getPageCount() > 0))
            {
                MessageBox.Show("ページ数が０");
                prtdlg.Dispose();
                pd.Dispose();
                return;
            }

            // The dialog's selectable range is limited to the composed page count, with the full
            // range selected by default.
            prtdlg.PrinterSettings.MaximumPage = getPageCount();
            prtdlg.PrinterSettings.MinimumPage = 1;
            prtdlg.PrinterSettings.FromPage = 1;
            prtdlg.PrinterSettings.ToPage = getPageCount();
            prtdlg.AllowSomePages = true;
            if (prtdlg.ShowDialog() == DialogResult.OK)
            {
                sttPage_ = prtdlg.PrinterSettings.FromPage;
                // Starting at FromPage means pd_PrintPage draws the chosen first page directly.
                // With FromPage 1, curPage_ keeps its current value, which is 1 after any finished
                // run.
                if (prtdlg.PrinterSettings.FromPage > 1)
                {
                    //印刷開始ページを変更したので,最初に描画しないといけないページを特定する
                    curPage_ = prtdlg.PrinterSettings.FromPage;
                }
                endPage_ = prtdlg.PrinterSettings.ToPage;
                pd.Print();
            }
            prtdlg.Dispose();
            pd.Dispose();
        }

        /// <summary>
        /// Draws a header such as "Page:3/10 " in a 9 pt font, inside a 1000 × 100 box at the given
        /// point.
        /// </summary>
        private void drawPageTitle(System.Drawing.Graphics g, float x, float y, int page, int pagenum)
        {
            System.Drawing.Font fnt = new System.Drawing.Font("ＭＳ 明朝", 9f);
            System.Drawing.RectangleF rc = new System.Drawing.RectangleF(x, y, 1000, 100);
            string txt = string.Format("Page:{0}/{1} ", page, pagenum);

            g.DrawString(txt, fnt, System.Drawing.Brushes.Black, rc);
            fnt.Dispose();
        }

        public string CopyRightText
        {
            get { return copyrights_; }
            set { copyrights_ = value; }
        }

        /// <summary>
        /// Far alignment at a point makes the text end at x, so the notice is right-aligned with
        /// the text area's right edge. A null or empty text draws nothing.
        /// </summary>
        private void drawCopyRight(System.Drawing.Graphics g, float x, float y)
        {
            System.Console.WriteLine("wakahonbunprint copyright 1 x,y={0},{1} buf={2}", x, y, CopyRightText);
            if (CopyRightText != null && CopyRightText.Length > 0)
            {
                System.Drawing.Font fnt = new System.Drawing.Font("ＭＳ 明朝", 9f);
                System.Drawing.StringFormat sf = new System.Drawing.StringFormat();
                sf.Alignment = System.Drawing.StringAlignment.Far;
                PointF pt = new PointF(x, y);

                g.DrawString(CopyRightText, fnt, System.Drawing.Brushes.Black, pt, sf);
                fnt.Dispose();
            }
        }
        private string copyrights_;
                
        private void getPageRangeFromPageList(int pageIndex, out int sttLine, out int endLine)
        {
            sttLine = pagelst_[pageIndex].One;
            endLine = pagelst_[pageIndex].Two;
        }

        //印刷時にページが何ページになるか調べる。
        //同時にpagelst_にpageのstt,end行を保存しておく
        private void createPageListFromLines(PageSettings pg)
        {
            System.Console.WriteLine("wakahonbunprt createPageListFromLines 1");
            WakaWaxLines lines = linesPtr_;
            if (pagelst_.Count > 0) pagelst_.Clear();
            Rectangle pageSize = pg.Bounds; //印刷可能領域
            float pageWidth = WakaHonbunDraw.inch2pt(pageSize.Width / 100f);
            float hanmenWidth = (pageWidth - (MG_RIGHT + MG_LEFT));

            System.Console.WriteLine("wakahonbunprt createPageListFromLines 2 page.w={0} hanmen.w={1}",
                pageWidth, hanmenWidth);

            int sttPage = 0;
            int danNo = 1;
            float y = 0;
            for (int i = 0; i < lines.Count; i++)
            {
                y += getGyokanPT(lines[i].Gyokan);
                if (hanmenWidth < y)
                {
                    if (danNo == Dansu) //最後の段だったらページ終了
                    {
                        pagelst_.Add(new Pair<int, int>(sttPage, i));
                        danNo = 1;
                        sttPage = i + 1;
                    }
                    else //違うページだったらdanNo を増やして　次へ
                    {
                        danNo++;
                    }
                    y = 0;
                }
            }
            //ページ分け残りの処理
            if (sttPage < lines.Count)
            {
                pagelst_.Add(new Pair<int, int>(sttPage, lines.Count - 1));
            }
            System.Console.WriteLine("wakahonbunprt createPageListFromLines z page.count={0}", pagelst_.Count);
        }
#endregion
    }


    public class W2HaikuUtil
    {
        WakaLogger log_;
        public W2HaikuUtil(WakaLogger log)
        {
            log_ = log;
        }
        /// <summary>
        /// Downloads the CSV as UTF-8 text, writes it to a temp path and parses it into lst. The
        /// old temp file is deleted first, so the existence check reflects this download. Download
        /// and parse errors propagate to the caller.
        /// </summary>
        public void CreateHaikuTreeFromShiboriType(string fname, bool bMushiHanrei, ref W2HaikuTreeList lst)
        {
            string url = WTLoginUtil.GetKokuTreeUri(fname + ".csv");

            string tmpfile = WakaUtil.getTempPath();
            if (File.Exists(tmpfile)) File.Delete(tmpfile);

            WebClient wc = new WebClient();
            wc.Encoding = Encoding.UTF8;
            string text = wc.DownloadString(url);
            WakaUtil.writeTextToPath(text, tmpfile);

            if (!File.Exists(tmpfile))
            {
                throw new Exception("ファイルがありません " + tmpfile);
            }

            W2HaikuTreeReader reader = new W2HaikuTreeReader(log_);
            reader.readFile(tmpfile, bMushiHanrei, ref lst);
        }
        /// <summary>
        /// Rebuilds the hierarchy from a flat list with levels. Level 0 is a root, one level deeper
        /// is a child of the previous node, the same level is a sibling, and one level up attaches
        /// to the grandparent. Any other step throws. The first item must be level 0, because
        /// current starts as null.
        /// </summary>
        public void viewTreeFromHaikuTreeList(W2HaikuTreeList lst, TreeView tree)
        {
            TreeNode current = null; int olevel = 0;
            foreach (W2HaikuItem item in lst)
            {
                TreeNode node = new TreeNode(item.title);
                node.Tag = item;

                if (item.level == 0)
                {
                    tree.Nodes.Add(node);
                }
                else if (item.level == (olevel + 1)) //子供
                {
                    current.Nodes.Add(node);
                }
                else if (item.level == olevel) //兄弟
                {
                    current.Parent.Nodes.Add(node);
                }
                else if (item.level == (olevel - 1)) //兄弟
                {
                    current.Parent.Parent.Nodes.Add(node);
                }
                else
                {
                    throw new Exception(string.Format("Levelが違う??? level={0} title={1}", item.level, item.title));
                }
                olevel = item.level;
                current = node;
            }
        }

        /// <summary>
        /// Follows the same download, temp-file and parse sequence as
        /// CreateHaikuTreeFromShiboriType, using the person-list reader.
        /// </summary>
        public void CreateHitoTreeFromCSVName(string csvname, ref W2TreeList lst)
        {
            string url = WTLoginUtil.GetKokuTreeUri(csvname + ".csv");

            string tmpfile = WakaUtil.getTempPath();
            if (File.Exists(tmpfile)) File.Delete(tmpfile);

            WebClient wc = new WebClient();
            wc.Encoding = Encoding.UTF8;
            string text = wc.DownloadString(url);
            WakaUtil.writeTextToPath(text, tmpfile);

            if (!File.Exists(tmpfile))
            {
                throw new Exception("ファイルがありません " + tmpfile);
            }

            W2TreeListReader reader = new W2TreeListReader(log_);
            reader.readFile(tmpfile, ref lst);
        }
        /// <summary>
        /// Groups names under a parent node named after their first character. A new parent is
        /// opened whenever that character differs from the previous parent's, so only runs of
        /// adjacent names share one parent. Each name's children are added one level below it, and
        /// Tags hold ids.
        /// </summary>
        public void viewHitoTreeList(W2TreeList lst, TreeView tree)
        {
            tree.BeginUpdate();
            if (tree.Nodes.Count > 0) tree.Nodes.Clear();
            TreeNode parent = null;
            foreach (var item in lst)
            {
                // Skips empty names and a single ideographic space before Substring(0, 1), which
                // needs at least one character.
                if (item.name.Length == 0 || item.name == "　") continue;

                if (parent == null || parent.Text.Substring(0, 1) != item.name.Substring(0, 1))
                {
                    parent = new TreeNode(item.name.Substring(0, 1));
                    tree.Nodes.Add(parent);
                }
                TreeNode node = new TreeNode(item.name);
                node.Tag = item.id;
                parent.Nodes.Add(node);

                if (item.getChildList() != null)
                {
                    foreach (var child in item.getChildList())
                    {
                        TreeNode node2 = new TreeNode(child.name);
                        node2.Tag = child.id;
                        node.Nodes.Add(node2);
                    }
                }
            }
            tree.EndUpdate();
        }
    }
}
