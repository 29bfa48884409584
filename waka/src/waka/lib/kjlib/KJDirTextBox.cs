/*
 * A TextBox holding a file or folder path, whose DirType picks the browse dialog, autocomplete
 * source, tooltip and key handling. F9 and KJDirButton's click go through openDirOrFile to an
 * open, save, folder or FormSelectFile dialog. F6 hands the path to ProcessUtil, and a dropped
 * file puts its path in the text. For Fname the name lives in Text and the folder in Dir, and Path
 * joins them; for DirOnly, getText joins Dir and Text. Setting Dir, Desc or DirType refreshes the
 * tooltip.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using pelvodex.kihon;

namespace waka.lib.kjlib
{
    /// <summary>
    /// Directoryテキストボックス
    /// </summary>
	public class KJDirTextBox : TextBox
	{
		/// <summary>
		/// Open, OpenOpt and Fname use the open dialog; Save and FnameSave use the save dialog; Dir
		/// uses the folder dialog; and DirOnly uses FormSelectFile.
		/// </summary>
		public enum DIRTYPE {Open, OpenOpt, Dir, Save, DirOnly,	Fname,	FnameSave};
		private string dir_;				// ディレクトリ
		private string desc_;				// 説明文
		private System.Windows.Forms.ToolTip toolTip_;
		private DIRTYPE dirType_;			// ダイヤログタイプ

		/// <summary>
		/// Asset Directory.
		/// </summary>
		public string Dir
		{
			get{return dir_;}
			set {dir_ = value; setToolTip();}
		}
		/// <summary>
		/// 説明文
		/// </summary>
		public string Desc
		{
			get {return desc_;}
			set {desc_ = value; setToolTip();}
		}


		/// <summary>
		/// フルパス(Fname指定の場合、dir方が付加される)
		/// </summary>
		public string Path
		{
			get
			{
				if (this.DirType == DIRTYPE.Fname) 
				{
					// Only Fname joins Dir; FnameSave returns Text as the other types do.
					return string.Format("{0}{1}", FileUtil.addYen(Dir), this.Text);
				}
				if (this.Text.Length > 0 && this.Text.Substring(0,1) == ".")
				{
					// A relative Text is resolved against the current directory.
					string path = Directory.GetCurrentDirectory();
					// The trailing backslash makes Uri treat the directory as a folder; without
					// it, the last segment would be replaced, so C:\work plus .\a.txt would give
					// C:\a.txt instead of C:\work\a.txt.
					if (path.Substring(path.Length - 1, 1) != @"\")
					{
						path += @"\";
					}
					System.Uri uri = new System.Uri(new System.Uri(path), this.Text);
					return uri.LocalPath;
				}
				else
				{
					return this.Text;
				}
			
			}
		}


        public KJDirTextBox()
        {
            /* This call is required by the Windows.Forms Designer. */
			InitializeComponent();

			// Handle any keypress event on our control.
			this.KeyDown += new KeyEventHandler(onOpenDirectory);
			toolTip_ = new ToolTip();
			toolTip_.IsBalloon = true;
			toolTip_.SetToolTip(this, "");
			// The field is set directly rather than through the DirType setter, so the default
			// Open type gets no autocomplete until DirType is assigned.
			this.dirType_ = DIRTYPE.Open;
            this.AllowDrop = true;      // ドロップを受け付ける
        }

		/// <summary>
		/// Rebuilds the whole tooltip from Desc and, for DirOnly, Dir; a null Desc adds no line.
		/// </summary>
		private void setToolTip()
		{
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			if (desc_ != null) 
			{
				sb.Append(desc_ + "\n");
			}
			if (this.DirType == DIRTYPE.DirOnly) 
			{
				sb.Append("DIR=" + Dir);
			}
			toolTip_.SetToolTip(this, sb.ToString());

		}

		/// <summary>
		/// ダイヤログのタイプ
		/// </summary>
		public DIRTYPE DirType
		{
			get {return dirType_;}
			set
			{
				dirType_ = value;
				switch (dirType_)
				{
					case DIRTYPE.Open: 
					case DIRTYPE.OpenOpt: 
					case DIRTYPE.Save:
					case DIRTYPE.Fname:
						// DirOnly and FnameSave fall to default and keep whatever autocomplete was
						// set before.
						this.AutoCompleteMode = AutoCompleteMode.Suggest;
						this.AutoCompleteSource = AutoCompleteSource.FileSystem;
						break;
					case DIRTYPE.Dir:
						this.AutoCompleteMode = AutoCompleteMode.Suggest;
						this.AutoCompleteSource = AutoCompleteSource.FileSystemDirectories;
						break;
                    default:
                        break;
				}
				setToolTip();
			}
		}
        /// <summary>
        /// テキスト取得
        /// </summary>
        /// <returns></returns>
		public string getText() 
		{
			if (this.DirType == DIRTYPE.DirOnly)
			{
				// For DirOnly, Text holds a name relative to Dir; other types return Text as
				// typed.
				return this.Dir + @"\" + this.Text;
			}
			return this.Text;
		}

        /// <summary>
        /// ディレクトリ表示
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
		public void onOpenDirectory(object sender, KeyEventArgs e)
		{
			// DirOnly and FnameSave react to no key, and Dir responds only to F9.
			switch (dirType_)
			{
				case DIRTYPE.Open:
				case DIRTYPE.OpenOpt:
				case DIRTYPE.Save:
				case DIRTYPE.Fname:
					if (e.KeyCode == Keys.F6)
					{
						openEditor();
					}
					if (e.KeyCode == Keys.F9)
					{
						openDirOrFile();
					}
					break;
				case DIRTYPE.Dir:
					if (e.KeyCode == Keys.F9)
					{
						openDirOrFile();
					}
					break;
                default:
                    break;
			}
		}

		/// <summary>
		/// エディターで表示
		/// </summary>
		public void openEditor() 
		{
			// For Fname, Text holds only the name, so the full Path is opened.
			ProcessUtil.openRelativeApp(this.DirType == DIRTYPE.Fname ? this.Path : getText());
		}

        /// <summary>
        /// ディレクトリあるいはファイル表示
        /// </summary>
		public void openDirOrFile() 
		{
			if (this.DirType == DIRTYPE.Open || this.DirType == DIRTYPE.OpenOpt || this.DirType == DIRTYPE.Fname || this.DirType == DIRTYPE.FnameSave)
			{
				bool bOpen = true;
				// FnameSave takes this branch only to get the save dialog; its result is stored
				// whole in Text, because the split below applies only to Fname.
				if (this.DirType == DIRTYPE.FnameSave) 
				{
					bOpen = false;
				}

				openFileDialog(bOpen);
			}
			if (this.DirType == DIRTYPE.Dir)
			{
				openDirectory();
			}
			if (this.DirType == DIRTYPE.Save)
			{
				openFileDialog(false);
			}
			if (this.DirType == DIRTYPE.DirOnly)
			{
				openSelectDialog();
			}
			this.Focus();
		}
        /// <summary>
        /// ファイル選択
        /// </summary>
		private void openSelectDialog() 
		{
			// FormSelectFile needs an existing Dir. It is seeded with Dir and the current name,
			// and only OK replaces Text.
			if (Directory.Exists(this.Dir))
			{
				FormSelectFile dlg = new FormSelectFile();
				dlg.setupDir(this.Dir);
				dlg.setupFileName(this.Text);

				if (dlg.ShowDialog() == DialogResult.OK)
				{
					this.Text = dlg.ResultName;
				}
			}
			else
			{
				MessageBox.Show("ディレクトリが指定されていません");
			}
		}

        /// <summary>
        /// ファイルダイヤログ
        /// </summary>
        /// <param name="bOpen"></param>
		private void openFileDialog(bool bOpen)
		{
			System.Windows.Forms.FileDialog fdlg = null;
			if (bOpen)
			{
				fdlg = new OpenFileDialog();
			}
			else
			{
				fdlg = new SaveFileDialog();
			}
			// The dialog starts in the folder of Path when Path is not empty; otherwise Text is
			// used, which for every type but Fname is then empty too.
			if (this.Path.Length > 0)
			{
				fdlg.InitialDirectory = System.IO.Path.GetDirectoryName(this.Path);
			}
			else
			{
				fdlg.InitialDirectory = this.Text;
			}

			fdlg.Filter = "All Files(*.*)|*.*";
			// The file name is preset only when Text names an existing file, checked relative to
			// the working directory.
			if (File.Exists(this.Text))
			{
				fdlg.FileName = System.IO.Path.GetFileName(this.Text);
			}
			if (fdlg.ShowDialog() == DialogResult.OK) 
			{
				if (this.DirType == DIRTYPE.Fname) 
				{
					this.Dir = System.IO.Path.GetDirectoryName(fdlg.FileName);
					this.Text = System.IO.Path.GetFileName(fdlg.FileName);
				}
				else
				{
					this.Text = fdlg.FileName;
				}
			}

		}
        /// <summary>
        /// フォルダダイヤログ
        /// </summary>
		private void openDirectory() 
		{
			FolderBrowserDialog fdlg = new FolderBrowserDialog();
			fdlg.Description = "フォルダを指定してください。";
			// Browsing is rooted at the desktop and preselects Text; the dialog is owned by the
			// parent control.
			fdlg.RootFolder = System.Environment.SpecialFolder.Desktop;
			fdlg.SelectedPath = this.Text;
			fdlg.ShowNewFolderButton = true;
			if (fdlg.ShowDialog(this.Parent) == DialogResult.OK) 
			{
				this.Text = fdlg.SelectedPath;
			}

		}


		private void KJDirTextBox_DragEnter(object sender, DragEventArgs e)
		{
		  // Only file drops are accepted, as a copy; other data keeps the default effect, which
		  // refuses the drop.
		  if (e.Data.GetDataPresent(DataFormats.FileDrop))
		   e.Effect = DragDropEffects.Copy;

		}

		private void KJDirTextBox_DragDrop(object sender, DragEventArgs e)
		{
			// Only the first dropped path is kept, and it replaces the text.
			string[] lst = (string[])e.Data.GetData(DataFormats.FileDrop, false);
			if (lst.Length == 0)
			{
				return ;
			}
			TextBox tb = sender as TextBox;
			if (tb == null)
			{
				return ;
			}
			tb.Text = lst[0];
		}


		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}


		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.SuspendLayout();
            // 
            // KJDirTextBox
            // 
            this.DragDrop += new System.Windows.Forms.DragEventHandler(this.KJDirTextBox_DragDrop);
            this.DragEnter += new System.Windows.Forms.DragEventHandler(this.KJDirTextBox_DragEnter);
            this.ResumeLayout(false);

		}
        #endregion
    }
}
