/*
 * A WinForms control for searching poems by anthology and by up to ten poem numbers. The anthology
 * is chosen in a reference dialog, which stores the ID in edtKashu's Tag. Typing in that box
 * clears the Tag, and each change refreshes the anthology's poem count from the
 * GetUtaListFromKashu web function. The search and list buttons only raise eventCountUtaban and
 * eventViewResult. The public countUtaban sends the anthology ID and the joined numbers to the
 * same function, fills a list of poem IDs and sets TotalEdit, which enables the list button when
 * positive. A shared KSSearchCommon supplies the narrowing state and gets a back-reference to this
 * control.
 */
using pelvodex.kihon;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using waka.gui.lib.Models;
using waka.gui.lib.Form;
using waka.lib.Models;
using wakalib.login.Models;
using static wakalib.login.Models.WTLogin;
using waka.gui.lib.Forms;
using waka.gui.lib.Utils;
using waka.lib.kjlib;

namespace waka.gui.lib.Component
{
    public class KSSearchUtaComp : UserControl
    {
        public event OnOpenFormShiori eventOpenFormShiori;
        public event OnOpenFormShioriAdd eventOpenFormShioriAdd;
        public event OnOpenFormHistory eventOpenFormHistory;
        /// <summary>
        /// Raised by the list button, and only after isSearchValid passes.
        /// </summary>
        public event OnViewResult eventViewResult;
        /// <summary>
        /// Raised by the search button, which runs no query of its own.
        /// </summary>
        public event OnCountUtaban eventCountUtaban;
        /// <summary>
        /// Raised by the back button.
        /// </summary>
        public event OnCloseForm eventCloseForm;

        /// <summary>
        /// Starts as an utaban-type search. The constructor stores this control in it as
        /// SearchUtaComp, but the Common setter only assigns, so an instance set later does not get
        /// that back-reference.
        /// </summary>
        private KSSearchCommon common_ = new KSSearchCommon(SEARCHTYPE.utaban);

        public KSSearchCommon Common
        {
            set { common_ = value; }
            get { return common_; }
        }


        /// <summary>
        /// Built on each read from WTLogin.RegMain plus a UTABAN segment. readReg and writeReg use
        /// it as the key path for every box.
        /// </summary>
        private string RegMain
        {
            get { return WTLogin.RegMain + "\\UTABAN"; }
        }


        /// <summary>
        /// Passed to FormSansho as its single allowed type, which limits the anthologies that can
        /// be picked.
        /// </summary>
        private AppType appType_;
        public AppType AppType
        {
            get { return appType_; }
            set { appType_ = value; }
        }

        private System.ComponentModel.IContainer components = null;

        private waka.gui.lib.Controls.KSTextInput edtTotalNum;
        private System.Windows.Forms.Button btnBack;
        private waka.gui.lib.Controls.KSButton btnViewList;
        private System.Windows.Forms.Button btnSearch;
        private System.Windows.Forms.CheckBox chkNotSearch;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.TextBox edtKashu;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox edtTotalKashu;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.TextBox edtUtaban10;
        private System.Windows.Forms.TextBox edtUtaban5;
        private System.Windows.Forms.TextBox edtUtaban9;
        private System.Windows.Forms.TextBox edtUtaban4;
        private System.Windows.Forms.TextBox edtUtaban8;
        private System.Windows.Forms.TextBox edtUtaban3;
        private System.Windows.Forms.TextBox edtUtaban7;
        private System.Windows.Forms.TextBox edtUtaban2;
        private System.Windows.Forms.TextBox edtUtaban6;
        private System.Windows.Forms.TextBox edtUtaban1;
        private System.Windows.Forms.Button btnSansho;
        private System.Windows.Forms.Button btnClear;
        private System.Windows.Forms.Button btnHanrei;
        private System.Windows.Forms.Button btnShioriAdd;
        private System.Windows.Forms.Button btnShioriYobi;
        private System.Windows.Forms.Button btnHist;

