using System.Drawing;
using System.Windows.Forms;
using waka.lib.kjlib;
using waka.lib.Models;

namespace waka.gui.lib.Component
{
	/// <summary>
	/// 1行で検索語を入力する欄 (履歴つき)。表示中は KSSearchCommon がパッド入力として扱う。
	/// レジストリのキーは入力欄の Name。
	/// </summary>
	public class KSSearchPad : UserControl
	{
		private ComboBox cmbPad;

		public string SearchText
		{
			get { return cmbPad.Text; }
		}

		public KSSearchPad()
		{
			InitializeComponent();
		}

		/// <summary>
		/// With no saved history, the box stays empty. The key is the combo box's Name "edtPad", so
		/// renaming it loses the saved entries.
		/// </summary>
		public void readReg(string regmain)
		{
			RegUtil.readRegComboBox(regmain, cmbPad, "");
		}

		public void writeReg(string regmain)
		{
			RegUtil.writeRegComboBox(regmain, cmbPad);
		}

		/// <summary>
		/// 履歴を新しい順にドロップダウンへ入れる。入力中の文字はそのまま残す。
		/// </summary>
		public void updateHistory(WakaHistoryList h)
		{
			// Text is saved first because clearing Items may reset it.
			string text = cmbPad.Text;
			cmbPad.Items.Clear();
			for (int i = h.Count - 1; i >= 0; i--)
				cmbPad.Items.Add(h[i]);
			cmbPad.Text = text;
		}

		private void InitializeComponent()
		{
			cmbPad = new ComboBox();
			SuspendLayout();
			// 
			// cmbPad
			// 
			cmbPad.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			cmbPad.ImeMode = ImeMode.Hiragana;
			cmbPad.Location = new Point(0, 0);
			cmbPad.Name = "edtPad";
			cmbPad.Size = new Size(611, 20);
			cmbPad.TabIndex = 0;
			// 
			// KSSearchPad
			// 
			AutoScaleDimensions = new SizeF(7F, 12F);
			AutoScaleMode = AutoScaleMode.Font;
			Controls.Add(cmbPad);
			Name = "KSSearchPad";
			Size = new Size(611, 21);
			ResumeLayout(false);
		}
	}
}
