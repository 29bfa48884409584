namespace waka.gui.lib.Component
{
    partial class WakaSearchButtonsComp
    {
        private System.Windows.Forms.Label labelNum;
        private System.Windows.Forms.Button btnBack;
        private waka.gui.lib.Controls.KSButton btnViewList;
        private System.Windows.Forms.GroupBox grpKuniShika = new System.Windows.Forms.GroupBox();

        private System.Windows.Forms.GroupBox grpKashuKaidai;
        private System.Windows.Forms.RadioButton rdoKashuAll;
        private System.Windows.Forms.RadioButton rdoKaidaiOnly;
        private System.Windows.Forms.RadioButton rdoKashuOnly;
        private System.Windows.Forms.Button btnClear;
        private System.Windows.Forms.Button btnSearch;
        private System.Windows.Forms.CheckBox chkNotSearch;
        private System.Windows.Forms.Button btnHist;
        private System.Windows.Forms.Button btnSansho;
        private System.Windows.Forms.Button btnShioriYobi;
        private System.Windows.Forms.Button btnShioriAdd;
        private System.Windows.Forms.Button btnHanrei;
        private System.Windows.Forms.FlowLayoutPanel flowApp_ = new System.Windows.Forms.FlowLayoutPanel();

        /// <summary> 
        /// 必要なデザイナ変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.ToolTip toolTip1;
        private Controls.KSTextInput edtTotalNum2;
        private Controls.KSTextInput sanshoYomiEdit_ = null;

        /// <summary> 
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースを破棄する場合は true を指定し、その他の場合は false を指定します。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary> 
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を 
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            labelNum = new System.Windows.Forms.Label();
            btnBack = new System.Windows.Forms.Button();
            grpKashuKaidai = new System.Windows.Forms.GroupBox();
            rdoKashuAll = new System.Windows.Forms.RadioButton();
            rdoKaidaiOnly = new System.Windows.Forms.RadioButton();
            rdoKashuOnly = new System.Windows.Forms.RadioButton();
            btnClear = new System.Windows.Forms.Button();
            btnSearch = new System.Windows.Forms.Button();
            chkNotSearch = new System.Windows.Forms.CheckBox();
            btnHist = new System.Windows.Forms.Button();
            btnSansho = new System.Windows.Forms.Button();
            btnShioriYobi = new System.Windows.Forms.Button();
            btnShioriAdd = new System.Windows.Forms.Button();
            btnHanrei = new System.Windows.Forms.Button();
            toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            btnViewList = new Controls.KSButton();
            edtTotalNum2 = new Controls.KSTextInput();
            grpKashuKaidai.SuspendLayout();
            this.SuspendLayout();
            // 
            // label6
            // 
            labelNum.AutoSize = true;
            labelNum.Location = new System.Drawing.Point(74, 294);
            labelNum.Name = "label6";
            labelNum.Size = new System.Drawing.Size(17, 12);
            labelNum.TabIndex = 7;
            labelNum.Text = "件";
            // 
            // btnBack
            // 
            btnBack.Location = new System.Drawing.Point(6, 473);
            btnBack.Name = "btnBack";
            btnBack.Size = new System.Drawing.Size(88, 28);
            btnBack.TabIndex = 13;
            btnBack.Text = "戻る";
            btnBack.UseVisualStyleBackColor = true;
            btnBack.Click += new System.EventHandler(this.btnBack_Click);
            // 
            // grpKashuKaidai
            // 
            grpKashuKaidai.Controls.Add(rdoKashuAll);
            grpKashuKaidai.Controls.Add(rdoKaidaiOnly);
            grpKashuKaidai.Controls.Add(rdoKashuOnly);
            grpKashuKaidai.Location = new System.Drawing.Point(3, 108);
            grpKashuKaidai.Name = "grpKashuKaidai";
            grpKashuKaidai.Size = new System.Drawing.Size(96, 67);
            grpKashuKaidai.TabIndex = 1;
            grpKashuKaidai.TabStop = false;
            grpKashuKaidai.Text = "検索対象2";
            // 
            // rdoKashuAll
            // 
            rdoKashuAll.AutoSize = true;
            rdoKashuAll.Location = new System.Drawing.Point(5, 48);
            rdoKashuAll.Name = "rdoKashuAll";
            rdoKashuAll.Size = new System.Drawing.Size(47, 16);
            rdoKashuAll.TabIndex = 2;
            rdoKashuAll.TabStop = true;
            rdoKashuAll.Text = "両方";
            rdoKashuAll.UseVisualStyleBackColor = true;
            // 
            // rdoKaidaiOnly
            // 
            rdoKaidaiOnly.AutoSize = true;
            rdoKaidaiOnly.Location = new System.Drawing.Point(5, 32);
            rdoKaidaiOnly.Name = "rdoKaidaiOnly";
            rdoKaidaiOnly.Size = new System.Drawing.Size(70, 16);
            rdoKaidaiOnly.TabIndex = 1;
            rdoKaidaiOnly.TabStop = true;
            rdoKaidaiOnly.Text = "解題のみ";
            rdoKaidaiOnly.UseVisualStyleBackColor = true;
            // 
            // rdoKashuOnly
            // 
            rdoKashuOnly.AutoSize = true;
            rdoKashuOnly.Location = new System.Drawing.Point(5, 16);
            rdoKashuOnly.Name = "rdoKashuOnly";
            rdoKashuOnly.Size = new System.Drawing.Size(70, 16);
            rdoKashuOnly.TabIndex = 0;
            rdoKashuOnly.TabStop = true;
            rdoKashuOnly.Text = "本文のみ";
            rdoKashuOnly.UseVisualStyleBackColor = true;
            // 
            // btnClear
            // 
            btnClear.Location = new System.Drawing.Point(6, 255);
            btnClear.Name = "btnClear";
            btnClear.Size = new System.Drawing.Size(88, 28);
            btnClear.TabIndex = 5;
            btnClear.Text = "条件クリア";
            btnClear.UseVisualStyleBackColor = true;
            btnClear.Click += new System.EventHandler(this.btnClear_Click);
            // 
            // btnSearch
            // 
            btnSearch.Location = new System.Drawing.Point(6, 197);
            btnSearch.Name = "btnSearch";
            btnSearch.Size = new System.Drawing.Size(88, 28);
            btnSearch.TabIndex = 3;
            btnSearch.Text = "検索開始";
            btnSearch.UseVisualStyleBackColor = true;
            btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
            // 
            // chkNotSearch
            // 
            chkNotSearch.AutoSize = true;
            chkNotSearch.Enabled = false;
            chkNotSearch.Location = new System.Drawing.Point(12, 180);
            chkNotSearch.Name = "chkNotSearch";
            chkNotSearch.Size = new System.Drawing.Size(73, 16);
            chkNotSearch.TabIndex = 2;
            chkNotSearch.Text = "NOT検索";
            chkNotSearch.UseVisualStyleBackColor = true;
            // 
            // btnHist
            // 
            btnHist.Location = new System.Drawing.Point(6, 344);
            btnHist.Name = "btnHist";
            btnHist.Size = new System.Drawing.Size(88, 28);
            btnHist.TabIndex = 9;
            btnHist.Text = "履歴";
            btnHist.UseVisualStyleBackColor = true;
            btnHist.Click += new System.EventHandler(this.btnHist_Click);
            // 
            // btnSansho
            // 
            btnSansho.Location = new System.Drawing.Point(6, 226);
            btnSansho.Name = "btnSansho";
            btnSansho.Size = new System.Drawing.Size(88, 28);
            btnSansho.TabIndex = 4;
            btnSansho.Text = "参照";
            btnSansho.UseVisualStyleBackColor = true;
            btnSansho.Click += new System.EventHandler(this.btnSansho_Click);
            // 
            // btnShioriYobi
            // 
            btnShioriYobi.Location = new System.Drawing.Point(6, 372);
            btnShioriYobi.Name = "btnShioriYobi";
            btnShioriYobi.Size = new System.Drawing.Size(88, 28);
            btnShioriYobi.TabIndex = 10;
            btnShioriYobi.Text = "しおり呼出";
            btnShioriYobi.UseVisualStyleBackColor = true;
            btnShioriYobi.Click += new System.EventHandler(this.btnShioriYobi_Click);
            // 
            // btnShioriAdd
            // 
            btnShioriAdd.Location = new System.Drawing.Point(6, 400);
            btnShioriAdd.Name = "btnShioriAdd";
            btnShioriAdd.Size = new System.Drawing.Size(88, 28);
            btnShioriAdd.TabIndex = 11;
            btnShioriAdd.Text = "しおり登録";
            btnShioriAdd.UseVisualStyleBackColor = true;
            btnShioriAdd.Click += new System.EventHandler(this.btnShioriAdd_Click);
            // 
            // btnHanrei
            // 
            btnHanrei.Location = new System.Drawing.Point(6, 428);
            btnHanrei.Name = "btnHanrei";
            btnHanrei.Size = new System.Drawing.Size(88, 28);
            btnHanrei.TabIndex = 12;
            btnHanrei.Text = "序・凡例";
            btnHanrei.UseVisualStyleBackColor = true;
            btnHanrei.Click += new System.EventHandler(this.btnHanrei_Click);
            // 
            // toolTip1
            // 
            toolTip1.AutoPopDelay = 5000;
            toolTip1.InitialDelay = 200;
            toolTip1.ReshowDelay = 100;
            // 
            // btnViewList
            // 
            btnViewList.Location = new System.Drawing.Point(6, 315);
            btnViewList.Name = "btnViewList";
            btnViewList.Size = new System.Drawing.Size(88, 28);
            btnViewList.TabIndex = 8;
            btnViewList.Text = "一覧表示";
            btnViewList.UseVisualStyleBackColor = true;
            btnViewList.Click += new System.EventHandler(this.btnViewList_Click);
            // 
            // edtTotalNum2
            // 
            edtTotalNum2.BackColor = System.Drawing.SystemColors.Window;
            edtTotalNum2.Font = new System.Drawing.Font("ＭＳ 明朝", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            edtTotalNum2.ImeMode = System.Windows.Forms.ImeMode.Hiragana;
            edtTotalNum2.InputEnabled = true;
            edtTotalNum2.IsSearchHonbun = false;
            edtTotalNum2.Location = new System.Drawing.Point(9, 291);
            edtTotalNum2.Name = "edtTotalNum2";
            edtTotalNum2.PadType = waka.lib.Models.WakaUtil.PADTYPE.KANA;
            edtTotalNum2.SearchType = waka.lib.Models.SEARCHTYPE.PUBLISH;
            edtTotalNum2.Size = new System.Drawing.Size(63, 19);
            edtTotalNum2.TabIndex = 6;
            edtTotalNum2.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // WakaSearchButtonsComp
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(labelNum);
            this.Controls.Add(edtTotalNum2);
            this.Controls.Add(btnHanrei);
            this.Controls.Add(btnShioriAdd);
            this.Controls.Add(btnShioriYobi);
            this.Controls.Add(btnHist);
            this.Controls.Add(btnBack);
            this.Controls.Add(btnViewList);
            this.Controls.Add(grpKashuKaidai);
            this.Controls.Add(btnClear);
            this.Controls.Add(btnSansho);
            this.Controls.Add(btnSearch);
            this.Controls.Add(chkNotSearch);
            this.Font = new System.Drawing.Font("ＭＳ Ｐ明朝", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Name = "WakaSearchButtonsComp";
            this.Size = new System.Drawing.Size(105, 512);
            grpKashuKaidai.ResumeLayout(false);
            grpKashuKaidai.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
