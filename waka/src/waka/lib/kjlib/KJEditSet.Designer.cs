namespace waka.lib.kjlib
{
    partial class KJEditSet
    {
        /// <summary> 
        /// 必要なデザイナ変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private KJDirTextBox edtFile;
        private KJDirButton btnOpen;
        private System.Windows.Forms.ErrorProvider errorProvider1;
        private System.Windows.Forms.Button btnExplorer;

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

        #region コンポーネント デザイナで生成されたコード

        /// <summary> 
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を 
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(KJEditSet));
            this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
            this.btnExplorer = new System.Windows.Forms.Button();
            this.btnOpen = new waka.lib.kjlib.KJDirButton();
            this.edtFile = new waka.lib.kjlib.KJDirTextBox();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
            this.SuspendLayout();
            // 
            // errorProvider1
            // 
            this.errorProvider1.ContainerControl = this;
            // 
            // btnExplorer
            // 
            this.btnExplorer.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.btnExplorer.Image = ((System.Drawing.Image)(resources.GetObject("btnExplorer.Image")));
            this.btnExplorer.Location = new System.Drawing.Point(383, 0);
            this.btnExplorer.Name = "btnExplorer";
            this.btnExplorer.Size = new System.Drawing.Size(40, 25);
            this.btnExplorer.TabIndex = 2;
            this.btnExplorer.UseVisualStyleBackColor = true;
            this.btnExplorer.Click += new System.EventHandler(this.btnExplorer_Click);
            // 
            // btnOpen
            // 
            this.btnOpen.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.btnOpen.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btnOpen.LinkTextBox = null;
            this.btnOpen.Location = new System.Drawing.Point(341, 0);
            this.btnOpen.Name = "btnOpen";
            this.btnOpen.Size = new System.Drawing.Size(43, 25);
            this.btnOpen.TabIndex = 1;
            this.btnOpen.Text = "参照";
            this.btnOpen.UseVisualStyleBackColor = true;
            this.btnOpen.Click += new System.EventHandler(this.btnOpen_Click);
            // 
            // edtFile
            // 
            this.edtFile.AllowDrop = true;
            this.edtFile.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.edtFile.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            this.edtFile.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.FileSystem;
            this.edtFile.Desc = null;
            this.edtFile.Dir = null;
            this.edtFile.DirType = waka.lib.kjlib.KJDirTextBox.DIRTYPE.Open;
            this.edtFile.Location = new System.Drawing.Point(0, 2);
            this.edtFile.Name = "edtFile";
            this.edtFile.Size = new System.Drawing.Size(341, 20);
            this.edtFile.TabIndex = 0;
            this.edtFile.TextChanged += new System.EventHandler(this.edtFile_TextChanged);
            this.edtFile.DragDrop += new System.Windows.Forms.DragEventHandler(this.edtFile_DragDrop);
            this.edtFile.DragEnter += new System.Windows.Forms.DragEventHandler(this.edtFile_DragEnter);
            // 
            // KJEditSet
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnExplorer);
            this.Controls.Add(this.btnOpen);
            this.Controls.Add(this.edtFile);
            this.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "KJEditSet";
            this.Size = new System.Drawing.Size(422, 24);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

	}
}
