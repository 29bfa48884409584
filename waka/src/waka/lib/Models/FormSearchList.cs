using System;
using System.Drawing;
using System.Windows.Forms;

namespace waka.lib.Models
{
    /// <summary>
    /// 一覧検索: 結びつけたリストボックスの項目(ToString)を文字列で探して選択する
    /// </summary>
    public class FormSearchList : System.Windows.Forms.Form
    {
        private TextBox edtSearch;
        private Button btnPrev;
        private Button btnNext;
        private Button btnAll;
        private Button btnClose;
        private ListBox lstLink_;

        public FormSearchList()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 検索対象のリストボックス。表示中でも差し替えられる
        /// </summary>
        public ListBox LinkListBox
        {
            get { return lstLink_; }
            set { lstLink_ = value; }
        }

        /// <summary>
        /// リストボックスを結びつけて表示する。parentがあればその上に出し、bTopMostなら最前面に置く
        /// </summary>
        public void showWithList(ListBox lst, System.Windows.Forms.Form parent, bool bTopMost = false)
        {
            LinkListBox = lst;
            // With an owner set, the form stays above the owner and is closed along with it.
            if (parent != null) this.Owner = parent;
            this.TopMost = bTopMost;
            this.Show();
            this.Activate();
            edtSearch.Focus();
        }

        /// <summary>
        /// The linked list box can be replaced or disposed while this form is hidden, so every
        /// search checks it first. An empty list makes the buttons do nothing.
        /// </summary>
        private bool canSearch()
        {
            return lstLink_ != null && !lstLink_.IsDisposed && lstLink_.Items.Count > 0;
        }

        private void btnNext_Click(object sender, EventArgs e)
        {
            if (canSearch()) WakaListBoxUtil.searchNext(lstLink_, edtSearch.Text);
        }

        private void btnPrev_Click(object sender, EventArgs e)
        {
            if (canSearch()) WakaListBoxUtil.searchPrev(lstLink_, edtSearch.Text);
        }

        private void btnAll_Click(object sender, EventArgs e)
        {
            if (canSearch()) WakaListBoxUtil.searchSelectAll(lstLink_, edtSearch.Text, null);
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Only UserClosing is turned into Hide. Owner closing, application exit and shutdown
        /// really close and dispose the form.
        /// </summary>
        private void FormSearchList_FormClosing(object sender, FormClosingEventArgs e)
        {
            // 呼出し側はインスタンスを使い回すので、閉じるボタンやClose()では隠すだけにする
            if (e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                this.Hide();
            }
        }

        private void InitializeComponent()
        {
            this.edtSearch = new TextBox();
            this.btnPrev = new Button();
            this.btnNext = new Button();
            this.btnAll = new Button();
            this.btnClose = new Button();
            this.SuspendLayout();
            // 
            // edtSearch
            // 
            this.edtSearch.Location = new Point(8, 10);
            this.edtSearch.Size = new Size(330, 19);
            // 
            // buttons
            // 
            this.btnPrev.Text = "前を検索";
            this.btnPrev.Location = new Point(8, 38);
            this.btnPrev.Size = new Size(78, 24);
            this.btnPrev.Click += new EventHandler(this.btnPrev_Click);
            this.btnNext.Text = "次を検索";
            this.btnNext.Location = new Point(92, 38);
            this.btnNext.Size = new Size(78, 24);
            this.btnNext.Click += new EventHandler(this.btnNext_Click);
            this.btnAll.Text = "すべて選択";
            this.btnAll.Location = new Point(176, 38);
            this.btnAll.Size = new Size(78, 24);
            this.btnAll.Click += new EventHandler(this.btnAll_Click);
            this.btnClose.Text = "閉じる";
            this.btnClose.Location = new Point(260, 38);
            this.btnClose.Size = new Size(78, 24);
            this.btnClose.Click += new EventHandler(this.btnClose_Click);
            // 
            // FormSearchList
            // 
            this.AcceptButton = this.btnNext;
            this.CancelButton = this.btnClose;
            this.ClientSize = new Size(346, 70);
            this.Controls.AddRange(new Control[] { this.edtSearch, this.btnPrev, this.btnNext, this.btnAll, this.btnClose });
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormSearchList";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "一覧検索";
            this.FormClosing += new FormClosingEventHandler(this.FormSearchList_FormClosing);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
