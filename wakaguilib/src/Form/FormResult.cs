/*
 * Shows a list of poems found by a search, with controls to re-sort, count, copy, print, open the
 * full text, and start a refining search. Callers set UtaIDList, SearchType and the condition
 * text, then await LoadData, which either fetches records in chunks into ContentList and hands
 * that list to lstView, or, for utadai data, adds formatted items straight to lstView. The sort
 * radios reorder ContentList and reload the list. Printing reads ContentList, while copying and
 * full-text display work from lstView. One instance is shared through Instance, and closing saves
 * the window bounds for the next Load.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace waka.gui.lib.Form
{
    using System.Runtime.InteropServices;
    using System.Drawing;
    using waka.lib.Repositories;
    using waka.lib.Models;
    using pelvodex.kihon;

    public partial class FormResult : System.Windows.Forms.Form
    {
        /// <summary>
        /// Backing field for Instance; replaced only once the previous form has been disposed.
        /// </summary>
        private static FormResult _instance;
        /// <summary>
        /// 検索結果
        /// </summary>
        public List<string> SearchTexts { get; set; }

        /// <summary>
        /// utaidIDリスト
        /// </summary>
        public List<UtaIdItem> UtaIDList { get; set; }

        /// <summary>
        /// 対象WTContentlist
        /// </summary>
        public WTContentList ContentList { get; set; }

        /// <summary>
        /// 検索条件テキスト
        /// </summary>
        private string searchJokenText_;

        /// <summary>
        /// 表示タイプ
        /// </summary>
        private KSDrawMode drawType_;

        public bool ShiboriSearch { get; set; }

        /// <summary>
        /// シングルトン
        /// </summary>
        public static FormResult Instance
        {
            get
            {
                // The user's close only hides the form (see FormClosing), so the same instance and
                // its loaded list are reused until it is disposed.
                if (_instance == null || _instance.IsDisposed)
                    _instance = new FormResult();
                return _instance;
            }
        }

        /// <summary>
        /// constructor
        /// </summary>
        public FormResult()
        {
            // Must run before setViewFontName, which reads lstView's current font size.
            this.InitializeComponent();
            this.ContentList = new WTContentList();
            this.setViewFontName();
            // Keeps the list font in step with the configured font name whenever the shared
            // settings raise a font change.
            WakaKankyoUtil.get().EventFontChange += this.EventFontChange;
        }

        private void EventFontChange(object sender, EventArgs e)
        {
            this.setViewFontName();
        }

        private void setViewFontName()
        {
            // Only the family changes; the size set in the designer (11.25pt) is carried over.
            this.lstView.Font = new System.Drawing.Font(WakaKankyoUtil.get().FontName, this.lstView.Font.Size);
        }

        /// <summary>
        /// 検索タイプ
        /// </summary>
        public SEARCHTYPE SearchType { get; set;}

        /// <summary>
        /// Stores the condition shown by setTitle; it takes effect at the end of the next LoadData.
        /// </summary>
        public void setSearchJokenText(string searchJokenText)
        {
            this.searchJokenText_ = searchJokenText;
        }
        /// <summary>
        /// 表示タイププロパティ
        /// </summary>
        private KSDrawMode DrawType {
            get { return drawType_; }
            // Every assignment is passed on to lstView, so the backing field and the list's
            // drawing mode stay in step.
            set {
                this.drawType_ = value;
                this.lstView.setupDrawMode(this.drawType_);
            }
        }

        /// <summary>
        /// Native full-text viewer, given a text file path and a kumino value; strings are
        /// marshalled as UTF-16.
        /// </summary>
        [DllImport("kosihbn.dll", CharSet = CharSet.Unicode)]
        static extern bool viewHonbun(string txtpath, int kumino);

        #region ボタンイベント関連
        /// <summary>
        /// 戻る
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnBack_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void initListContent()
        {
            // The list box is rebuilt from ContentList in its current order, so any sort must be
            // applied to ContentList before this call.
            this.lstView.initListContent(this.ContentList);

            bool isEnable = true;
            // Refining is not offered for utadai searches.
            if (this.SearchType == SEARCHTYPE.utadai)
                isEnable = false;
            this.btnSearchShibori.Enabled = isEnable;
        }

        private void setTitle()
        {
            // Example: a condition text of "A" gives the title "検索結果 検索条件=A".
            this.Text = string.Format("検索結果 検索条件={0}", searchJokenText_);
        }

        private void GetDataListFromServer()
        {
        }

        /// <summary>
        /// Splits a sequence lazily into runs of at most size items, e.g. 2500 ids with size 1000
        /// yield 1000, 1000 and 500. An empty sequence yields nothing.
        /// </summary>
        IEnumerable<IEnumerable<T>> GetDivideUtaList<T>(IEnumerable<T> list, int size)
        {
            while (list.Any())
            {
                yield return list.Take(size);
                list = list.Skip(size);
            }
        }

        /// <summary>
        /// データリスト読み込み
        /// </summary>
        public async Task LoadData(bool isUtadai)
        {
            // Resets controls and the draw mode before loading, so reuse of the singleton starts
            // from a clean state.
            this.InitComponent();
            this.lstView.Items.Clear();
            if (isUtadai)
            {
                // This path adds items to lstView directly and leaves ContentList as it was, so
                // sorting and printing do not see these items.
                await this.LoadDataUtadai();
            }
            else
            {
                await this.LoadDataNormal();

                this.Text = "データを表示しています";
                // Year and volume sorting are offered only for non-utadai search types; those
                // results start in volume order.
                if (this.SearchType == SEARCHTYPE.utadai)
                {
                    this.rdoSortKansu.Enabled = false;
                    this.rdoSortYear.Enabled = false;
                }
                else
                {
                    this.rdoSortKansu.Enabled = true;
                    this.rdoSortYear.Enabled = true;
                    this.ContentList.sortKansu();
                }
                this.initListContent();
                this.Text = "";
            }
            this.Text = "";
            // Counts list items rather than ContentList, so the value is right on both paths.
            this.edtNum.Text = this.lstView.Items.Count.ToString();
            // Runs last, so the window ends with the condition title after the progress titles.
            this.setTitle();
        }
        private async Task LoadDataNormal()
        {
            // Cleared first, because the progress percentage and the duplicate check both read
            // ContentList.
            this.ContentList.Clear();
            var chunks = this.GetDivideUtaList(this.UtaIDList, 1000);
            var knk = WakaKankyoUtil.get();

            var apiUrl = knk.FunctionUrl;
            var apiKey = knk.FunctionKey;

            if (this.SearchType == SEARCHTYPE.KOTOBAGAKI)
            {
                var repo = new KumiRepository(knk.TargetURL, knk.DBName, knk.SessID, this.SearchType);
                foreach (var chunk in chunks)
                {
                    // Progress is items received so far over ids requested, e.g. 1000 of 2500
                    // gives 40%. With no ids there are no chunks, so no division by zero happens.
                    this.Text = string.Format("{0}% 受信しています", this.ContentList.Count * 100 / this.UtaIDList.Count);
                    var conlst = await repo.GetContentList(chunk);
                    this.ContentList.AddRange(conlst);
                }
            }
            else
            {
                var repo = new wakatool.lib.Repositories.WakaUtaListRepository(apiUrl, apiKey);
                foreach (var chunk in chunks)
                {
                    this.Text = string.Format("{0}% 受信しています", this.ContentList.Count * 100 / this.UtaIDList.Count);
                    var doclst = await repo.Get(chunk.Select(m => m.UtaId).ToList());
                    foreach (var item in doclst)
                    {

                        // An utaid already in the list is skipped, so the first record received
                        // for an id is kept.
                        if (this.ContentList.Any(m => m["utaid"] == item.UtaId.ToString()))
                        {

                        }
                        else
                        {
                            WTContent content = new WTContent();
                            content["utaid"] = item.UtaId.ToString();
                            content.Id = item.UtaId.ToString();
                            content.Text = item.Honbun;
                            content["order_hatuku"] = item.OrderHatuku.ToString();
                            // Volume order is keyed by the utaid itself, so sortKansu follows
                            // utaid order.
                            content["order_kansu"] = item.UtaId.ToString();
                            content["order_year"] = item.OrderYear.ToString();

                            content["app"] = item.OldAppId.ToString();
                            content["type"] = item.AppType;
                            content["fname"] = item.FileName;
                            content["kumino"] = item.KumiNo.ToString();
                            content["sel_e"] = item.sel_e.ToString();

                            this.ContentList.Add(content);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 歌題用表示テキスト取得
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        private string getViewUtadaiText(HbnItem item)
        {
            // Builds "number + full-width spaces + ' ' + body", with the padding count set by the
            // text type.
            var sb = new StringBuilder();
            var padCounts = new Dictionary<string, int>
            {
                {"作", 6},
                {"左", 3},
                {"判", 2},
                {"評", 3},
                {"詞", 2},
            };

            sb.Append(item.TextUtaBango);
            if (padCounts.ContainsKey(item.TextShubetu))
            {
                // U+3000 is the ideographic (full-width) space. Example: type "左" gives the
                // number, 3 full-width spaces, a space, then the body. Types not in the table get
                // no padding.
                sb.Append(new string((char)0x3000, padCounts[item.TextShubetu]));
            }
            sb.Append(" " + item.TextHonbun);

            return sb.ToString();
        }

        private async Task LoadDataUtadai()
        {
            var knk = WakaKankyoUtil.get();
            var repo = new KumiRepository(knk.TargetURL, knk.DBName, knk.SessID, this.SearchType);

            // All ids are fetched in one request, with no chunking.
            var conlst = await repo.GetContentList(this.UtaIDList);

            // Walks UtaIDList rather than the response, so the list keeps the caller's id order;
            // ids with no returned record are dropped.
            foreach (var uta in this.UtaIDList)
            {
                var con = conlst.FirstOrDefault(m => m["utaid"].toInt(0) == uta.UtaId);
                if (con == null)
                {
                    continue;
                }
                if (!uta.IsParent)
                {
                    HbnItem item;

                    // Splits the record text into number, type and body, and the text is then
                    // replaced in place with the padded display form.
                    HbnItemUtil.DivText(con.Text, out item);

                    con.Text = this.getViewUtadaiText(item);

                    this.lstView.Items.Add(con);
                }
                else
                {
                    // Parent rows get a new content built from copies of each name/value pair of
                    // the fetched record; the record text is not changed.
                    var newcon = new WTContent();
                    foreach (var item in con.List)
                    {
                        newcon.List.Add(new WTData(item.Name, item.Value));
                    }
                    this.lstView.Items.Add(newcon);
                }
            }
        }

        private void InitComponent()
        {
            // Opening-phrase order is offered only for the NORMAL search type.
            if (this.SearchType == SEARCHTYPE.NORMAL)
            {
                this.rdoSortHatuku.Enabled = true;
            }
            else
            {
                this.rdoSortHatuku.Enabled = false;
            }


            this.Text = "(データを受信しています)";
            this.DrawType = KSDrawMode.Normal;
            // Matches the Normal mode set above; the button caption names the mode it will switch
            // to.
            this.btnViewChange.Text = "簡易表示";
            this.toolStripStatusLabel1.Text = "";

            this.edtNum.TabStop = false;
            this.edtNum.ReadOnly = true;
            this.edtNum.TextAlign = HorizontalAlignment.Right;
            this.edtNum.BackColor = Color.White;

            this.edtSel.TabStop = false;
            this.edtSel.ReadOnly = true;
            this.edtSel.TextAlign = HorizontalAlignment.Right;
            this.edtSel.BackColor = Color.White;

            // The selection count starts at zero because the list is cleared right after this in
            // LoadData.
            this.edtSel.Text = "0";
        }
        #endregion

        private void FormResult_Load(object sender, EventArgs e)
        {
            var knk = WakaKankyoUtil.get();
            // A zero width means no bounds have been saved yet, so the designer size and default
            // position are kept.
            if (knk.formResultSize_.Width != 0)
            {
                this.Size = knk.formResultSize_;
                this.Left = knk.formResultPoint_.X;
                this.Top = knk.formResultPoint_.Y;
            }
        }

        /// <summary>
        /// Texts of every ContentList entry in its current sort order, whatever is selected in the
        /// list.
        /// </summary>
        private List<string> getTargetText()
        {
            var list = new List<string>();
            foreach (var item in this.ContentList)
            {
                list.Add(item.Text);
            }
            return list;
        }
        private void btnPrint_Click(object sender, EventArgs e)
        {
            var knk = WakaKankyoUtil.get();

            // The two strings are header and footer texts handed to the print helper.
            var printUtil = new WakaPrintListCore("日本文学Web図書館", "(C)2017 (株)velletia All rights reserved");

            printUtil.startProcess(this.getTargetText());
        }

        private void linkPreview_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            var knk = WakaKankyoUtil.get();

            var printUtil = new WakaPrintListCore("日本文学Web図書館", "(C)2017 (株)velletia All rights reserved");

            printUtil.viewPreview(this.getTargetText());
        }

        private void viewKyogoSelectedItem()
        {
            var lstText = new List<string>();
            // With nothing selected every list item is used; otherwise only the selected ones, in
            // selection order.
            if (this.lstView.SelectedItem == null)
            {
                foreach (var item in this.lstView.Items)
                {
                    var con = (WTContent)item;
                    lstText.Add(con.Text);
                }
            }
            else
            {
                foreach (var item in this.lstView.SelectedItems)
                {
                    var con = (WTContent)item;
                    lstText.Add(con.Text);
                }
            }

            StringBuilder sb = new StringBuilder();
            foreach (var item in lstText)
            {
                // A 40-character text splits into 31 and 9. A text of 31 characters or fewer is
                // all source, with an empty phrase.
                var source = item.Substring(0, Math.Min(31, item.Length));
                var kyogo = item.Substring(source.Length);
                sb.AppendLine(string.Format("<文章>{0}</文章>", source));
                sb.AppendLine(string.Format("<句 999>{0}</句>", kyogo));
            }
            // The viewer is given a Shift_JIS temp file with a 0 kumino value, and the tagged
            // source and phrase pairs are written one after another.
            var tempPath = FileUtil.writeTempFile(sb.ToString(), Encoding.GetEncoding("Shift_JIS"));
            viewHonbun(tempPath, 0);
        }
        private async Task viewHonbunSelectedItem()
        {
            // The search texts are passed along for the list box's full-text display.
            await this.lstView.viewHonbunSelectedItem(this.SearchTexts);
        }

        private void btnCopy_Click(object sender, EventArgs e)
        {
            WakaUtil.copyToClipboard(this.lstView, 100);
        }

        private async void btnViewHonbun_Click(object sender, EventArgs e)
        {
            await this.viewHonbunSelectedItem();
        }

        private async void lstView_DoubleClick(object sender, EventArgs e)
        {
            await this.viewHonbunSelectedItem();
        }

        private void btnViewKyogo_Click(object sender, EventArgs e)
        {
            this.viewKyogoSelectedItem();
        }

        private void rdoSort_CheckedChanged(object sender, EventArgs e)
        {
            this.Text = "データを表示しています";
            var rdbtn = sender as RadioButton;
            // CheckedChanged fires for both the radio being unchecked and the one being checked;
            // only the checked one sorts, so each change sorts once.
            if (!rdbtn.Checked)
                return;
            // Dispatch is by control Name, so renaming a radio in the designer silently stops its
            // sort.
            switch (rdbtn.Name)
            {
                case "rdoSortKansu":
                    this.ContentList.sortKansu();
                    break;
                case "rdoSortHatuku":
                    this.ContentList.sortHatuku();
                    break;
                case "rdoSortYear":
                    this.ContentList.sortYear();
                    break;
            }
            this.initListContent();
            this.Text = "";
        }

        private void lstView_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.edtSel.Text = string.Format("{0}", this.lstView.SelectedItems.Count);
        }

        private void btnDeselect_Click(object sender, EventArgs e)
        {
            WakaListBoxUtil.deselectAll(this.lstView);
        }

        private void FormResult_Resize(object sender, EventArgs e)
        {
            // Invalidate followed by Update forces the owner-drawn list to repaint at once at the
            // new size.
            this.lstView.Invalidate();
            this.lstView.Update();
        }

        /// <summary>
        /// 表示モード切替
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnViewChange_Click(object sender, EventArgs e)
        {
            switch (this.DrawType)
            {
                case KSDrawMode.Normal:
                    this.DrawType = KSDrawMode.Simple;
                    this.btnViewChange.Text = "詳細表示";
                    break;
                case KSDrawMode.Simple:
                    this.DrawType = KSDrawMode.Normal;
                    this.btnViewChange.Text = "簡易表示";
                    break;
            }
            // The setter has already switched lstView's draw mode; this repaint makes the change
            // visible.
            this.lstView.BeginUpdate();
            this.lstView.Refresh();
            this.lstView.EndUpdate();
        }

        // FormSearchListの生成
        private FormSearchList getFormSearch()
        {
            // Created on first use and recreated once disposed, so the list-search window keeps
            // its state between openings.
            if (this.frmSearch_ == null || this.frmSearch_.IsDisposed)
            {
                this.frmSearch_ = new FormSearchList();
            }
            return this.frmSearch_;
        }

        private FormSearchList frmSearch_;

        /// <summary>
        /// 一覧検索ボタン押下
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnSearchList_Click(object sender, EventArgs e)
        {
            var frm = this.getFormSearch();

            frm.showWithList(this.lstView, this);
        }

        private async void btnSearchShibori_Click(object sender, EventArgs e)
        {
            var frm = new FormWakaMain();
            // The main form's setup is awaited before the refine flag, the id list and the tab are
            // set on it.
            await frm.initComp();
            frm.ShiboriSearch = true;
            // The same list object is passed, not a copy, so the refining form sees this form's
            // ids.
            frm.ShiboriIDList = this.UtaIDList;
            frm.setTabIndexFromTABID(FormWakaMain.getTabIDFromSearchType(this.SearchType));
            frm.initReg();
            frm.Show();
            frm.BringToFront();
        }

        private void FormResult_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The list-search window is hidden too, so it does not stay open after this form is
            // hidden or closed.
            this.getFormSearch().Hide();
            // Bounds are saved only in the normal state, so a maximized or minimized size never
            // becomes the restore size.
            if (this.WindowState == FormWindowState.Normal)
            {
                var knk = WakaKankyoUtil.get();
                knk.formResultSize_ = this.Size;
                knk.formResultPoint_.X = this.Left;
                knk.formResultPoint_.Y = this.Top;
            }
            // The user's close (the close box or Close()) is cancelled and the form hidden, which
            // keeps the instance for reuse; FormClosed is not raised for it. Application exit and
            // shutdown close the form.
            if (e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                this.Hide();
            }
        }

        private void FormResult_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Brings the main search form back to the front once this form has actually closed.
            FormWakaMain.Instance.Show();
            FormWakaMain.Instance.BringToFront();
        }

    }


}