        public KSSearchUtaComp()
        {
            // This must come first, because it creates every field used below. edtKashu's
            // TextChanged handler is attached in code right after, not by the designer.
            InitializeComponent();


            // btnSansho_Click detaches and reattaches this same handler around its own Text
            // assignment.
            edtKashu.TextChanged += edtKashu_TextChanged; ;

            Common.SearchUtaComp = this;

            updateApplyButton();

            edtKashu.ImeMode = ImeMode.Hiragana;


            // A read-only TextBox turns grey by default. White keeps the count looking like a
            // normal field.
            edtTotalKashu.ReadOnly = true;
            edtTotalKashu.BackColor = Color.White;

            edtTotalNum.ReadOnly = true;
            edtTotalNum.ForeColor = Color.Black;

            edtTotalNum.ForeColor = Color.Black;
            edtTotalNum.BackColor = Color.White;

            // This matches what updateKashuUtaCount shows while no anthology ID is set.
            edtTotalKashu.Text = "0";


            // Both bookmark buttons start disabled, and no code in this class enables them again.
            btnShioriYobi.Enabled = false;
            btnShioriAdd.Enabled = false;
        }


        /// <summary>
        /// Forwards the login type to the shared KSSearchCommon. This control keeps no login state
        /// itself.
        /// </summary>
        public void init(LOGINTYPE type)
        {
            common_.init(type);
        }

        private void btnBack_Click(object sender, EventArgs e)
        {
            // btnBack also carries DialogResult.Cancel from the designer settings.
            eventCloseForm(this, new EventArgs());
        }

