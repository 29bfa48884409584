/*
 * Shows a modal dialog that lists the file names in one directory and returns the one the user
 * picks. The caller gives the directory and an initial name, and the Load handler fills the list
 * box from that directory and preselects the name. OK copies the selection into ResultName. Edit
 * opens the selected file with ProcessUtil.openRelativeApp while the dialog stays open, and Cancel
 * closes it through the form's CancelButton.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using pelvodex.kihon;

namespace waka.lib.kjlib
{
    /// <summary>
    /// ファイル選択ダイアログ
    /// </summary>
    public class FormSelectFile : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ListBox listBox;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Label lblDir;
        private Button btnEdit;
        /// <summary>
        /// Stays null unless OK is pressed with an item selected, so callers should read it only
        /// after an OK result.
        /// </summary>
        private string resultName_;
        private string dir_;
        private string initFname_;  // 画面表示時のファイル名

        /// <summary>
        /// setupDir and setupFileName must be called before ShowDialog, because Load reads them.
        /// </summary>
        public void setupDir(string dir)
        {
            this.dir_ = dir;
        }
        public void setupFileName(string fname)
        {
            this.initFname_ = fname;
        }
        public string ResultName
        {
            get
            {
                return resultName_;
            }
        }

        public FormSelectFile()
        {
            //
            // Windows フォーム デザイナ サポートに必要です。
            //
            InitializeComponent();

        }

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナで生成されたコード

        private void InitializeComponent()
        {
            this.listBox = new System.Windows.Forms.ListBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.lblDir = new System.Windows.Forms.Label();
            this.btnEdit = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // listBox
            // 
            this.listBox.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom
                | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.listBox.FormattingEnabled = true;
            this.listBox.ItemHeight = 12;
            this.listBox.Location = new System.Drawing.Point(12, 24);
            this.listBox.Name = "listBox";
            this.listBox.Size = new System.Drawing.Size(394, 244);
            this.listBox.TabIndex = 0;
            // 
            // btnOK
            // 
            this.btnOK.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(250, 274);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 38);
            this.btnOK.TabIndex = 1;
            this.btnOK.Text = "決定(&G)";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(331, 274);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 38);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "閉じる(&C)";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // lblDir
            // 
            this.lblDir.AutoSize = true;
            this.lblDir.Location = new System.Drawing.Point(12, 9);
            this.lblDir.Name = "lblDir";
            this.lblDir.Size = new System.Drawing.Size(35, 12);
            this.lblDir.TabIndex = 2;
            this.lblDir.Text = "label1";
            // 
            // btnEdit
            // 
            this.btnEdit.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.btnEdit.Location = new System.Drawing.Point(146, 274);
            this.btnEdit.Name = "btnEdit";
            this.btnEdit.Size = new System.Drawing.Size(75, 38);
            this.btnEdit.TabIndex = 1;
            this.btnEdit.Text = "編集(&E)";
            this.btnEdit.UseVisualStyleBackColor = true;
            this.btnEdit.Click += new System.EventHandler(this.btnEdit_Click);
            // 
            // FormSelectFile
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(418, 320);
            this.Controls.Add(this.lblDir);
            this.Controls.Add(this.btnEdit);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.listBox);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormSelectFile";
            this.Text = "ファイルの選択";
            this.Load += new System.EventHandler(this.FormSelectFile_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private void FormSelectFile_Load(object sender, EventArgs e)
        {
            try
            {
                // The label shows dir_ as given, before its trailing backslash is removed below.
                this.lblDir.Text = "DIR=" + this.dir_;
                // A missing directory leaves the list empty, but the label still shows the given
                // path.
                if (Directory.Exists(dir_))
                {
                    // Trailing backslash removed so CurPath joins with exactly one.
                    dir_ = FileUtil.delLastYen(dir_);//末尾の円記号を削除
                    // GetFiles returns files only, not subfolders, and each entry is cut to its
                    // bare name, so every list item is relative to dir_.
                    foreach (string fspec in Directory.GetFiles(dir_, "*.*"))
                    {
                        string fname = Path.GetFileName(fspec);
                        this.listBox.Items.Add(fname);
                    }
                    if (initFname_ != null)
                    {
                        // A name that is not in the list leaves nothing selected.
                        listBox.SelectedItem = this.initFname_;
                    }

                }
            }
            catch (Exception ex)
            {
                // A failure while listing is shown to the user and leaves the list partly filled,
                // but the dialog still opens.
                MessageBox.Show(ex.ToString());
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            if (listBox.SelectedIndex >= 0)
            {
                resultName_ = (string)listBox.SelectedItem;
                DialogResult = DialogResult.OK;
            }
            else
            {
                // Overrides the button's OK result so the dialog stays open while nothing is
                // selected.
                DialogResult = DialogResult.None;
            }

        }

        private string CurPath
        {
            get
            {
                if (listBox.SelectedIndex >= 0)
                {
                    // With no selection this is "", which File.Exists rejects, so Edit does
                    // nothing.
                    return dir_ + @"\" + (string)listBox.SelectedItem;
                }
                else
                {
                    return "";
                }
            }
        }


        private void btnEdit_Click(object sender, EventArgs e)
        {
            // The full path is rebuilt from dir_ and the selected name, so the file opened is the
            // one on disk in the listed directory.
            if (File.Exists(CurPath))
            {
                ProcessUtil.openRelativeApp(CurPath);
            }
        }
    }
}
