/*
 * A WinForms text box for search input, plus a helper that asks a server how many entries match a
 * reading and writes the answer into that box. The context menu is built once in the constructor.
 * Each time it pops up, its check marks and enabled states are worked out again from the current
 * text and search type, and the text itself is rewritten through KSTextUtil. Whether input is
 * enabled is stored as the box's background color. It is saved to the registry, with the text,
 * through readReg and writeReg. History entries are kept after a fixed run of base menu items.
 * SearchYomi shows a waiting label first and then the count, both through setText, which is safe
 * to call from a worker thread.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using waka.lib.Models;
using System.Drawing;
using wakamoji.lib.Forms;
using System.Net;
using waka.lib.kjlib;
using wakalib.login.Models;
using waka.gui.lib.Models;
using waka.gui.lib.Forms;

namespace waka.gui.lib.Controls
{
    /// <summary>
    /// Holds the parameters for one count query and the box that shows its result; the two count
    /// methods differ in endpoint, parameters and response format.
    /// </summary>
    public class SearchYomi
    {
        Control parent_;
        SEARCHTYPE searchType_;
        string yomi_;
        KSTextInput tb_;

        /// <summary>
        /// Appended to the query string as it is, so any parameters it carries need their own
        /// leading '&amp;' and must already be URL-encoded.
        /// </summary>
        string opturl_;

        /// <summary>
        /// Appended right after opturl_, with the same formatting rule; only countYomiKu sends it.
        /// </summary>
        string optgoi_;

        public SearchYomi(Control parent, SEARCHTYPE searchType, string yomi, KSTextInput tb, string opts, string optgoi)
        {
            parent_ = parent;
            searchType_ = searchType;
            yomi_ = yomi;
            tb_ = tb;
            opturl_ = opts;
            optgoi_ = optgoi;
        }

        /// <summary>
        /// Blocks the calling thread until the whole response is read. Expects XML whose root is
        /// named waka and carries an integer count attribute, so &lt;waka count="12"/&gt; returns
        /// 12. A non-success HTTP status throws from EnsureSuccessStatusCode; any other mismatch
        /// reaches the generic exception below.
        /// </summary>
        public static int GetCountFromUrl(string url)
        {

            // A new client is created and disposed on every call.
            using (System.Net.Http.HttpClient client = new System.Net.Http.HttpClient())
            {
                var response = client.GetAsync(url).GetAwaiter().GetResult();
                response.EnsureSuccessStatusCode();
                string xmlResponse = response.Content.ReadAsStringAsync().GetAwaiter().GetResult();

                System.Xml.Linq.XDocument xdoc = System.Xml.Linq.XDocument.Parse(xmlResponse);

                System.Xml.Linq.XElement rootElement = xdoc.Root;
                System.Xml.Linq.XAttribute countAttribute = rootElement.Attribute("count");

                if (rootElement != null && rootElement.Name == "waka")
                {
                    if (countAttribute != null)
                    {
                        if (int.TryParse(countAttribute.Value, out int count))
                        {
                            return count;
                        }
                    }
                }
            }
            // Reached when the root has another name, the attribute is absent, or its value does
            // not parse as an int.
            throw new Exception("Failed to get count from XML.");
        }
        /// <summary>
        /// Builds the function URL in this order: searchType, encoded reading, main app type, the
        /// two option strings, then the key as code. The box shows the waiting label until the
        /// count arrives. If the request or parse throws, the exception propagates and the label
        /// stays in the box.
        /// </summary>
        public void countYomiKu()
        {
            WakaKankyo kan = WakaKankyoUtil.get();
            string url = kan.FunctionUrl;
            string key = kan.FunctionKey;
            tb_.setText("検索中");
            string searchUrl = "";
            string func = "CountYomi";
            searchUrl = url + func + "?searchType=" + searchType_.ToString();
            searchUrl = searchUrl + "&yomi=" + KSTextUtil.urlenc(yomi_);
            searchUrl = searchUrl + "&mainapp=" + AppInfo.MainAppType.ToString(); //global appだが使うか分からないので取っておく
            searchUrl = searchUrl + opturl_;
            searchUrl = searchUrl + optgoi_;
            searchUrl = searchUrl + "&code=" + key;
            // Synchronous network call; on the UI thread it freezes the form until the reply
            // comes.
            int count = GetCountFromUrl(searchUrl);
            tb_.setText(count.ToString());
        }

        /// <summary>
        /// Queries a PHP endpoint under TargetURL with the DB name and session ID, and reads
        /// "count" from the returned content list rather than from XML.
        /// </summary>
        public void countYomiRenku()
        {
            tb_.setText("検索中");
            WakaKankyo kan = WakaKankyoUtil.get();
            string searchUrl = kan.TargetURL + "count_yomi_renku.php";
            searchUrl = searchUrl + "?dbname=" + kan.DBName;
            searchUrl = searchUrl + opturl_;
            // Here opturl_ comes before yomi, and the reading goes through daku2sei before
            // encoding, unlike countYomiKu.
            searchUrl = searchUrl + "&yomi=" + KSTextUtil.urlenc(WakaUtil.daku2sei(yomi_));
            var login = new WTLoginUtil();
            WTContentList list = login.getContentListFromURLGet(searchUrl, kan.SessID);
            int count = 0;
            // A missing or non-numeric count leaves count at 0, so the box shows 0 rather than an
            // error.
            int.TryParse(list["count"], out count);
            tb_.setText(count.ToString());
        }

    }
    public class KSTextInput : System.Windows.Forms.TextBox
    {

        MenuItem inputEnableMenu_;

        MenuItem bubunMenu_;
        MenuItem kouhoMenu_;
        MenuItem kanzenMenu_;
        MenuItem zenpoMenu_;
        MenuItem sanshoMenu_;
        MenuItem mojipadMenu_;

        /// <summary>
        /// Index where history entries begin; it is fixed at the end of initMenu, and
        /// updateRecentHistory removes every item at or after it.
        /// </summary>
        int baseMenuItemCount_;

        ContextMenu menu_ = new ContextMenu();

        SEARCHTYPE searchType_ = SEARCHTYPE.SEARCH_KU;
        bool isSearchHonbun_ = false;

        WakaUtil.PADTYPE padType_ = WakaUtil.PADTYPE.KANJI;

        /// <summary>
        /// Created on the first showMojipad call and reused after that.
        /// </summary>
        FormMojiPad mojiPad_;

        ToolTip toolTip_ = new ToolTip();

        /// <summary>
        /// Set in InitializeComponent; Dispose checks it before unsubscribing from the font event.
        /// </summary>
        System.ComponentModel.IContainer components = null;

        ContextMenu ConMenu
        {
            get
            {
                return this.menu_;
            }
            set
            {
                this.menu_ = value;
            }
        }

        public SEARCHTYPE SearchType
        {
            get
            {
                return this.searchType_;
            }
            set
            {
                this.searchType_ = value;
            }
        }

        public bool IsSearchHonbun
        {
            get
            {
                return this.isSearchHonbun_;
            }
            set
            {
                this.isSearchHonbun_ = value;
            }
        }

        MenuItem InputEnableMenu
        {
            get
            {
                return this.inputEnableMenu_;
            }
            set
            {
                this.inputEnableMenu_ = value;
            }
        }

        public WakaUtil.PADTYPE PadType
        {
            get
            {
                return this.padType_;
            }
            set
            {
                this.padType_ = value;
            }
        }

        /// <summary>
        /// Only the four match-type items; the sansho and mojipad items are left out, so the enable
        /// and check loops do not touch them. Array order does not matter because matching uses
        /// each item's Tag.
        /// </summary>
        MenuItem[] getMenuTable()
        {
            return new MenuItem[] { this.bubunMenu_, kouhoMenu_, kanzenMenu_, zenpoMenu_ };
        }

        int BaseMenuItemCount
        {
            get
            {
                return this.baseMenuItemCount_;
            }
            set
            {
                this.baseMenuItemCount_ = value;
            }
        }

        /// <summary>
        /// The IME defaults to Hiragana unless the environment turns it off. The menu must be
        /// filled before it is assigned and before the Popup handler can run.
        /// </summary>
        public KSTextInput()
        {
            // Windows フォーム デザイナ サポートに必要です。
            InitializeComponent();

            WakaKankyo kan = WakaKankyoUtil.get();
            if (kan.IsImeKanaOff == false)
            {
                this.ImeMode = System.Windows.Forms.ImeMode.Hiragana;
            }
            initMenu();
            this.ContextMenu = menu_;
            menu_.Popup += new System.EventHandler(this.menuPopupEvent);
            // Subscribes to a shared environment object, which then holds a reference to this box
            // until Dispose removes the handler.
            kan.EventFontChange += new OnFontChange(EventFontChange);

        }

        void EventFontChange(object sender, EventArgs e)
        {
            setViewFontName();
        }

        public void setViewFontName()
        {
            // Keeps the current point size and swaps only the family, taken from the environment.
            this.Font = new System.Drawing.Font(WakaKankyoUtil.get().FontName, this.Font.Size);
        }

        /// <summary>
        /// Clears all four checks, then checks the one item whose Tag equals the type parsed from
        /// the text; the break means at most one is checked. In Yomi mode all four are disabled.
        /// </summary>
        void updateJokenMenu()
        {
            MenuItem[] table = getMenuTable();
            foreach (var m in table)
            {
                m.Checked = false;
            }
            KSTextUtil.TYPE type;
            type = KSTextUtil.getTypeFromText(this.Text);
            foreach (var m in table)
            {
                if ((KSTextUtil.TYPE)m.Tag == type)
                {
                    m.Checked = true;
                    break;
                }
            }

            KSTextUtil.MODE mode;
            mode = KSTextUtil.getModeFromText(this.Text);
            bool kanjiEnable = true;
            if (mode == KSTextUtil.MODE.Yomi)
                kanjiEnable = false;
            foreach (var m in table)
            {
                m.Enabled = kanjiEnable;
            }
        }

        void updateModeMenu()
        {
        }
        void updateIchiMenu()
        {
        }

        /// <summary>
        /// Runs after updateJokenMenu in the popup handler, so its Enabled value for the four items
        /// is the one that remains. They are off for SEARCH_KAMI, and for SEARCH_SIMO when
        /// IsSearchHonbun is true; otherwise they are on, even in Yomi mode.
        /// </summary>
        void initBubunMenuEnable()
        {
            bool bubun = true;
            if (SearchType == SEARCHTYPE.SEARCH_KAMI)
            {
                bubun = false;
            }
            else if (SearchType == SEARCHTYPE.SEARCH_SIMO)
            {
                if (this.IsSearchHonbun == true)
                    bubun = false;
            }
            MenuItem[] table = getMenuTable();
            foreach (var i in table)
            {
                i.Enabled = bubun;
            }
            if (SearchType == SEARCHTYPE.SEARCH_KAMI)
            {
                this.sanshoMenu_.Enabled = false;
            }

        }

        /// <summary>
        /// Order matters: later steps overwrite the Enabled flags set by earlier ones.
        /// </summary>
        void menuPopupEvent(Object sender, EventArgs e)
        {
            updateEnableMenu();
            updateJokenMenu();
            initBubunMenuEnable();
            updateModeMenu();
            updateIchiMenu();
        }

        /// <summary>
        /// Like changeType and changeMode, replaces the whole Text with KSTextUtil's rewritten
        /// string, so only that one condition changes.
        /// </summary>
        void changeIchi(int ichi)
        {
            this.Text = KSTextUtil.getIchiText(this.Text, ichi);
        }
        void changeType(KSTextUtil.TYPE type)
        {
            this.Text = KSTextUtil.getTypeText(this.Text, type);
        }
        void changeMode(KSTextUtil.MODE mode)
        {
            this.Text = KSTextUtil.getModeText(this.Text, mode);
        }

        protected void onClickCopy(Object s, EventArgs e)
        {
            this.Copy();
        }
        protected void onClickPaste(Object s, EventArgs e)
        {
            this.Paste();
        }
        protected void onClickClear(Object s, EventArgs e)
        {
            this.Text = "";
        }

        /// <summary>
        /// One handler serves all four type items and tells them apart by reference.
        /// </summary>
        protected void onClickBubun(Object s, EventArgs e)
        {
            MenuItem item = (MenuItem)s;
            if (item == this.bubunMenu_) changeType(KSTextUtil.TYPE.Bubun);
            if (item == this.zenpoMenu_) changeType(KSTextUtil.TYPE.Zenpo);
            if (item == this.kouhoMenu_) changeType(KSTextUtil.TYPE.Kouho);
            if (item == this.kanzenMenu_) changeType(KSTextUtil.TYPE.Kanzen);
        }

        protected void onClickKanji(Object s, EventArgs e)
        {
            changeMode(KSTextUtil.MODE.Yomi);
        }

        /// <summary>
        /// The item's Tag must hold a boxed int, or the unboxing cast throws.
        /// </summary>
        protected void onClickIchi(Object s, EventArgs e)
        {
            MenuItem item = (MenuItem)s;
            changeIchi((int)item.Tag);
        }

        protected void onClickYomiSearch(Object s, EventArgs e)
        {
        }

        /// <summary>
        /// History items put their own label into the box.
        /// </summary>
        protected void onClickHistoryText(Object s, EventArgs e)
        {
            MenuItem item = (MenuItem)s;
            this.Text = item.Text;
        }

        /// <summary>
        /// No separate flag exists: the getter compares BackColor with the Window color, so any
        /// other code that sets BackColor changes this value.
        /// </summary>
        public bool InputEnabled
        {
            get
            {
                if (this.BackColor == ColorEnable) return true;
                else return false;
            }
            set
            {
                if (value) this.BackColor = ColorEnable;
                else this.BackColor = ColorDisable;
            }
        }
        Color ColorEnable
        {
            get
            {
                return Color.FromKnownColor(KnownColor.Window);
            }
        }
        Color ColorDisable
        {
            get
            {
                return Color.FromKnownColor(KnownColor.InactiveCaption);
            }
        }
        /// <summary>
        /// True only when there is at least one character and input is enabled.
        /// </summary>
        public bool isValid()
        {
            if (this.Text.Length > 0 && InputEnabled == true)
            {
                return true;
            }
            else
                return false;
        }


        /// <summary>
        /// Flips the state and relabels the clicked item with the same two labels that
        /// updateEnableMenu uses.
        /// </summary>
        protected void onClickEnable(Object s, EventArgs e)
        {
            MenuItem item = (MenuItem)s;
            InputEnabled = !InputEnabled;
            if (InputEnabled)
                item.Text = "無効にする";
            else
                item.Text = "有効にする";

        }
        /// <summary>
        /// First removes every item past the base count, so an empty list just clears the history.
        /// It then adds at most 10 entries, walking from the end of the list, so the newest entry
        /// comes first. With 15 entries, list[14] down to list[5] are added.
        /// </summary>
        public void updateRecentHistory(List<string> list)
        {
            while (true)
            {
                if (this.ConMenu.MenuItems.Count > BaseMenuItemCount)
                {
                    this.ConMenu.MenuItems.RemoveAt(BaseMenuItemCount);
                }
                else
                {
                    break;
                }
            }
            int max = 10;
            for (int i = list.Count - 1; i >= 0; i--)
            {
                if (max == 0) return;
                this.ConMenu.MenuItems.Add(new MenuItem(list[i], new System.EventHandler(this.onClickHistoryText)));
                max--;
            }
        }

        /// <summary>
        /// Puts the text through daku2sei and builds a ku lookup URL from a FormSanshoItem. It then
        /// makes a blocking GET and returns the number of entries parsed from the stream, not a
        /// count field sent by the server.
        /// </summary>
        int getCountKu(string buf, WTLogin.AppType appType)
        {
            System.Console.WriteLine("textinput getcountku 1 buf={0}");
            buf = WakaUtil.daku2sei(buf);
            System.Console.WriteLine("textinput getcountku 2 dakudel buf={0}");
            var kan = WakaKankyoUtil.get();
            var sansho = new FormSanshoItem("句の参照", SHIBORITYPE.ku, "GetOptKuList",
                "&yomi=" + buf,
                "yomi", false);
            string url = kan.getURLFromFormSanshoItem(sansho, new List<WTLogin.AppType> { appType });
            var req = WebRequest.Create(url) as HttpWebRequest;
            req.Method = "GET";
            var stream = req.GetResponse().GetResponseStream();
            var list = new WTContentList();
            WakaUtil.CreateContentListFromStream(stream, false, ref list);
            return list.Count;

        }

        /// <summary>
        /// Empty text only shows a two-second tooltip. Otherwise the yomi part of the text goes
        /// through removeSujiFromText and daku2sei, and nothing happens if the result is empty. A
        /// zero count shows a tooltip. Otherwise the dialog opens, and on OK its result gets the
        /// current mode, type and position applied again, in that order, so the existing conditions
        /// survive the new text.
        /// </summary>
        public void showSanshoForm()
        {
            var appType = WTLogin.AppType.SA_SANSHO;
            if (this.Text.Length == 0)
            {
                toolTip_.Show("１文字以上入力してください", this, 2000);
                return;
            }

            string yomi = pelvodex.kihon.StringExtensions.removeSujiFromText(waka.lib.Models.KSTextUtil.getYomiText(this.Text));
            yomi = WakaUtil.daku2sei(yomi);
            Console.WriteLine("TextInput showSanshoForm 1 yomi={0}", yomi);
            if (yomi.Length > 0)
            {
                int count = getCountKu(yomi, appType);
                if (count == 0)
                {
                    toolTip_.Show("参照する句はありません", this, 2000);
                }
                else
                {
                    FormSansho form = new FormSansho(SHIBORITYPE.ku, new List<WTLogin.AppType> { appType }, yomi);
                    if (form.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    {
                        KSTextUtil.TYPE type = KSTextUtil.getTypeFromText(this.Text);
                        KSTextUtil.MODE mode = KSTextUtil.getModeFromText(this.Text);
                        int ichi = KSTextUtil.getIchiFromText(this.Text);
                        string withMode = KSTextUtil.getModeText(form.ResultText, mode);
                        string withType = KSTextUtil.getTypeText(withMode, type);
                        string withIchi = KSTextUtil.getIchiText(withType, ichi);

                        this.Text = withIchi;
                    }
                    // Disposed whether or not the dialog returned OK.
                    form.Dispose();
                }
            }



        }
        protected void onClickSansho(Object s, EventArgs e)
        {
            showSanshoForm();
        }

        FormMojiPad MojiPad
        {
            get
            {
                return this.mojiPad_;
            }
            set
            {
                this.mojiPad_ = value;
            }
        }
        /// <summary>
        /// On the first call, creates the pad, reads its registry settings, downloads the KANJI pad
        /// data to the temp path, loads it, and hides two panels. Later calls reuse that instance.
        /// </summary>
        void showMojipad()
        {
            if (MojiPad == null)
            {
                MojiPad = new FormMojiPad();
                MojiPad.readReg(false);
                string path = WakaUtil.getTempPath();
                WakaUtil.downloadPadPath(WakaUtil.PADTYPE.KANJI, path);
                MojiPad.readGaijiPath(path);


                MojiPad.VisiblePanelPath = false;
                MojiPad.VisibleSplitVert = false;

            }
            // Set on every call so the pad always writes into the box that last opened it.
            MojiPad.TargetEdit = this;
            MojiPad.Show();
            MojiPad.BringToFront();

        }

        protected void onClickMojipad(Object s, EventArgs e)
        {
            showMojipad();
        }

        /// <summary>
        /// Builds the menu: edit items, a separator, the four type items tagged with their TYPE, a
        /// separator, sansho, mojipad, the enable toggle and a trailing separator. The count is
        /// recorded last, so history always follows that final separator.
        /// </summary>
        void initMenu()
        {
            this.ConMenu.MenuItems.Add(new MenuItem("コピー", new System.EventHandler(this.onClickCopy)));
            this.ConMenu.MenuItems.Add(new MenuItem("貼り付け", new System.EventHandler(this.onClickPaste)));
            this.ConMenu.MenuItems.Add(new MenuItem("クリア", new System.EventHandler(this.onClickClear)));

            this.ConMenu.MenuItems.Add(new MenuItem("-"));

            this.bubunMenu_ = new MenuItem("部分一致", new System.EventHandler(this.onClickBubun));
            this.zenpoMenu_ = new MenuItem("前方一致", new System.EventHandler(this.onClickBubun));
            this.kouhoMenu_ = new MenuItem("後方一致", new System.EventHandler(this.onClickBubun));
            this.kanzenMenu_ = new MenuItem("完全一致", new System.EventHandler(this.onClickBubun));


            this.bubunMenu_.Tag = KSTextUtil.TYPE.Bubun;
            this.zenpoMenu_.Tag = KSTextUtil.TYPE.Zenpo;
            this.kouhoMenu_.Tag = KSTextUtil.TYPE.Kouho;
            this.kanzenMenu_.Tag = KSTextUtil.TYPE.Kanzen;

            this.ConMenu.MenuItems.Add(bubunMenu_);
            this.ConMenu.MenuItems.Add(zenpoMenu_);
            this.ConMenu.MenuItems.Add(kouhoMenu_);
            this.ConMenu.MenuItems.Add(kanzenMenu_);

            this.ConMenu.MenuItems.Add(new MenuItem("-"));

            this.sanshoMenu_ = new MenuItem("参照", new System.EventHandler(this.onClickSansho));
            this.ConMenu.MenuItems.Add(sanshoMenu_);

            this.mojipadMenu_ = new MenuItem("文字パッド", new System.EventHandler(this.onClickMojipad));
            this.ConMenu.MenuItems.Add(mojipadMenu_);

            // The item must exist before updateEnableMenu writes its Text.
            this.InputEnableMenu = new MenuItem("", new System.EventHandler(this.onClickEnable));
            updateEnableMenu();
            this.ConMenu.MenuItems.Add(InputEnableMenu);

            this.ConMenu.MenuItems.Add(new MenuItem("-"));
            BaseMenuItemCount = this.ConMenu.MenuItems.Count;
        }
        void updateEnableMenu()
        {
            if (InputEnabled)
                this.inputEnableMenu_.Text = "無効にする";
            else
                this.inputEnableMenu_.Text = "有効にする";

        }
        /// <summary>
        /// Reads the text from a value named after the control's Name, and the enable flag from
        /// Name + "Enable", which defaults to true. Name must be set first so that boxes do not
        /// share keys.
        /// </summary>
        public void readReg(string regmain)
        {
            this.Text = RegUtil.readReg(regmain, this.Name);
            InputEnabled = RegUtil.readRegBool(regmain, this.Name + "Enable", true);
            updateEnableMenu();

        }
        /// <summary>
        /// Writes to the same two values that readReg reads.
        /// </summary>
        public void writeReg(string regmain)
        {
            RegUtil.writeReg(regmain, this.Name, this.Text);
            RegUtil.writeRegBool(regmain, this.Name + "Enable", InputEnabled);

        }

        /// <summary>
        /// Draws the label in blue near the right edge at three vertical offsets and once at the
        /// top-left corner. The font is created on every paint and disposed at the end.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            //フォント
            Font font = new Font("ＭＳ 明朝", 7f);
            int rightMargin = 10;
            int x = this.Size.Width - rightMargin;
            //文字列を描く
            e.Graphics.DrawString("本文", font, Brushes.Blue,
                x, //X
                0);           //Y     

            e.Graphics.DrawString("本文", font, Brushes.Blue,
                x, //X
                5);           //Y     
            e.Graphics.DrawString("本文", font, Brushes.Blue,
                x, //X
                -5);           //Y     

            e.Graphics.DrawString("本文", font, Brushes.Blue,
                0, //X
                0);           //Y     
                              //フォントの後始末
            font.Dispose();
        }
        delegate void SetTextCallback(string text);

        /// <summary>
        /// From a worker thread, marshals the call through Parent.Invoke, which waits until the UI
        /// thread has run it; the re-entered call then takes the direct branch. Parent must not be
        /// null.
        /// </summary>
        public void setText(string text)
        {
            if (this.InvokeRequired)
            {
                SetTextCallback d = new SetTextCallback(setText);
                this.Parent.Invoke(d, new object[] { text });
            }
            else
            {
                this.Text = text;
            }
        }

        /// <summary>
        /// Removes the font-change handler so the shared environment stops calling into a disposed
        /// box.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
                WakaKankyoUtil.get().EventFontChange -= new OnFontChange(EventFontChange);
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the container that Dispose checks before unsubscribing.
        /// </summary>
        void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }

    }
}
