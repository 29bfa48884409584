namespace waka.gui.lib.Form
{
    partial class FormHonbun
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormHonbun));
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.btnLast = new System.Windows.Forms.Button();
            this.btnNext = new System.Windows.Forms.Button();
            this.btnPrev = new System.Windows.Forms.Button();
            this.btnTop = new System.Windows.Forms.Button();
            this.lblMado1 = new System.Windows.Forms.Label();
            this.cmbMadoLeft = new System.Windows.Forms.ComboBox();
            this.lblMado2 = new System.Windows.Forms.Label();
            this.cmbMadoRight = new System.Windows.Forms.ComboBox();
            this.flowLayoutPanel2 = new System.Windows.Forms.FlowLayoutPanel();
            this.btnKaidai = new System.Windows.Forms.Button();
            this.btnPrint = new System.Windows.Forms.Button();
            this.btnDownload = new System.Windows.Forms.Button();
            this.btnChuki = new System.Windows.Forms.Button();
            this.btnCopy = new System.Windows.Forms.Button();
            this.btnBackToList = new System.Windows.Forms.Button();
            this.btnCloseAll = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.lblChosu = new System.Windows.Forms.Label();
            this.cmbChosu = new System.Windows.Forms.ComboBox();
            this.pnlChosu = new System.Windows.Forms.Panel();
            this.btnChosuNext = new System.Windows.Forms.Button();
            this.btnChosuBack = new System.Windows.Forms.Button();
            this.btnCascade = new System.Windows.Forms.Button();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.wwTextView = new waka.gui.lib.Controls.WakaTextView();
            this.hScrollBar = new System.Windows.Forms.HScrollBar();
            this.vScrollBar = new System.Windows.Forms.VScrollBar();
            this.flowLayoutPanel1.SuspendLayout();
            this.flowLayoutPanel2.SuspendLayout();
            this.pnlChosu.SuspendLayout();
            this.SuspendLayout();
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.Controls.Add(this.btnLast);
            this.flowLayoutPanel1.Controls.Add(this.btnNext);
            this.flowLayoutPanel1.Controls.Add(this.btnPrev);
            this.flowLayoutPanel1.Controls.Add(this.btnTop);
            this.flowLayoutPanel1.Controls.Add(this.lblMado1);
            this.flowLayoutPanel1.Controls.Add(this.cmbMadoLeft);
            this.flowLayoutPanel1.Controls.Add(this.lblMado2);
            this.flowLayoutPanel1.Controls.Add(this.cmbMadoRight);
            this.flowLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.flowLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.flowLayoutPanel1.Margin = new System.Windows.Forms.Padding(5);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Padding = new System.Windows.Forms.Padding(3);
            this.flowLayoutPanel1.Size = new System.Drawing.Size(788, 31);
            this.flowLayoutPanel1.TabIndex = 4;
            this.flowLayoutPanel1.WrapContents = false;
            // 
            // btnLast
            // 
            this.btnLast.Location = new System.Drawing.Point(3, 3);
            this.btnLast.Margin = new System.Windows.Forms.Padding(0);
            this.btnLast.Name = "btnLast";
            this.btnLast.Size = new System.Drawing.Size(25, 23);
            this.btnLast.TabIndex = 6;
            this.btnLast.Tag = "last";
            this.btnLast.Text = "<<";
            this.toolTip1.SetToolTip(this.btnLast, "最終ページ");
            this.btnLast.UseVisualStyleBackColor = true;
            this.btnLast.Click += new System.EventHandler(this.btnMovePage_Click);
            // 
            // btnNext
            // 
            this.btnNext.Location = new System.Drawing.Point(28, 3);
            this.btnNext.Margin = new System.Windows.Forms.Padding(0);
            this.btnNext.Name = "btnNext";
            this.btnNext.Size = new System.Drawing.Size(25, 23);
            this.btnNext.TabIndex = 5;
            this.btnNext.Tag = "next";
            this.btnNext.Text = "<";
            this.toolTip1.SetToolTip(this.btnNext, "次のページ");
            this.btnNext.UseVisualStyleBackColor = true;
            this.btnNext.Click += new System.EventHandler(this.btnMovePage_Click);
            // 
            // btnPrev
            // 
            this.btnPrev.Location = new System.Drawing.Point(53, 3);
            this.btnPrev.Margin = new System.Windows.Forms.Padding(0);
            this.btnPrev.Name = "btnPrev";
            this.btnPrev.Size = new System.Drawing.Size(25, 23);
            this.btnPrev.TabIndex = 4;
            this.btnPrev.Tag = "prev";
            this.btnPrev.Text = ">";
            this.toolTip1.SetToolTip(this.btnPrev, "前のページ");
            this.btnPrev.UseVisualStyleBackColor = true;
            this.btnPrev.Click += new System.EventHandler(this.btnMovePage_Click);
            // 
            // btnTop
            // 
            this.btnTop.Location = new System.Drawing.Point(78, 3);
            this.btnTop.Margin = new System.Windows.Forms.Padding(0);
            this.btnTop.Name = "btnTop";
            this.btnTop.Size = new System.Drawing.Size(25, 23);
            this.btnTop.TabIndex = 7;
            this.btnTop.Tag = "top";
            this.btnTop.Text = ">>";
            this.toolTip1.SetToolTip(this.btnTop, "先頭ページ");
            this.btnTop.UseVisualStyleBackColor = true;
            this.btnTop.Click += new System.EventHandler(this.btnMovePage_Click);
            // 
            // lblMado1
            // 
            this.lblMado1.AutoSize = true;
            this.lblMado1.Location = new System.Drawing.Point(106, 10);
            this.lblMado1.Margin = new System.Windows.Forms.Padding(3, 7, 3, 0);
            this.lblMado1.Name = "lblMado1";
            this.lblMado1.Size = new System.Drawing.Size(107, 12);
            this.lblMado1.TabIndex = 8;
            this.lblMado1.Text = "◆歌人名・系統番号";
            // 
            // cmbMadoLeft
            // 
            this.cmbMadoLeft.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbMadoLeft.Font = new System.Drawing.Font("ＭＳ 明朝", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.cmbMadoLeft.FormattingEnabled = true;
            this.cmbMadoLeft.Location = new System.Drawing.Point(219, 6);
            this.cmbMadoLeft.Name = "cmbMadoLeft";
            this.cmbMadoLeft.Size = new System.Drawing.Size(254, 20);
            this.cmbMadoLeft.TabIndex = 10;
            this.cmbMadoLeft.SelectionChangeCommitted += new System.EventHandler(this.cmbMadoLeft_SelectedIndexChanged);
            // 
            // lblMado2
            // 
            this.lblMado2.AutoSize = true;
            this.lblMado2.Location = new System.Drawing.Point(479, 10);
            this.lblMado2.Margin = new System.Windows.Forms.Padding(3, 7, 3, 0);
            this.lblMado2.Name = "lblMado2";
            this.lblMado2.Size = new System.Drawing.Size(83, 12);
            this.lblMado2.TabIndex = 8;
            this.lblMado2.Text = "◆歌集名・底本";
            // 
            // cmbMadoRight
            // 
            this.cmbMadoRight.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cmbMadoRight.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbMadoRight.Font = new System.Drawing.Font("ＭＳ 明朝", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.cmbMadoRight.FormattingEnabled = true;
            this.cmbMadoRight.Location = new System.Drawing.Point(568, 6);
            this.cmbMadoRight.Name = "cmbMadoRight";
            this.cmbMadoRight.Size = new System.Drawing.Size(210, 20);
            this.cmbMadoRight.TabIndex = 11;
            this.cmbMadoRight.SelectionChangeCommitted += new System.EventHandler(this.cmbMadoRight_SelectedIndexChanged);
            // 
            // flowLayoutPanel2
            // 
            this.flowLayoutPanel2.Controls.Add(this.btnKaidai);
            this.flowLayoutPanel2.Controls.Add(this.btnPrint);
            this.flowLayoutPanel2.Controls.Add(this.btnDownload);
            this.flowLayoutPanel2.Controls.Add(this.btnChuki);
            this.flowLayoutPanel2.Controls.Add(this.btnCopy);
            this.flowLayoutPanel2.Controls.Add(this.btnBackToList);
            this.flowLayoutPanel2.Controls.Add(this.btnCloseAll);
            this.flowLayoutPanel2.Controls.Add(this.btnClose);
            this.flowLayoutPanel2.Controls.Add(this.lblChosu);
            this.flowLayoutPanel2.Controls.Add(this.cmbChosu);
            this.flowLayoutPanel2.Controls.Add(this.pnlChosu);
            this.flowLayoutPanel2.Controls.Add(this.btnCascade);
            this.flowLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Right;
            this.flowLayoutPanel2.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.flowLayoutPanel2.Location = new System.Drawing.Point(705, 31);
            this.flowLayoutPanel2.Name = "flowLayoutPanel2";
            this.flowLayoutPanel2.Size = new System.Drawing.Size(83, 601);
            this.flowLayoutPanel2.TabIndex = 5;
            this.flowLayoutPanel2.WrapContents = false;
            // 
            // btnKaidai
            // 
            this.btnKaidai.Location = new System.Drawing.Point(3, 3);
            this.btnKaidai.Name = "btnKaidai";
            this.btnKaidai.Size = new System.Drawing.Size(75, 30);
            this.btnKaidai.TabIndex = 0;
            this.btnKaidai.Text = "解題";
            this.btnKaidai.UseVisualStyleBackColor = true;
            this.btnKaidai.Click += new System.EventHandler(this.btnKaidai_Click);
            // 
            // btnPrint
            // 
            this.btnPrint.Location = new System.Drawing.Point(3, 36);
            this.btnPrint.Margin = new System.Windows.Forms.Padding(3, 0, 3, 3);
            this.btnPrint.Name = "btnPrint";
            this.btnPrint.Size = new System.Drawing.Size(75, 30);
            this.btnPrint.TabIndex = 0;
            this.btnPrint.Text = "印刷";
            this.toolTip1.SetToolTip(this.btnPrint, "ドキュメントを印刷します");
            this.btnPrint.UseVisualStyleBackColor = true;
            this.btnPrint.Click += new System.EventHandler(this.btnPrint_Click);
            // 
            // btnDownload
            // 
            this.btnDownload.Location = new System.Drawing.Point(3, 69);
            this.btnDownload.Margin = new System.Windows.Forms.Padding(3, 0, 3, 3);
            this.btnDownload.Name = "btnDownload";
            this.btnDownload.Size = new System.Drawing.Size(75, 30);
            this.btnDownload.TabIndex = 0;
            this.btnDownload.Text = "ダウンロード";
            this.toolTip1.SetToolTip(this.btnDownload, "ファイルへ出力します");
            this.btnDownload.UseVisualStyleBackColor = true;
            this.btnDownload.Click += new System.EventHandler(this.btnDownload_Click);
            // 
            // btnChuki
            // 
            this.btnChuki.Enabled = false;
            this.btnChuki.Location = new System.Drawing.Point(3, 102);
            this.btnChuki.Margin = new System.Windows.Forms.Padding(3, 0, 3, 3);
            this.btnChuki.Name = "btnChuki";
            this.btnChuki.Size = new System.Drawing.Size(75, 30);
            this.btnChuki.TabIndex = 6;
            this.btnChuki.Text = "注記";
            this.toolTip1.SetToolTip(this.btnChuki, "本文画面で選択された箇所をクリップボードへコピーします");
            this.btnChuki.UseVisualStyleBackColor = true;
            // 
            // btnCopy
            // 
            this.btnCopy.Location = new System.Drawing.Point(3, 135);
            this.btnCopy.Margin = new System.Windows.Forms.Padding(3, 0, 3, 3);
            this.btnCopy.Name = "btnCopy";
            this.btnCopy.Size = new System.Drawing.Size(75, 30);
            this.btnCopy.TabIndex = 0;
            this.btnCopy.Text = "コピー";
            this.toolTip1.SetToolTip(this.btnCopy, "本文画面で選択された箇所をクリップボードへコピーします");
            this.btnCopy.UseVisualStyleBackColor = true;
            this.btnCopy.Click += new System.EventHandler(this.btnCopy_Click);
            // 
            // btnBackToList
            // 
            this.btnBackToList.Location = new System.Drawing.Point(3, 168);
            this.btnBackToList.Margin = new System.Windows.Forms.Padding(3, 0, 3, 3);
            this.btnBackToList.Name = "btnBackToList";
            this.btnBackToList.Size = new System.Drawing.Size(75, 30);
            this.btnBackToList.TabIndex = 0;
            this.btnBackToList.Text = "一覧へ戻る";
            this.toolTip1.SetToolTip(this.btnBackToList, "一覧表示へ戻ります");
            this.btnBackToList.UseVisualStyleBackColor = true;
            this.btnBackToList.Click += new System.EventHandler(this.btnBackToList_Click);
            // 
            // btnCloseAll
            // 
            this.btnCloseAll.Location = new System.Drawing.Point(3, 201);
            this.btnCloseAll.Margin = new System.Windows.Forms.Padding(3, 0, 3, 3);
            this.btnCloseAll.Name = "btnCloseAll";
            this.btnCloseAll.Size = new System.Drawing.Size(75, 30);
            this.btnCloseAll.TabIndex = 0;
            this.btnCloseAll.Text = "全て閉じる";
            this.toolTip1.SetToolTip(this.btnCloseAll, "本文画面をすべて閉じます");
            this.btnCloseAll.UseVisualStyleBackColor = true;
            this.btnCloseAll.Click += new System.EventHandler(this.btnCloseAll_Click);
            // 
            // btnClose
            // 
            this.btnClose.Location = new System.Drawing.Point(3, 234);
            this.btnClose.Margin = new System.Windows.Forms.Padding(3, 0, 3, 3);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 30);
            this.btnClose.TabIndex = 0;
            this.btnClose.Text = "閉じる";
            this.toolTip1.SetToolTip(this.btnClose, "この画面を閉じます");
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // lblChosu
            // 
            this.lblChosu.AutoSize = true;
            this.lblChosu.Location = new System.Drawing.Point(3, 277);
            this.lblChosu.Margin = new System.Windows.Forms.Padding(3, 10, 3, 0);
            this.lblChosu.Name = "lblChosu";
            this.lblChosu.Size = new System.Drawing.Size(65, 12);
            this.lblChosu.TabIndex = 1;
            this.lblChosu.Text = "丁数ジャンプ";
            // 
            // cmbChosu
            // 
            this.cmbChosu.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbChosu.FormattingEnabled = true;
            this.cmbChosu.Location = new System.Drawing.Point(3, 292);
            this.cmbChosu.Name = "cmbChosu";
            this.cmbChosu.Size = new System.Drawing.Size(77, 20);
            this.cmbChosu.TabIndex = 2;
            this.cmbChosu.SelectionChangeCommitted += new System.EventHandler(this.cmbChosu_SelectedIndexChanged);
            // 
            // pnlChosu
            // 
            this.pnlChosu.Controls.Add(this.btnChosuNext);
            this.pnlChosu.Controls.Add(this.btnChosuBack);
            this.pnlChosu.Location = new System.Drawing.Point(3, 318);
            this.pnlChosu.Name = "pnlChosu";
            this.pnlChosu.Size = new System.Drawing.Size(80, 30);
            this.pnlChosu.TabIndex = 5;
            // 
            // btnChosuNext
            // 
            this.btnChosuNext.Location = new System.Drawing.Point(3, 3);
            this.btnChosuNext.Name = "btnChosuNext";
            this.btnChosuNext.Size = new System.Drawing.Size(35, 23);
            this.btnChosuNext.TabIndex = 3;
            this.btnChosuNext.Text = "<";
            this.btnChosuNext.UseVisualStyleBackColor = true;
            this.btnChosuNext.Click += new System.EventHandler(this.btnChosuNext_Click);
            // 
            // btnChosuBack
            // 
            this.btnChosuBack.Location = new System.Drawing.Point(39, 3);
            this.btnChosuBack.Margin = new System.Windows.Forms.Padding(0);
            this.btnChosuBack.Name = "btnChosuBack";
            this.btnChosuBack.Size = new System.Drawing.Size(35, 23);
            this.btnChosuBack.TabIndex = 3;
            this.btnChosuBack.Text = ">";
            this.btnChosuBack.UseVisualStyleBackColor = true;
            this.btnChosuBack.Click += new System.EventHandler(this.btnChosuBack_Click);
            // 
            // btnCascade
            // 
            this.btnCascade.Location = new System.Drawing.Point(3, 351);
            this.btnCascade.Margin = new System.Windows.Forms.Padding(3, 0, 3, 3);
            this.btnCascade.Name = "btnCascade";
            this.btnCascade.Size = new System.Drawing.Size(75, 30);
            this.btnCascade.TabIndex = 0;
            this.btnCascade.Text = "重ねて表示";
            this.btnCascade.UseVisualStyleBackColor = true;
            this.btnCascade.Click += new System.EventHandler(this.btnCascade_Click);
            // 
            // wwTextView
            // 
            this.wwTextView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.wwTextView.AppType = default(wakalib.login.Models.WTLogin.AppType);
            this.wwTextView.BackColor = System.Drawing.Color.White;
            this.wwTextView.FileName = null;
            this.wwTextView.GaijiDir = null;
            this.wwTextView.Gyokan = 1.8F;
            this.wwTextView.HonbunSize = 0F;
            this.wwTextView.isNariyuki = false;
            this.wwTextView.Location = new System.Drawing.Point(1, 31);
            this.wwTextView.Name = "wwTextView";
            this.wwTextView.Size = new System.Drawing.Size(701, 600);
            this.wwTextView.Story = null;
            this.wwTextView.TabIndex = 0;
            this.wwTextView.Text = "wwTextView1";
            this.wwTextView.Click += new System.EventHandler(this.wwTextView_Click);
            // 
            // hScrollBar
            // 
            this.hScrollBar.Location = new System.Drawing.Point(112, 499);
            this.hScrollBar.Name = "hScrollBar";
            this.hScrollBar.Size = new System.Drawing.Size(80, 17);
            this.hScrollBar.TabIndex = 6;
            // 
            // vScrollBar
            // 
            this.vScrollBar.Location = new System.Drawing.Point(195, 375);
            this.vScrollBar.Name = "vScrollBar";
            this.vScrollBar.Size = new System.Drawing.Size(17, 80);
            this.vScrollBar.TabIndex = 7;
            // 
            // FormHonbun
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(788, 632);
            this.Controls.Add(this.vScrollBar);
            this.Controls.Add(this.hScrollBar);
            this.Controls.Add(this.flowLayoutPanel2);
            this.Controls.Add(this.flowLayoutPanel1);
            this.Controls.Add(this.wwTextView);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FormHonbun";
            this.Text = "本文表示";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormHonbun_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FormHonbun_FormClosed);
            this.Load += new System.EventHandler(this.FormHonbun_Load);
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            this.flowLayoutPanel2.ResumeLayout(false);
            this.flowLayoutPanel2.PerformLayout();
            this.pnlChosu.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private waka.gui.lib.Controls.WakaTextView wwTextView;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.Button btnLast;
        private System.Windows.Forms.Button btnTop;
        private System.Windows.Forms.Button btnPrev;
        private System.Windows.Forms.Button btnNext;
        private System.Windows.Forms.Label lblMado1;
        private System.Windows.Forms.Label lblMado2;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel2;
        private System.Windows.Forms.Button btnKaidai;
        private System.Windows.Forms.Button btnPrint;
        private System.Windows.Forms.Button btnDownload;
        private System.Windows.Forms.Button btnCopy;
        private System.Windows.Forms.Button btnBackToList;
        private System.Windows.Forms.Button btnCloseAll;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.Label lblChosu;
        private System.Windows.Forms.ComboBox cmbChosu;
        private System.Windows.Forms.Button btnCascade;
        private System.Windows.Forms.Panel pnlChosu;
        private System.Windows.Forms.Button btnChosuNext;
        private System.Windows.Forms.Button btnChosuBack;
        private System.Windows.Forms.ComboBox cmbMadoLeft;
        private System.Windows.Forms.ComboBox cmbMadoRight;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.HScrollBar hScrollBar;
        private System.Windows.Forms.VScrollBar vScrollBar;
        private System.Windows.Forms.Button btnChuki;
    }
}
