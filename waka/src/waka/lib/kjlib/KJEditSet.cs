/*
 * A user control combining a path text box, a browse button and an explorer button, with an
 * ErrorProvider flagging the input. Every change to the text, Dir or Text property runs
 * updateError, whose check depends on DirType: directory must exist, file must exist, or save
 * folder must exist. Text changes are then forwarded through EventTextChanged, and files dropped
 * on the box replace its text.
 */
using System;
using System.IO;
using System.Windows.Forms;
using pelvodex.kihon;

namespace waka.lib.kjlib
{
	/// <summary>
	/// 入力内容が変わったときのイベント
	/// </summary>
	/// <param name="sender"></param>
	/// <param name="e"></param>
	public delegate void OnEventKJEditChanged(object sender, EventArgs e);

	/// <summary>
	/// ファイル名入力欄と参照ボタンのセット
	/// </summary>
	public partial class KJEditSet : UserControl
	{
		/// <summary>
		/// Starts true in the constructor; when false, updateError only clears the icon.
		/// </summary>
		private bool validErrorProvider_;

		/// <summary>
		/// 入力内容が変わったときに呼ばれる
		/// </summary>
		public event OnEventKJEditChanged EventTextChanged;

		/// <summary>
		/// InitializeComponent must run first because it creates edtFile, btnOpen and
		/// errorProvider1, which the next two lines use.
		/// </summary>
		public KJEditSet()
		{
			validErrorProvider_ = true;
			InitializeComponent();
			// Links the browse button to this text box.
			btnOpen.LinkTextBox = edtFile;
			// Sets the initial error state for the empty box.
			updateError();
		}

		/// <summary>
		/// 入力欄
		/// </summary>
		public KJDirTextBox EditText
		{
			get { return edtFile; }
			set { edtFile = value; }
		}

		/// <summary>
		/// 入力されたパス
		/// </summary>
		public string Path
		{
			// Comes from the text box's own Path, not Text, and is what the file checks and
			// explorer button use.
			get { return edtFile.Path; }
		}

		/// <summary>
		/// ディレクトリ
		/// </summary>
		public string Dir
		{
			get { return edtFile.Dir; }
			set
			{
				edtFile.Dir = value;
				// Re-checks because the error state can depend on the directory.
				updateError();
			}
		}

		/// <summary>
		/// 入力の種類
		/// </summary>
		public KJDirTextBox.DIRTYPE DirType
		{
			set { edtFile.DirType = value; }
		}

		/// <summary>
		/// エラー表示を行うかどうか
		/// </summary>
		public bool ValidErrorProvider
		{
			// Changing this does not refresh the icon; the new setting applies at the next
			// updateError.
			get { return validErrorProvider_; }
			set { validErrorProvider_ = value; }
		}

		/// <summary>
		/// 参照ボタンの有効・無効
		/// </summary>
		public bool Valid
		{
			set { btnOpen.Enabled = value; }
		}

		/// <summary>
		/// 参照ボタンと入力欄の有効・無効
		/// </summary>
		public bool EditValid
		{
			set
			{
				btnOpen.Enabled = value;
				edtFile.Enabled = value;
			}
		}

		/// <summary>
		/// 入力内容に応じてエラー表示を更新する
		/// </summary>
		private void updateError()
		{
			// Clearing first means each call rebuilds the message from scratch and a disabled
			// provider leaves no stale icon.
			errorProvider1.SetError(this, null);
			if (!ValidErrorProvider)
				return;

			switch (edtFile.DirType)
			{
				case KJDirTextBox.DIRTYPE.Dir:
					// Empty text or a missing folder both give the same message.
					if (edtFile.Text.Length == 0 || !Directory.Exists(edtFile.Text))
					{
						errorProvider1.SetError(this, "ディレクトリを設定してください");
					}
					break;
				case KJDirTextBox.DIRTYPE.Open:
				case KJDirTextBox.DIRTYPE.OpenOpt:
				case KJDirTextBox.DIRTYPE.Fname:
					// Both checks can run; when both match, the later SetError replaces the
					// earlier message.
					if (edtFile.Text.Length == 0)
					{
						errorProvider1.SetError(this, "ファイル名を設定してください");
					}
					if (Path.Length > 0 && !File.Exists(Path))
					{
						errorProvider1.SetError(this, "指定したファイル名がありません\n" + Path);
					}
					break;
				case KJDirTextBox.DIRTYPE.Save:
					if (edtFile.Text.Length == 0)
					{
						errorProvider1.SetError(this, "出力ファイル名を設定してください");
						// Break skips the folder check, which would have nothing to split.
						break;
					}
					// The folder is looked up only when FileUtil.isValidPathChar accepts the text,
					// e.g. "C:\out\a.txt" checks "C:\out".
					if (FileUtil.isValidPathChar(edtFile.Text))
					{
						string dir = System.IO.Path.GetDirectoryName(edtFile.Text);
						if (!Directory.Exists(dir))
						{
							errorProvider1.SetError(this, "出力ファイル名のディレクトリがありません\n" + dir);
						}
					}
					break;
				// DirOnly and unknown kinds are never flagged.
				case KJDirTextBox.DIRTYPE.DirOnly:
				default:
					break;
			}
		}

		/// <summary>
		/// 入力欄の文字列
		/// </summary>
		public override string Text
		{
			get { return edtFile.Text; }
			set
			{
				edtFile.Text = value;
				updateError();
			}
		}

		private void edtFile_TextChanged(object sender, EventArgs e)
		{
			// Errors are updated before listeners run, so handlers see the current error state.
			updateError();
			if (EventTextChanged != null)
			{
				EventTextChanged(this, new EventArgs());
			}
		}

		private void edtFile_DragDrop(object sender, DragEventArgs e)
		{
			Console.WriteLine("edtFile_DragDrop 1");
			if (e.Data.GetDataPresent(DataFormats.FileDrop))
			{
				string[] files = (string[])e.Data.GetData(DataFormats.FileDrop);
				// Only the first of several dropped files is used; setting Text raises TextChanged
				// and so the validation.
				edtFile.Text = files[0];
			}
			Console.WriteLine("edtFile_DragDrop z");
		}

		private void edtFile_DragEnter(object sender, DragEventArgs e)
		{
			// Bitmaps also get the Copy cursor, but DragDrop only acts on file drops.
			if (e.Data.GetDataPresent(DataFormats.Bitmap) || e.Data.GetDataPresent(DataFormats.FileDrop))
			{
				e.Effect = DragDropEffects.Copy;
			}
		}

		/// <summary>
		/// エクスプローラで開く
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnExplorer_Click(object sender, EventArgs e)
		{
			try
			{
				// A folder path opens that folder; a file path opens its containing folder;
				// anything else does nothing.
				if (Directory.Exists(Path))
				{
					System.Diagnostics.Process.Start(Path);
					return;
				}
				if (File.Exists(Path))
				{
					System.Diagnostics.Process.Start(System.IO.Path.GetDirectoryName(Path));
				}
			}
			catch (Exception ex)
			{
				// Shell launch failures are shown to the user instead of propagating.
				MessageBox.Show(ex.Message);
			}
		}

		private void btnOpen_Click(object sender, EventArgs e)
		{
		}
	}
}
