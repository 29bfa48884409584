using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using waka.lib.Models;

namespace waka.gui.lib.Form
{
    /// <summary>
    /// 俳文学大系の作者の参照: 作者のパッドファイル(GetKokuTree の pad_hito_utf8.txt, 1行1名)から選ぶ。
    /// 入力した文字を含む名前だけを一覧する
    /// </summary>
    public class FormSanshoHaiku : System.Windows.Forms.Form
    {
        private TextBox edtText;
        private ListBox lstResult;
        private Button btnOK;
        private Button btnCancel;

        private List<string> names_ = new List<string>();
        private string resultText_ = "";

        public FormSanshoHaiku(SHIBORITYPE type, string text)
        {
            InitializeComponent();
            edtText.Text = text;
            this.Text = waka.gui.lib.Models.ShiboriItem.GetTitle(type) + "の参照";
        }

        public string ResultText
        {
            get { return resultText_; }
        }

        /// <summary>
        /// Names load in Shown, not the constructor, so setting edtText.Text there filters an empty
        /// list and does nothing yet.
        /// </summary>
        private void FormSanshoHaiku_Shown(object sender, EventArgs e)
        {
            try
            {
                string path = WakaUtil.getTempPath();
                WakaUtil.downloadPadPath(WakaUtil.PADTYPE.PAD_HITO, path);
                foreach (string line in File.ReadAllLines(path, Encoding.UTF8))
                {
                    if (line.Trim().Length > 0) names_.Add(line.Trim());
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("作者の一覧を取得できませんでした\n" + ex.Message);
            }
            // Runs even after a failed load, leaving the list empty and OK disabled.
            updateList();
        }

        private void edtText_TextChanged(object sender, EventArgs e)
        {
            updateList();
        }

        private void updateList()
        {
            lstResult.Items.Clear();
            string text = edtText.Text.Trim();
            foreach (string name in names_)
            {
                // An empty filter matches every name, so a blank box lists all authors.
                if (name.Contains(text)) lstResult.Items.Add(name);
            }
            // The first match is preselected so OK can take it without a click.
            if (lstResult.Items.Count > 0) lstResult.SelectedIndex = 0;
            btnOK.Enabled = lstResult.Items.Count > 0;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // A double-click on an empty list arrives here with no selection.
            if (lstResult.SelectedItem == null) return;
            resultText_ = (string)lstResult.SelectedItem;
            this.DialogResult = DialogResult.OK;
        }

        private void InitializeComponent()
        {
            this.edtText = new TextBox();
            this.lstResult = new ListBox();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            this.edtText.Location = new Point(8, 9);
            this.edtText.Size = new Size(284, 19);
            this.edtText.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.edtText.TextChanged += new EventHandler(this.edtText_TextChanged);
            this.lstResult.Location = new Point(8, 36);
            this.lstResult.Size = new Size(284, 280);
            this.lstResult.IntegralHeight = false;
            this.lstResult.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.lstResult.DoubleClick += new EventHandler(this.btnOK_Click);
            this.btnOK.Text = "OK";
            this.btnOK.Location = new Point(146, 322);
            this.btnOK.Size = new Size(70, 25);
            this.btnOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            this.btnCancel.Text = "キャンセル";
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(222, 322);
            this.btnCancel.Size = new Size(70, 25);
            this.btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(300, 355);
            this.Controls.AddRange(new Control[] { this.edtText, this.lstResult, this.btnOK, this.btnCancel });
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormSanshoHaiku";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Shown += new EventHandler(this.FormSanshoHaiku_Shown);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
