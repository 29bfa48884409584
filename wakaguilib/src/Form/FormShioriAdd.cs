using System;
using System.Drawing;
using System.Windows.Forms;
using waka.gui.lib.Models;
using waka.lib.Models;

namespace waka.gui.lib.Form
{
    /// <summary>
    /// しおり登録: 今の検索条件を名前を付けて shiori.txt に書き足す (履歴と同じ形式)
    /// </summary>
    public class FormShioriAdd : System.Windows.Forms.Form
    {
        private TextBox edtName;
        private Button btnOK;
        private Button btnCancel;

        private KSSearchCommon common_;

        public FormShioriAdd(SEARCHTYPE st, KSSearchCommon common)
        {
            common_ = common;
            InitializeComponent();
            // The default name is the current time in the current culture's format. It becomes the
            // group name listed in FormShiori.
            edtName.Text = DateTime.Now.ToString();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // The name is written as typed, even when it is empty.
            common_.writeHistoryFile(SHIORITYPE.Shiori, edtName.Text);
            this.DialogResult = DialogResult.OK;
        }

        private void InitializeComponent()
        {
            this.edtName = new TextBox();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            this.edtName.Location = new Point(8, 10);
            this.edtName.Size = new Size(284, 19);
            this.btnOK.Text = "登録";
            this.btnOK.Location = new Point(146, 38);
            this.btnOK.Size = new Size(70, 25);
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            this.btnCancel.Text = "キャンセル";
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(222, 38);
            this.btnCancel.Size = new Size(70, 25);
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(300, 71);
            this.Controls.AddRange(new Control[] { this.edtName, this.btnOK, this.btnCancel });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormShioriAdd";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "しおり登録";
            this.ResumeLayout(false);
        }
    }
}
