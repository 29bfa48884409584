using System;
using System.Collections.Generic;
using System.Drawing;
using System.Net;
using System.Windows.Forms;
using waka.lib.Models;
using wakalib.login.Models;

namespace waka.gui.lib.Forms
{
    /// <summary>
    /// 参照: 入力した文字で候補をサーバ(GetOpt～List)から一覧し、選んだ値(ResultText)とID(ResultID)を返す
    /// </summary>
    public class FormSansho : System.Windows.Forms.Form
    {
        private Label lblText;
        private TextBox edtText;
        private Button btnSearch;
        private ListBox lstResult;
        private Label lblCount;
        private Button btnOK;
        private Button btnCancel;

        private SHIBORITYPE type_;
        private List<WTLogin.AppType> appTypes_;
        private string resultText_ = "";
        /// <summary>
        /// Stays null until OK picks an item.
        /// </summary>
        private object resultID_ = null;

        public FormSansho(SHIBORITYPE type, List<WTLogin.AppType> appTypes, string yomi)
        {
            InitializeComponent();
            type_ = type;
            appTypes_ = appTypes;
            edtText.Text = yomi;
            this.Text = getTitle() + "の参照";
        }

        /// <summary>
        /// 検索する文字。表示時にこの文字で候補を一覧する
        /// </summary>
        public string TargetText
        {
            get { return edtText.Text; }
            set { edtText.Text = value; }
        }
        public string ResultText
        {
            get { return resultText_; }
        }
        /// <summary>
        /// 選んだ候補の id (文字列)
        /// </summary>
        public object ResultID
        {
            get { return resultID_; }
        }

        private string getTitle()
        {
            switch (type_)
            {
                case SHIBORITYPE.ku: return "句";
                case SHIBORITYPE.kotahito: return "作者";
            }
            return waka.gui.lib.Models.ShiboriItem.GetTitle(type_);
        }

        /// <summary>
        /// 関数名は GetOpt + 種類名 + List (句は KSTextInput と同じ GetOptKuList, yomi=)。
        /// 値だけを返す種類は同じ値を重ねない
        /// </summary>
        private FormSanshoItem createSanshoItem(string text)
        {
            string name = type_.ToString();
            // For example, kotahito gives GetOptKotahitoList. Only the first letter of the enum
            // name is upper-cased.
            string func = "GetOpt" + char.ToUpper(name[0]) + name.Substring(1) + "List";
            string field = name;
            bool isDistinct = true;
            switch (type_)
            {
                case SHIBORITYPE.ku:
                    field = "yomi";
                    // Only the ku reading passes through daku2sei before it goes into the query.
                    text = WakaUtil.daku2sei(text);
                    break;
                case SHIBORITYPE.kashu:
                case SHIBORITYPE.kokuBunruiId:
                case SHIBORITYPE.kokuShuttenId:
                case SHIBORITYPE.kokuKatagakiId:
                    isDistinct = false;     // ResultID を使う
                    break;
            }
            // The query is "&" + field + "=" + text; for ku the field is yomi, giving "&yomi="
            // plus the converted text.
            return new FormSanshoItem(this.Text, type_, func, "&" + field + "=" + text, field, isDistinct);
        }

        private void search()
        {
            // Cleared first, so after a failed request the list stays empty, the count shows 0件
            // and OK is disabled.
            lstResult.Items.Clear();
            WTContentList list = new WTContentList();
            try
            {
                FormSanshoItem item = createSanshoItem(edtText.Text.Trim());
                string url = WakaKankyoUtil.get().getURLFromFormSanshoItem(item, appTypes_);
                // The request runs on the UI thread, so the form waits until the response arrives.
                var req = WebRequest.Create(url) as HttpWebRequest;
                req.Method = "GET";
                using (var res = req.GetResponse())
                {
                    WakaUtil.CreateContentListFromStream(res.GetResponseStream(), item.IsDistinct, ref list);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("候補を取得できませんでした\n" + ex.Message);
            }
            foreach (WTContent con in list)
            {
                lstResult.Items.Add(con);
            }
            // The first candidate is preselected, so OK works without a click in the list.
            if (lstResult.Items.Count > 0) lstResult.SelectedIndex = 0;
            lblCount.Text = string.Format("{0}件", lstResult.Items.Count);
            btnOK.Enabled = lstResult.Items.Count > 0;
        }

        /// <summary>
        /// Searching on Shown rather than in the constructor lets the form appear before the
        /// blocking request.
        /// </summary>
        private void FormSansho_Shown(object sender, EventArgs e)
        {
            search();
        }

        private void btnSearch_Click(object sender, EventArgs e)
        {
            search();
        }

        private void edtText_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                // Suppressed so Enter does not beep in the single-line box.
                e.SuppressKeyPress = true;
                search();
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            WTContent con = lstResult.SelectedItem as WTContent;
            // Also reached by double-clicking the list. With no selection, nothing happens and the
            // dialog stays open.
            if (con == null) return;
            resultText_ = con.Text;
            resultID_ = con.Id;
            // btnOK has no DialogResult of its own, so a modal dialog closes only when an item has
            // been chosen.
            this.DialogResult = DialogResult.OK;
        }

        private void InitializeComponent()
        {
            this.lblText = new Label();
            this.edtText = new TextBox();
            this.btnSearch = new Button();
            this.lstResult = new ListBox();
            this.lblCount = new Label();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            // 
            // lblText / edtText / btnSearch
            // 
            this.lblText.Text = "検索文字";
            this.lblText.Location = new Point(8, 12);
            this.lblText.AutoSize = true;
            this.edtText.Location = new Point(70, 9);
            this.edtText.Size = new Size(230, 19);
            this.edtText.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.edtText.KeyDown += new KeyEventHandler(this.edtText_KeyDown);
            this.btnSearch.Text = "検索";
            this.btnSearch.Location = new Point(306, 7);
            this.btnSearch.Size = new Size(66, 23);
            this.btnSearch.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnSearch.Click += new EventHandler(this.btnSearch_Click);
            // 
            // lstResult
            // 
            this.lstResult.Location = new Point(8, 36);
            this.lstResult.Size = new Size(364, 316);
            this.lstResult.IntegralHeight = false;
            this.lstResult.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.lstResult.DoubleClick += new EventHandler(this.btnOK_Click);
            // 
            // lblCount / btnOK / btnCancel
            // 
            this.lblCount.Location = new Point(8, 364);
            this.lblCount.AutoSize = true;
            this.lblCount.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.btnOK.Text = "OK";
            this.btnOK.Location = new Point(226, 358);
            this.btnOK.Size = new Size(70, 25);
            this.btnOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            this.btnCancel.Text = "キャンセル";
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(302, 358);
            this.btnCancel.Size = new Size(70, 25);
            this.btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            // 
            // FormSansho
            // 
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(380, 391);
            this.Controls.AddRange(new Control[] { this.lblText, this.edtText, this.btnSearch, this.lstResult, this.lblCount, this.btnOK, this.btnCancel });
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormSansho";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Shown += new EventHandler(this.FormSansho_Shown);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
