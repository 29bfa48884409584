using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Text;
using System.Windows.Forms;
using waka.lib.kjlib;
using waka.lib.Models;
using wakalib.login.Models;

namespace wakamoji.lib.Forms
{
    /// <summary>
    /// 文字パッド: パッドファイル(UTF-8, 1行1項目)の文字を並べ、押した文字を TargetEdit のカーソル位置に入れる。
    /// 左の一覧(VisibleSplitVert)は項目そのもので、ダブルクリックで項目ごと入れる
    /// </summary>
    public class FormMojiPad : System.Windows.Forms.Form
    {
        private Panel panelPath;
        private Label lblPath;
        private SplitContainer splitVert;
        private ListBox lstItem;
        private FlowLayoutPanel pnlMoji;

        private TextBox targetEdit_;

        private string RegName
        {
            get { return WTLogin.RegMain + "\\FormMojiPad"; }
        }

        public FormMojiPad()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 文字を入れる先。持ち主のフォームの上に出るようにする
        /// </summary>
        public TextBox TargetEdit
        {
            get { return targetEdit_; }
            set
            {
                targetEdit_ = value;
                System.Windows.Forms.Form owner = value?.FindForm();
                // Owner keeps the pad above the target's form and is reassigned only when that
                // form changes. A null or formless target leaves Owner as it was.
                if (owner != null && owner != this.Owner) this.Owner = owner;
            }
        }
        public bool VisiblePanelPath
        {
            get { return panelPath.Visible; }
            set { panelPath.Visible = value; }
        }
        public bool VisibleSplitVert
        {
            get { return !splitVert.Panel1Collapsed; }
            set { splitVert.Panel1Collapsed = !value; }
        }

        /// <summary>
        /// 保存した大きさを読む。bPos なら位置も戻す
        /// </summary>
        public void readReg(bool bPos)
        {
            Rectangle rc = new Rectangle();
            // If no bounds were saved, the designer size and centered start stay.
            if (RegUtil.readRegBounds(RegName, "FormBounds", ref rc))
            {
                this.Size = rc.Size;
                if (bPos)
                {
                    // Manual is needed, or the start position would replace the restored Location
                    // when the form is shown.
                    this.StartPosition = FormStartPosition.Manual;
                    this.Location = rc.Location;
                }
            }
        }

        /// <summary>
        /// パッドファイルを読み、項目の一覧と、項目に出てくる文字(重複なし、出てきた順)のボタンを作る
        /// </summary>
        public void readGaijiPath(string path)
        {
            lblPath.Text = path;
            lstItem.Items.Clear();
            pnlMoji.SuspendLayout();
            pnlMoji.Controls.Clear();
            HashSet<string> done = new HashSet<string>();
            // One font is shared by all buttons. The fallback name is used when no font name is
            // set.
            Font font = new Font(WakaKankyoUtil.get().FontName ?? "ＭＳ 明朝", 14F);
            foreach (string line in File.ReadAllLines(path, Encoding.UTF8))
            {
                string item = line.Trim();
                if (item.Length == 0) continue;
                lstItem.Items.Add(item);
                // Text elements keep surrogate pairs and combining sequences together, so each
                // button holds a whole character.
                TextElementEnumerator te = StringInfo.GetTextElementEnumerator(item);
                while (te.MoveNext())
                {
                    string moji = te.GetTextElement();
                    // Whitespace is skipped, and done.Add returns false for a repeat, so the item
                    // "ああい" yields two buttons.
                    if (moji.Trim().Length == 0 || !done.Add(moji)) continue;
                    Button btn = new Button();
                    btn.Text = moji;
                    btn.Font = font;
                    btn.Size = new Size(36, 36);
                    btn.Margin = new Padding(1);
                    btn.Click += new EventHandler(this.btnMoji_Click);
                    pnlMoji.Controls.Add(btn);
                }
            }
            pnlMoji.ResumeLayout();
        }

        private void insertText(string text)
        {
            if (targetEdit_ == null || targetEdit_.IsDisposed) return;
            // This replaces any selection in the target, or inserts at the caret.
            targetEdit_.SelectedText = text;
        }

        private void btnMoji_Click(object sender, EventArgs e)
        {
            insertText(((Button)sender).Text);
        }

        private void lstItem_DoubleClick(object sender, EventArgs e)
        {
            if (lstItem.SelectedItem != null) insertText((string)lstItem.SelectedItem);
        }

        private void FormMojiPad_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Only normal-state bounds are saved, so a maximized or minimized size is never
            // stored.
            if (this.WindowState == FormWindowState.Normal)
            {
                RegUtil.writeRegBounds(RegName, "FormBounds", this.Bounds);
            }
            // 呼出し側(KSTextInput)が使い回すので、閉じるボタンでは隠すだけにする
            if (e.CloseReason == CloseReason.UserClosing)
            {
                // Other close reasons, such as the owner closing or shutdown, still close the
                // form.
                e.Cancel = true;
                this.Hide();
            }
        }

        private void InitializeComponent()
        {
            this.panelPath = new Panel();
            this.lblPath = new Label();
            this.splitVert = new SplitContainer();
            this.lstItem = new ListBox();
            this.pnlMoji = new FlowLayoutPanel();
            this.panelPath.SuspendLayout();
            this.splitVert.Panel1.SuspendLayout();
            this.splitVert.Panel2.SuspendLayout();
            this.splitVert.SuspendLayout();
            this.SuspendLayout();
            this.lblPath.Dock = DockStyle.Fill;
            this.lblPath.TextAlign = ContentAlignment.MiddleLeft;
            this.panelPath.Controls.Add(this.lblPath);
            this.panelPath.Dock = DockStyle.Top;
            this.panelPath.Height = 22;
            this.lstItem.Dock = DockStyle.Fill;
            this.lstItem.IntegralHeight = false;
            this.lstItem.DoubleClick += new EventHandler(this.lstItem_DoubleClick);
            this.pnlMoji.Dock = DockStyle.Fill;
            this.pnlMoji.AutoScroll = true;
            this.splitVert.Dock = DockStyle.Fill;
            this.splitVert.Orientation = Orientation.Vertical;
            this.splitVert.SplitterDistance = 120;
            this.splitVert.Panel1.Controls.Add(this.lstItem);
            this.splitVert.Panel2.Controls.Add(this.pnlMoji);
            this.Controls.Add(this.splitVert);
            this.Controls.Add(this.panelPath);
            this.ClientSize = new Size(420, 300);
            this.FormBorderStyle = FormBorderStyle.SizableToolWindow;
            this.Name = "FormMojiPad";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "文字パッド";
            this.FormClosing += new FormClosingEventHandler(this.FormMojiPad_FormClosing);
            this.panelPath.ResumeLayout(false);
            this.splitVert.Panel1.ResumeLayout(false);
            this.splitVert.Panel2.ResumeLayout(false);
            this.splitVert.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