        /// <summary>
        /// Any non-empty anthology text or number box passes. The anthology ID is not checked here.
        /// </summary>
        private bool isSearchValid()
        {
            if (edtKashu.Text.Length > 0) return true;
            foreach (Control c in UtabanTbl)
            {
                if (c.Text.Length > 0)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Fills reslst with poem IDs and sets TotalEdit from the server count (when narrowing, only
        /// the ids of the prior result are kept and counted). It returns early,
        /// leaving reslst and the count untouched, when no valid anthology ID or poem number is
        /// given.
        /// </summary>
        public void countUtaban(ref List<UtaIdItem> reslst)
        {
            var kankyo = WakaKankyoUtil.get();

            int kashuId = 0;

            if (edtKashu.Text.Length > 0)
            {
                kashuId = getKashuIdFromTag();
                // getKashuIdFromTag has already shown the prompt when text exists but no ID was
                // picked.
                if (kashuId <= 0) return;
            }

            string utastr = getUtabanText();

            if (kashuId <= 0 && utastr.Length == 0) return;


            // With anthology 7 and boxes "12" and "305", the query ends
            // "&kashuId=7&utaBango=12,305". The box text goes in as typed.
            string url = kankyo.FunctionUrl + string.Format("GetUtaListFromKashu?code={0}",
                                                                        kankyo.FunctionKey);
            if (kashuId > 0)
            {
                url += string.Format("&kashuId={0}", kashuId);
            }
            if (utastr.Length > 0)
            {
                url += "&utaBango=" + utastr;
            }

            //開発者モードでAzureFunctionsのログに残すようにする
            if (kankyo.IsDevMode)
            {
                url += "&dev=1";
            }

            int cnt;
            string utaIds;

            // cnt receives the server's total, and utaIds a comma-separated ID string, which is
            // checked below for null or empty.
            AzureFunctionHelper.GetUtaListFromUrl(url, out cnt, out utaIds);

            // The list is cleared only after the call returns, so an exception from the call keeps
            // the previous results.
            reslst.Clear();

            if (utaIds != null && utaIds.Length > 0)
            {
                var tokens = new Tokens(utaIds, new char[] { ',' });
                foreach (string t in tokens)
                {
                    UtaIdItem item = new UtaIdItem();
                    // A non-numeric token throws here, after reslst is partly filled and before
                    // TotalEdit is updated.
                    item.UtaId = int.Parse(t);
                    // Each ID parsed from this query is marked as a parent item.
                    item.IsParent = true;
                    // A narrowing search keeps only the ids of the prior result.
                    if (common_.ShiboriSearch && !common_.ShiboriIDList.Any(m => m.UtaId == item.UtaId))
                        continue;
                    reslst.Add(item);
                }
            }

            // Suppose the server returns cnt 40 with 40 IDs and the prior result held 5 of them. A
            // narrowing search shows 5; otherwise 40 is shown even if fewer IDs were parsed.
            TotalEdit = common_.ShiboriSearch ? reslst.Count : cnt;
        }

        private void readReg()
        {
            // Assigning Text here fires edtKashu_TextChanged, so a restored anthology name comes
            // back without an ID.
            edtKashu.Text = RegUtil.readReg(RegMain, edtKashu.Name, "");
            // The ten number boxes are restored in UtabanTbl order, each read under its own Name.
            foreach (Control c in UtabanTbl)
            {
                c.Text = RegUtil.readReg(RegMain, c.Name, "");
            }
        }

        /// <summary>
        /// Values are stored under each control's Name, so renaming a control orphans its stored
        /// value.
        /// </summary>
        private void writeReg()
        {
            RegUtil.writeReg(RegMain, edtKashu.Name, edtKashu.Text);

            foreach (Control c in UtabanTbl)
            {
                RegUtil.writeReg(RegMain, c.Name, c.Text);
            }
        }

        /// <summary>
        /// Returns -1 for empty text, and -1 with a prompt when text exists but no ID was picked.
        /// </summary>
        private int getKashuIdFromTag()
        {
            var kankyo = WakaKankyoUtil.get();
            kankyo.addLog("uta_comp", "getKashuIdFromTag text=" + edtKashu.Text);
            if (edtKashu.Text.Length == 0) return -1;
            // The Tag is cast with as, so a Tag that is not a string reaches ConvUtil as null. Any
            // result of 0 or less leads to the prompt below.
            int id = ConvUtil.toInt(edtKashu.Tag as string, 0);
            kankyo.addLog("uta_comp", "getKashuIdFromTag kashuId=" + id);
            if (id <= 0)
            {
                MessageBox.Show("歌集を選択してください");
                return -1;
            }
            return id;
        }


        private void btnSansho_Click(object sender, EventArgs e)
        {
            // Opens the anthology picker for kashu. On OK its ResultText and ResultID become
            // edtKashu's Text and Tag.
            var frm = new FormSansho(SHIBORITYPE.kashu, new List<AppType> { AppType }, "");

            //テキストエリアに指定IDのテキストを表示する
            if (edtKashu.Text.Length > 0) frm.TargetText = edtKashu.Text;

            if (frm.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                //テキスト変更によるイベント処理（歌数表示のクリア）を一時停止
                edtKashu.TextChanged -= edtKashu_TextChanged;

                // The TextChanged handler is detached so that assigning Text does not null the
                // Tag. It is reattached only after Tag holds the new ID, so later typing still
                // clears the ID.
                edtKashu.Text = frm.ResultText;
                edtKashu.Tag = frm.ResultID;
                edtKashu.TextChanged += edtKashu_TextChanged;
            }
            // The dialog is disposed on both OK and cancel, after its results have been copied
            // out.
            frm.Dispose();

            // This runs even when the dialog is cancelled. It reads the Tag, so the count shows 0
            // unless an anthology ID is set.
            updateKashuUtaCount();

            updateApplyButton();
        }

        /// <summary>
        /// A new array on each access. The 1 to 10 order fixes the order of numbers in the query.
        /// </summary>
        private Control[] UtabanTbl
        {
            get
            {
                Control[] tbl = { edtUtaban1, edtUtaban2, edtUtaban3,
                                      edtUtaban4, edtUtaban5, edtUtaban6,
                                      edtUtaban7, edtUtaban8, edtUtaban9,
                                      edtUtaban10 };
                return tbl;
            }
        }


        /// <summary>
        /// Leaves search enabled whatever the inputs hold. Empty input is handled later by
        /// isSearchValid and by countUtaban's early return.
        /// </summary>
        private void updateApplyButton()
        {
            btnSearch.Enabled = true;
        }


        /// <summary>
        /// Joins the non-empty boxes in box order and skips blanks. For example, "12", "", "305"
        /// gives "12,305". An all-empty set gives "".
        /// </summary>
        public string getUtabanText()
        {
            Control[] tb = UtabanTbl;
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < tb.Length; i++)
            {
                //空の時は何もしない
                if (tb[i].Text.Length == 0) continue;

                // Checks the builder's content so that a comma goes only between entries and never
                // before the first one.
                if (sb.ToString().Length > 0) sb.Append(",");
                sb.Append(tb[i].Text);
            }

            return sb.ToString();
        }

        //一覧表示処理(検索のみ)
        private void btnSearch_Click(object sender, EventArgs e)
        {
            var kankyo = WakaKankyoUtil.get();
            try
            {
                // The ?. lets this log line run even with no handler attached; the call on the
                // next line is what fails in that case.
                kankyo.addLog("sear_uta", "1 eventCountUtaban=" + eventCountUtaban?.ToString());
                // If no handler is attached, the resulting exception is caught below and only
                // logged.
                eventCountUtaban(this, new EventArgs());
                kankyo.addLog("sear_uta", "z");

            }
            catch (Exception ex)
            {
                kankyo.addLog("sear_uta", "ERR msg=" + ex.Message);
            }
        }

        //一覧表示
        private void btnViewList_Click(object sender, EventArgs e)
        {
            // The anthology text or any one number box is enough. With everything empty, the click
            // raises nothing.
            if (isSearchValid())
            {
                eventViewResult(this, new EventArgs());
            }
        }

        /// <summary>
        /// Empty or non-numeric text reads as 0. Setting 0 or less disables the list button.
        /// </summary>
        public int TotalEdit
        {
            get
            {
                int cnt = 0;
                int.TryParse(edtTotalNum.Text, out cnt);
                return cnt;
            }
            set
            {
                // Setting 12 shows "12" and enables btnViewList. Setting 0 or a negative value
                // shows it and disables btnViewList.
                edtTotalNum.setText(value.ToString());
                bool canView = false;
                if (value > 0) canView = true;
                btnViewList.setEnabled(canView);
            }
        }

        private void edtTotalKashu_TextChanged(object sender, EventArgs e)
        {
        }

        private void btnClearKashu_Click(object sender, EventArgs e)
        {
            // Clearing Text fires edtKashu_TextChanged, which nulls the Tag and starts a count
            // refresh that finds no ID. The Tag is set to null here as well.
            edtKashu.Text = "";
            edtKashu.Tag = null;
            foreach (Control c in UtabanTbl)
            {
                c.Text = "";
            }


            // This must follow the Text reset, because the handler fired by clearing edtKashu sets
            // this box to "0".
            edtTotalKashu.Text = "";
            // edtTotalNum is emptied directly rather than through TotalEdit, so btnViewList keeps
            // its current enabled state.
            edtTotalNum.Text = "";

            updateApplyButton();
        }

        /// <summary>
        /// The designer wires this one handler to all ten number boxes.
        /// </summary>
        private void edtUtaban_TextChanged(object sender, EventArgs e)
        {
            updateApplyButton();
        }

        private void btnShioriYobi_Click(object sender, EventArgs e)
        {
            WakaUtil.showEii();
        }

        private void btnShioriAdd_Click(object sender, EventArgs e)
        {
            WakaUtil.showEii();
        }

        private void btnHist_Click(object sender, EventArgs e)
        {
            // Passes on the button's own sender and arguments, not this control.
            eventOpenFormHistory(sender, e);
        }

        private void btnHanrei_Click(object sender, EventArgs e)
        {
            // Uses the shared FormHanrei.Instance rather than creating a new form.
            FormHanrei.Instance.showHonbun();
        }

        private void edtKashu_TextChanged(object sender, EventArgs e)
        {
            // Typed text never counts as a chosen anthology. Only a pick from the reference dialog
            // sets the Tag that the ID is read from.
            edtKashu.Tag = null;
            updateKashuUtaCount();
        }

        /// <summary>
        /// The count is set to "0" first, so a missing ID or a failed call leaves 0 shown. Errors
        /// are logged, not displayed.
        /// </summary>
        private void updateKashuUtaCount()
        {
            var kankyo = WakaKankyoUtil.get();
            kankyo.addLog("uta_comp", "updatekashuutacount 1");
            edtTotalKashu.Text = "0";
            try
            {
                // Parses the Tag the same way getKashuIdFromTag does, but shows no prompt, so it
                // can run on every text change.
                int kashuId = ConvUtil.toInt(edtKashu.Tag as string, 0);
                kankyo.addLog("uta_comp", "updatekashuutacount kashuId=" + kashuId);
                if (kashuId <= 0) return;

                // Unlike countUtaban, this query sends only kashuId. totalNum is therefore the
                // server's count for the anthology alone, and the returned IDs are not used.
                string url = String.Format("{0}GetUtaListFromKashu?code={1}&kashuId={2}",
                                                kankyo.FunctionUrl,
                                                kankyo.FunctionKey,
                                                kashuId);
                if (kankyo.IsDevMode) url += "&dev=1";
                // The function key is masked before the URL is logged.
                kankyo.addLog("uta_comp", "updatekashuutacount url=" + url.Replace("code=" + kankyo.FunctionKey, "code=***"));

                int totalNum = 0;
                string utaIds = null;
                AzureFunctionHelper.GetUtaListFromUrl(url, out totalNum, out utaIds);

                kankyo.addLog("uta_comp", "updatekashuutacount num=" + totalNum);
                edtTotalKashu.Text = totalNum.ToString();
            }
            catch (Exception ex)
            {
                kankyo.Log.err("uta_comp", "ERR updatekashuutacount msg=" + ex.Message);
            }
        }

        /// <summary>
        /// Follows the designer disposal pattern. Child controls in Controls are released by
        /// base.Dispose.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout code. It creates every child control and wires the click and number-box
        /// TextChanged handlers. It puts the anthology box, its count and the reference button in
        /// groupBox1, and the ten number boxes in groupBox2. chkNotSearch is created disabled.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnBack = new System.Windows.Forms.Button();
            this.btnSearch = new System.Windows.Forms.Button();
            this.chkNotSearch = new System.Windows.Forms.CheckBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.btnSansho = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.edtKashu = new System.Windows.Forms.TextBox();
            this.edtTotalKashu = new System.Windows.Forms.TextBox();
            this.btnClear = new System.Windows.Forms.Button();
            this.label6 = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.edtUtaban10 = new System.Windows.Forms.TextBox();
            this.edtUtaban5 = new System.Windows.Forms.TextBox();
            this.edtUtaban9 = new System.Windows.Forms.TextBox();
            this.edtUtaban4 = new System.Windows.Forms.TextBox();
            this.edtUtaban8 = new System.Windows.Forms.TextBox();
            this.edtUtaban3 = new System.Windows.Forms.TextBox();
            this.edtUtaban7 = new System.Windows.Forms.TextBox();
            this.edtUtaban2 = new System.Windows.Forms.TextBox();
            this.edtUtaban6 = new System.Windows.Forms.TextBox();
            this.edtUtaban1 = new System.Windows.Forms.TextBox();
            this.btnHanrei = new System.Windows.Forms.Button();
            this.btnShioriAdd = new System.Windows.Forms.Button();
            this.btnShioriYobi = new System.Windows.Forms.Button();
            this.btnHist = new System.Windows.Forms.Button();
            this.edtTotalNum = new waka.gui.lib.Controls.KSTextInput();
            this.btnViewList = new waka.gui.lib.Controls.KSButton();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnBack
            // 
            this.btnBack.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnBack.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnBack.Font = new System.Drawing.Font("ＭＳ Ｐ明朝", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btnBack.Location = new System.Drawing.Point(460, 286);
            this.btnBack.Name = "btnBack";
            this.btnBack.Size = new System.Drawing.Size(83, 28);
            this.btnBack.TabIndex = 16;
            this.btnBack.Text = "戻る";
            this.btnBack.UseVisualStyleBackColor = true;
            this.btnBack.Click += new System.EventHandler(this.btnBack_Click);
            // 
            // btnSearch
            // 
            this.btnSearch.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSearch.Font = new System.Drawing.Font("ＭＳ Ｐ明朝", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btnSearch.Location = new System.Drawing.Point(460, 48);
            this.btnSearch.Name = "btnSearch";
            this.btnSearch.Size = new System.Drawing.Size(83, 28);
            this.btnSearch.TabIndex = 11;
            this.btnSearch.Text = "検索開始";
            this.btnSearch.UseVisualStyleBackColor = true;
            this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
            // 
            // chkNotSearch
            // 
            this.chkNotSearch.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.chkNotSearch.AutoSize = true;
            this.chkNotSearch.Enabled = false;
            this.chkNotSearch.Font = new System.Drawing.Font("ＭＳ Ｐ明朝", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.chkNotSearch.Location = new System.Drawing.Point(468, 30);
            this.chkNotSearch.Name = "chkNotSearch";
            this.chkNotSearch.Size = new System.Drawing.Size(73, 16);
            this.chkNotSearch.TabIndex = 10;
            this.chkNotSearch.Text = "NOT検索";
            this.chkNotSearch.UseVisualStyleBackColor = true;
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this.btnSansho);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.edtKashu);
            this.groupBox1.Controls.Add(this.edtTotalKashu);
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(449, 77);
            this.groupBox1.TabIndex = 17;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "■歌集名";
            // 
            // btnSansho
            // 
            this.btnSansho.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSansho.Font = new System.Drawing.Font("ＭＳ Ｐ明朝", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btnSansho.Location = new System.Drawing.Point(388, 22);
            this.btnSansho.Name = "btnSansho";
            this.btnSansho.Size = new System.Drawing.Size(55, 22);
            this.btnSansho.TabIndex = 19;
            this.btnSansho.Text = "参照";
            this.btnSansho.UseVisualStyleBackColor = true;
            this.btnSansho.Click += new System.EventHandler(this.btnSansho_Click);
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(426, 52);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(17, 12);
            this.label1.TabIndex = 18;
            this.label1.Text = "件";
            // 
            // edtKashu
            // 
            this.edtKashu.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.edtKashu.BackColor = System.Drawing.Color.White;
            this.edtKashu.Location = new System.Drawing.Point(15, 24);
            this.edtKashu.Name = "edtKashu";
            this.edtKashu.Size = new System.Drawing.Size(367, 19);
            this.edtKashu.TabIndex = 0;
            // 
            // edtTotalKashu
            // 
            this.edtTotalKashu.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.edtTotalKashu.BackColor = System.Drawing.SystemColors.Window;
            this.edtTotalKashu.Location = new System.Drawing.Point(374, 49);
            this.edtTotalKashu.Name = "edtTotalKashu";
            this.edtTotalKashu.Size = new System.Drawing.Size(49, 19);
            this.edtTotalKashu.TabIndex = 14;
            this.edtTotalKashu.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.edtTotalKashu.TextChanged += new System.EventHandler(this.edtTotalKashu_TextChanged);
            // 
            // btnClear
            // 
            this.btnClear.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClear.Font = new System.Drawing.Font("ＭＳ Ｐ明朝", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btnClear.Location = new System.Drawing.Point(460, 77);
            this.btnClear.Name = "btnClear";
            this.btnClear.Size = new System.Drawing.Size(83, 28);
            this.btnClear.TabIndex = 19;
            this.btnClear.Text = "条件クリア";
            this.btnClear.UseVisualStyleBackColor = true;
            this.btnClear.Click += new System.EventHandler(this.btnClearKashu_Click);
            // 
            // label6
            // 
            this.label6.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label6.AutoSize = true;
            this.label6.Font = new System.Drawing.Font("ＭＳ Ｐ明朝", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.label6.Location = new System.Drawing.Point(526, 113);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(17, 12);
            this.label6.TabIndex = 18;
            this.label6.Text = "件";
            // 
            // groupBox2
            // 
            this.groupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox2.Controls.Add(this.edtUtaban10);
            this.groupBox2.Controls.Add(this.edtUtaban5);
            this.groupBox2.Controls.Add(this.edtUtaban9);
            this.groupBox2.Controls.Add(this.edtUtaban4);
            this.groupBox2.Controls.Add(this.edtUtaban8);
            this.groupBox2.Controls.Add(this.edtUtaban3);
            this.groupBox2.Controls.Add(this.edtUtaban7);
            this.groupBox2.Controls.Add(this.edtUtaban2);
            this.groupBox2.Controls.Add(this.edtUtaban6);
            this.groupBox2.Controls.Add(this.edtUtaban1);
            this.groupBox2.Location = new System.Drawing.Point(0, 86);
            this.groupBox2.Margin = new System.Windows.Forms.Padding(0);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(449, 82);
            this.groupBox2.TabIndex = 19;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "■歌番号";
            // 
            // edtUtaban10
            // 
            this.edtUtaban10.Location = new System.Drawing.Point(272, 47);
            this.edtUtaban10.Name = "edtUtaban10";
            this.edtUtaban10.Size = new System.Drawing.Size(57, 19);
            this.edtUtaban10.TabIndex = 0;
            this.edtUtaban10.TextChanged += new System.EventHandler(this.edtUtaban_TextChanged);
            // 
            // edtUtaban5
            // 
            this.edtUtaban5.Location = new System.Drawing.Point(272, 24);
            this.edtUtaban5.Name = "edtUtaban5";
            this.edtUtaban5.Size = new System.Drawing.Size(57, 19);
            this.edtUtaban5.TabIndex = 0;
            this.edtUtaban5.TextChanged += new System.EventHandler(this.edtUtaban_TextChanged);
            // 
            // edtUtaban9
            // 
            this.edtUtaban9.Location = new System.Drawing.Point(209, 47);
            this.edtUtaban9.Name = "edtUtaban9";
            this.edtUtaban9.Size = new System.Drawing.Size(57, 19);
            this.edtUtaban9.TabIndex = 0;
            this.edtUtaban9.TextChanged += new System.EventHandler(this.edtUtaban_TextChanged);
            // 
            // edtUtaban4
            // 
            this.edtUtaban4.Location = new System.Drawing.Point(209, 24);
            this.edtUtaban4.Name = "edtUtaban4";
            this.edtUtaban4.Size = new System.Drawing.Size(57, 19);
            this.edtUtaban4.TabIndex = 0;
            this.edtUtaban4.TextChanged += new System.EventHandler(this.edtUtaban_TextChanged);
            // 
            // edtUtaban8
            // 
            this.edtUtaban8.Location = new System.Drawing.Point(146, 47);
            this.edtUtaban8.Name = "edtUtaban8";
            this.edtUtaban8.Size = new System.Drawing.Size(57, 19);
            this.edtUtaban8.TabIndex = 0;
            this.edtUtaban8.TextChanged += new System.EventHandler(this.edtUtaban_TextChanged);
            // 
            // edtUtaban3
            // 
            this.edtUtaban3.Location = new System.Drawing.Point(146, 24);
            this.edtUtaban3.Name = "edtUtaban3";
            this.edtUtaban3.Size = new System.Drawing.Size(57, 19);
            this.edtUtaban3.TabIndex = 0;
            this.edtUtaban3.TextChanged += new System.EventHandler(this.edtUtaban_TextChanged);
            // 
            // edtUtaban7
            // 
            this.edtUtaban7.Location = new System.Drawing.Point(83, 47);
            this.edtUtaban7.Name = "edtUtaban7";
            this.edtUtaban7.Size = new System.Drawing.Size(57, 19);
            this.edtUtaban7.TabIndex = 0;
            this.edtUtaban7.TextChanged += new System.EventHandler(this.edtUtaban_TextChanged);
            // 
            // edtUtaban2
            // 
            this.edtUtaban2.Location = new System.Drawing.Point(83, 24);
            this.edtUtaban2.Name = "edtUtaban2";
            this.edtUtaban2.Size = new System.Drawing.Size(57, 19);
            this.edtUtaban2.TabIndex = 0;
            this.edtUtaban2.TextChanged += new System.EventHandler(this.edtUtaban_TextChanged);
            // 
            // edtUtaban6
            // 
            this.edtUtaban6.Location = new System.Drawing.Point(20, 47);
            this.edtUtaban6.Name = "edtUtaban6";
            this.edtUtaban6.Size = new System.Drawing.Size(57, 19);
            this.edtUtaban6.TabIndex = 0;
            this.edtUtaban6.TextChanged += new System.EventHandler(this.edtUtaban_TextChanged);
            // 
            // edtUtaban1
            // 
            this.edtUtaban1.Location = new System.Drawing.Point(20, 24);
            this.edtUtaban1.Name = "edtUtaban1";
            this.edtUtaban1.Size = new System.Drawing.Size(57, 19);
            this.edtUtaban1.TabIndex = 0;
            this.edtUtaban1.TextChanged += new System.EventHandler(this.edtUtaban_TextChanged);
            // 
            // btnHanrei
            // 
            this.btnHanrei.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnHanrei.Font = new System.Drawing.Font("ＭＳ Ｐ明朝", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btnHanrei.Location = new System.Drawing.Point(460, 252);
            this.btnHanrei.Name = "btnHanrei";
            this.btnHanrei.Size = new System.Drawing.Size(83, 28);
            this.btnHanrei.TabIndex = 23;
            this.btnHanrei.Text = "序・凡例";
            this.btnHanrei.UseVisualStyleBackColor = true;
            this.btnHanrei.Click += new System.EventHandler(this.btnHanrei_Click);
            // 
            // btnShioriAdd
            // 
            this.btnShioriAdd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnShioriAdd.Font = new System.Drawing.Font("ＭＳ Ｐ明朝", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btnShioriAdd.Location = new System.Drawing.Point(460, 224);
            this.btnShioriAdd.Name = "btnShioriAdd";
            this.btnShioriAdd.Size = new System.Drawing.Size(83, 28);
            this.btnShioriAdd.TabIndex = 22;
            this.btnShioriAdd.Text = "しおり登録";
            this.btnShioriAdd.UseVisualStyleBackColor = true;
            this.btnShioriAdd.Click += new System.EventHandler(this.btnShioriAdd_Click);
            // 
            // btnShioriYobi
            // 
            this.btnShioriYobi.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnShioriYobi.Font = new System.Drawing.Font("ＭＳ Ｐ明朝", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btnShioriYobi.Location = new System.Drawing.Point(460, 196);
            this.btnShioriYobi.Name = "btnShioriYobi";
            this.btnShioriYobi.Size = new System.Drawing.Size(83, 28);
            this.btnShioriYobi.TabIndex = 21;
            this.btnShioriYobi.Text = "しおり呼出";
            this.btnShioriYobi.UseVisualStyleBackColor = true;
            this.btnShioriYobi.Click += new System.EventHandler(this.btnShioriYobi_Click);
            // 
            // btnHist
            // 
            this.btnHist.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnHist.Location = new System.Drawing.Point(460, 168);
            this.btnHist.Name = "btnHist";
            this.btnHist.Size = new System.Drawing.Size(83, 28);
            this.btnHist.TabIndex = 20;
            this.btnHist.Text = "履歴";
            this.btnHist.UseVisualStyleBackColor = true;
            this.btnHist.Click += new System.EventHandler(this.btnHist_Click);
            // 
            // edtTotalNum
            // 
            this.edtTotalNum.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.edtTotalNum.BackColor = System.Drawing.SystemColors.Window;
            this.edtTotalNum.Font = new System.Drawing.Font("ＭＳ Ｐ明朝", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.edtTotalNum.ImeMode = System.Windows.Forms.ImeMode.Hiragana;
            this.edtTotalNum.InputEnabled = true;
            this.edtTotalNum.Location = new System.Drawing.Point(463, 110);
            this.edtTotalNum.Name = "edtTotalNum";
            this.edtTotalNum.SearchType = SEARCHTYPE.NONE;
            this.edtTotalNum.Size = new System.Drawing.Size(63, 19);
            this.edtTotalNum.TabIndex = 14;
            this.edtTotalNum.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // btnViewList
            // 
            this.btnViewList.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnViewList.Font = new System.Drawing.Font("ＭＳ Ｐ明朝", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btnViewList.Location = new System.Drawing.Point(460, 131);
            this.btnViewList.Name = "btnViewList";
            this.btnViewList.Size = new System.Drawing.Size(83, 28);
            this.btnViewList.TabIndex = 15;
            this.btnViewList.Text = "一覧表示";
            this.btnViewList.UseVisualStyleBackColor = true;
            this.btnViewList.Click += new System.EventHandler(this.btnViewList_Click);
            // 
            // KSSearchUtaComp
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnHanrei);
            this.Controls.Add(this.btnShioriAdd);
            this.Controls.Add(this.btnShioriYobi);
            this.Controls.Add(this.btnHist);
            this.Controls.Add(this.btnClear);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.edtTotalNum);
            this.Controls.Add(this.btnBack);
            this.Controls.Add(this.btnViewList);
            this.Controls.Add(this.btnSearch);
            this.Controls.Add(this.chkNotSearch);
            this.Font = new System.Drawing.Font("ＭＳ 明朝", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "KSSearchUtaComp";
            this.Size = new System.Drawing.Size(549, 329);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

    }
}
