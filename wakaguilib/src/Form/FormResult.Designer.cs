namespace waka.gui.lib.Form
{
    partial class FormResult
    {
        /// <summary>
        /// 必要なデザイナー変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージリソースを破棄する場合は true を指定し、その他の場合は false を指定します。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナーで生成されたコード

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormResult));
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.rdoSortKansu = new System.Windows.Forms.RadioButton();
            this.rdoSortYear = new System.Windows.Forms.RadioButton();
            this.rdoSortHatuku = new System.Windows.Forms.RadioButton();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.edtSel = new System.Windows.Forms.TextBox();
            this.edtNum = new System.Windows.Forms.TextBox();
            this.lstView = new waka.gui.lib.Controls.KSListBox();
            this.btnViewHonbun = new System.Windows.Forms.Button();
            this.btnDeselect = new System.Windows.Forms.Button();
            this.btnCopy = new System.Windows.Forms.Button();
            this.btnPrint = new System.Windows.Forms.Button();
            this.btnSearchList = new System.Windows.Forms.Button();
            this.btnViewChange = new System.Windows.Forms.Button();
            this.btnSearchShibori = new System.Windows.Forms.Button();
            this.btnBack = new System.Windows.Forms.Button();
            this.linkPreview = new System.Windows.Forms.LinkLabel();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.groupBox1.Controls.Add(this.rdoSortHatuku);
            this.groupBox1.Controls.Add(this.rdoSortYear);
            this.groupBox1.Controls.Add(this.rdoSortKansu);
            this.groupBox1.Location = new System.Drawing.Point(3, 6);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(333, 42);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "並び替え";
            // 
            // rdoSortKansu
            // 
            this.rdoSortKansu.AutoSize = true;
            this.rdoSortKansu.Location = new System.Drawing.Point(8, 18);
            this.rdoSortKansu.Name = "rdoSortKansu";
            this.rdoSortKansu.Size = new System.Drawing.Size(88, 19);
            this.rdoSortKansu.TabIndex = 0;
            this.rdoSortKansu.TabStop = true;
            this.rdoSortKansu.Text = "集巻数順";
            this.rdoSortKansu.UseVisualStyleBackColor = true;
            this.rdoSortKansu.CheckedChanged += new System.EventHandler(this.rdoSort_CheckedChanged);
            // 
            // rdoSortYear
            // 
            this.rdoSortYear.AutoSize = true;
            this.rdoSortYear.Location = new System.Drawing.Point(98, 18);
            this.rdoSortYear.Name = "rdoSortYear";
            this.rdoSortYear.Size = new System.Drawing.Size(103, 19);
            this.rdoSortYear.TabIndex = 1;
            this.rdoSortYear.TabStop = true;
            this.rdoSortYear.Text = "集成立年順";
            this.rdoSortYear.UseVisualStyleBackColor = true;
            this.rdoSortYear.CheckedChanged += new System.EventHandler(this.rdoSort_CheckedChanged);
            // 
            // rdoSortHatuku
            // 
            this.rdoSortHatuku.AutoSize = true;
            this.rdoSortHatuku.Location = new System.Drawing.Point(205, 18);
            this.rdoSortHatuku.Name = "rdoSortHatuku";
            this.rdoSortHatuku.Size = new System.Drawing.Size(118, 19);
            this.rdoSortHatuku.TabIndex = 1;
            this.rdoSortHatuku.TabStop = true;
            this.rdoSortHatuku.Text = "初句五十音順";
            this.rdoSortHatuku.UseVisualStyleBackColor = true;
            this.rdoSortHatuku.CheckedChanged += new System.EventHandler(this.rdoSort_CheckedChanged);
            // 
            // groupBox2
            // 
            this.groupBox2.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.groupBox2.Controls.Add(this.label2);
            this.groupBox2.Controls.Add(this.label1);
            this.groupBox2.Controls.Add(this.edtSel);
            this.groupBox2.Controls.Add(this.edtNum);
            this.groupBox2.Location = new System.Drawing.Point(343, 6);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(248, 42);
            this.groupBox2.TabIndex = 1;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "件数";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(118, 20);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(52, 15);
            this.label2.TabIndex = 1;
            this.label2.Text = "選択行";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(84, 21);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(22, 15);
            this.label1.TabIndex = 1;
            this.label1.Text = "件";
            // 
            // edtSel
            // 
            this.edtSel.Location = new System.Drawing.Point(167, 17);
            this.edtSel.Name = "edtSel";
            this.edtSel.Size = new System.Drawing.Size(75, 22);
            this.edtSel.TabIndex = 0;
            // 
            // edtNum
            // 
            this.edtNum.Location = new System.Drawing.Point(7, 18);
            this.edtNum.Name = "edtNum";
            this.edtNum.Size = new System.Drawing.Size(75, 22);
            this.edtNum.TabIndex = 0;
            // 
            // lstView
            // 
            this.lstView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lstView.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.lstView.Font = new System.Drawing.Font("ＭＳ 明朝", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lstView.FormattingEnabled = true;
            this.lstView.HorizontalScrollbar = true;
            this.lstView.ItemHeight = 15;
            this.lstView.Location = new System.Drawing.Point(3, 51);
            this.lstView.Name = "lstView";
            this.lstView.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.lstView.Size = new System.Drawing.Size(589, 424);
            this.lstView.TabIndex = 2;
            this.lstView.SelectedIndexChanged += new System.EventHandler(this.lstView_SelectedIndexChanged);
            this.lstView.DoubleClick += new System.EventHandler(this.lstView_DoubleClick);
            // 
            // btnViewHonbun
            // 
            this.btnViewHonbun.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnViewHonbun.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnViewHonbun.Location = new System.Drawing.Point(597, 54);
            this.btnViewHonbun.Name = "btnViewHonbun";
            this.btnViewHonbun.Size = new System.Drawing.Size(83, 28);
            this.btnViewHonbun.TabIndex = 3;
            this.btnViewHonbun.Text = "本文表示";
            this.btnViewHonbun.UseVisualStyleBackColor = true;
            this.btnViewHonbun.Click += new System.EventHandler(this.btnViewHonbun_Click);
            // 
            // btnDeselect
            // 
            this.btnDeselect.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnDeselect.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnDeselect.Location = new System.Drawing.Point(597, 82);
            this.btnDeselect.Name = "btnDeselect";
            this.btnDeselect.Size = new System.Drawing.Size(83, 28);
            this.btnDeselect.TabIndex = 4;
            this.btnDeselect.Text = "選択解除";
            this.btnDeselect.UseVisualStyleBackColor = true;
            this.btnDeselect.Click += new System.EventHandler(this.btnDeselect_Click);
            // 
            // btnCopy
            // 
            this.btnCopy.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCopy.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnCopy.Location = new System.Drawing.Point(597, 111);
            this.btnCopy.Name = "btnCopy";
            this.btnCopy.Size = new System.Drawing.Size(83, 28);
            this.btnCopy.TabIndex = 5;
            this.btnCopy.Text = "コピー";
            this.btnCopy.UseVisualStyleBackColor = true;
            this.btnCopy.Click += new System.EventHandler(this.btnCopy_Click);
            // 
            // btnPrint
            // 
            this.btnPrint.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnPrint.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnPrint.Location = new System.Drawing.Point(597, 139);
            this.btnPrint.Name = "btnPrint";
            this.btnPrint.Size = new System.Drawing.Size(83, 28);
            this.btnPrint.TabIndex = 6;
            this.btnPrint.Text = "印刷";
            this.btnPrint.UseVisualStyleBackColor = true;
            this.btnPrint.Click += new System.EventHandler(this.btnPrint_Click);
            // 
            // btnSearchList
            // 
            this.btnSearchList.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSearchList.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnSearchList.Location = new System.Drawing.Point(597, 186);
            this.btnSearchList.Name = "btnSearchList";
            this.btnSearchList.Size = new System.Drawing.Size(83, 28);
            this.btnSearchList.TabIndex = 8;
            this.btnSearchList.Text = "一覧検索";
            this.btnSearchList.UseVisualStyleBackColor = true;
            this.btnSearchList.Click += new System.EventHandler(this.btnSearchList_Click);
            // 
            // btnViewChange
            // 
            this.btnViewChange.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnViewChange.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnViewChange.Location = new System.Drawing.Point(597, 214);
            this.btnViewChange.Name = "btnViewChange";
            this.btnViewChange.Size = new System.Drawing.Size(83, 28);
            this.btnViewChange.TabIndex = 9;
            this.btnViewChange.Text = "簡易表示";
            this.btnViewChange.UseVisualStyleBackColor = true;
            this.btnViewChange.Click += new System.EventHandler(this.btnViewChange_Click);
            // 
            // btnSearchShibori
            // 
            this.btnSearchShibori.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSearchShibori.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnSearchShibori.Location = new System.Drawing.Point(597, 242);
            this.btnSearchShibori.Name = "btnSearchShibori";
            this.btnSearchShibori.Size = new System.Drawing.Size(83, 28);
            this.btnSearchShibori.TabIndex = 10;
            this.btnSearchShibori.Text = "絞り込み";
            this.btnSearchShibori.UseVisualStyleBackColor = true;
            this.btnSearchShibori.Click += new System.EventHandler(this.btnSearchShibori_Click);
            // 
            // btnBack
            // 
            this.btnBack.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnBack.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnBack.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnBack.Location = new System.Drawing.Point(597, 270);
            this.btnBack.Name = "btnBack";
            this.btnBack.Size = new System.Drawing.Size(83, 28);
            this.btnBack.TabIndex = 11;
            this.btnBack.Text = "戻る";
            this.btnBack.UseVisualStyleBackColor = true;
            this.btnBack.Click += new System.EventHandler(this.btnBack_Click);
            // 
            // linkPreview
            // 
            this.linkPreview.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.linkPreview.AutoSize = true;
            this.linkPreview.Font = new System.Drawing.Font("ＭＳ Ｐ明朝", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.linkPreview.Location = new System.Drawing.Point(624, 170);
            this.linkPreview.Name = "linkPreview";
            this.linkPreview.Size = new System.Drawing.Size(69, 14);
            this.linkPreview.TabIndex = 7;
            this.linkPreview.TabStop = true;
            this.linkPreview.Text = "プレビュー";
            this.linkPreview.Visible = false;
            this.linkPreview.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkPreview_LinkClicked);
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel1});
            this.statusStrip1.Location = new System.Drawing.Point(0, 481);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Padding = new System.Windows.Forms.Padding(1, 0, 16, 0);
            this.statusStrip1.Size = new System.Drawing.Size(685, 28);
            this.statusStrip1.TabIndex = 34;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // toolStripStatusLabel1
            // 
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            this.toolStripStatusLabel1.Size = new System.Drawing.Size(168, 23);
            this.toolStripStatusLabel1.Text = "toolStripStatusLabel1";
            // 
            // FormResult
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnBack;
            this.ClientSize = new System.Drawing.Size(685, 509);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.linkPreview);
            this.Controls.Add(this.btnBack);
            this.Controls.Add(this.btnSearchShibori);
            this.Controls.Add(this.btnViewChange);
            this.Controls.Add(this.btnSearchList);
            this.Controls.Add(this.btnPrint);
            this.Controls.Add(this.btnCopy);
            this.Controls.Add(this.btnDeselect);
            this.Controls.Add(this.btnViewHonbun);
            this.Controls.Add(this.lstView);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Font = new System.Drawing.Font("ＭＳ Ｐ明朝", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FormResult";
            this.Text = "検索結果";
            this.Load += new System.EventHandler(this.FormResult_Load);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FormResult_FormClosed);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormResult_FormClosing);
            this.Resize += new System.EventHandler(this.FormResult_Resize);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.RadioButton rdoSortYear;
        private System.Windows.Forms.RadioButton rdoSortKansu;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox edtNum;
        private System.Windows.Forms.TextBox edtSel;
        private waka.gui.lib.Controls.KSListBox lstView;
        private System.Windows.Forms.Button btnViewHonbun;
        private System.Windows.Forms.Button btnDeselect;
        private System.Windows.Forms.Button btnCopy;
        private System.Windows.Forms.Button btnPrint;
        private System.Windows.Forms.Button btnSearchList;
        private System.Windows.Forms.Button btnViewChange;
        private System.Windows.Forms.Button btnSearchShibori;
        private System.Windows.Forms.Button btnBack;
        private System.Windows.Forms.LinkLabel linkPreview;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel1;
        private System.Windows.Forms.RadioButton rdoSortHatuku;
    }
}
