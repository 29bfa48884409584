using System;
using System.Drawing;
using System.Windows.Forms;
using waka.gui.lib.Controls;
using waka.gui.lib.Models;
using waka.lib.kjlib;
using waka.lib.Models;

namespace waka.gui.lib.Component
{
	/// <summary>
	/// 連句検索の読み入力欄。上に連句の条件、その下は句検索と同じ入力欄 (同じ行の語は OR、行と行は AND) で、
	/// 行と行の条件は連続する何句かの中で満たせばよい。その句数 (1 は同じ句) が連句の条件
	/// kankaku になる。件数は count_yomi_renku.php、合計は count_renku.php (KSSearchCommon) で数える。
	/// </summary>
	public class KSSearchRenkuComp : KSSearchYomiComp
	{
		private Panel panelRenku;
		private Label labelKankaku1;
		private NumericUpDown updKankaku;
		private Label labelKankaku2;

		public KSSearchRenkuComp()
		{
			// Runs after the base constructor, so the base input controls already exist when
			// panelRenku is added.
			InitializeRenku();
		}

		/// <summary>
		/// 入力欄に続けて連句の条件 (updKankaku) を読み書きする。
		/// </summary>
		public new void readReg(string regmain)
		{
			// These methods hide the base methods rather than override them, so a call through a
			// KSSearchYomiComp reference skips updKankaku.
			base.readReg(regmain);
			// A missing value defaults to 1, the control's minimum, meaning the same verse.
			RegUtil.readRegNumericUpDown(regmain, updKankaku, 1);
		}

		public new void writeReg(string regmain)
		{
			base.writeReg(regmain);
			RegUtil.writeRegNumericUpDown(regmain, updKankaku);
		}

		/// <summary>
		/// 1行の件数は count_yomi_renku.php で数える (セッション付きの要求)。
		/// </summary>
		protected override void countYomi(SearchYomi sy)
		{
			sy.countYomiRenku();
		}

		/// <summary>
		/// count_renku.php に渡す連句の条件。例 "kankaku=2" (行と行の条件を連続する2句の中で満たす)。
		/// </summary>
		public string toStringPHP()
		{
			// Value is limited to 1..10 with no decimals, so the cast loses nothing. For example,
			// 3 gives "kankaku=3".
			return "kankaku=" + ((int)updKankaku.Value).ToString();
		}

		private void InitializeRenku()
		{
			this.panelRenku = new Panel();
			this.labelKankaku1 = new Label();
			this.updKankaku = new NumericUpDown();
			this.labelKankaku2 = new Label();
			((System.ComponentModel.ISupportInitialize)(this.updKankaku)).BeginInit();
			this.panelRenku.SuspendLayout();
			this.SuspendLayout();
			// 
			// labelKankaku1
			// 
			this.labelKankaku1.AutoSize = true;
			this.labelKankaku1.Location = new Point(6, 8);
			this.labelKankaku1.Name = "labelKankaku1";
			this.labelKankaku1.Text = "■連句の条件　行と行の条件を連続する";
			// 
			// updKankaku
			// 
			this.updKankaku.Location = new Point(250, 5);
			// This range bounds the kankaku value sent to count_renku.php.
			this.updKankaku.Maximum = 10;
			this.updKankaku.Minimum = 1;
			this.updKankaku.Name = "updKankaku";
			this.updKankaku.Size = new Size(40, 19);
			this.updKankaku.TabIndex = 0;
			this.updKankaku.Value = 1;
			// 
			// labelKankaku2
			// 
			this.labelKankaku2.AutoSize = true;
			this.labelKankaku2.Location = new Point(294, 8);
			this.labelKankaku2.Name = "labelKankaku2";
			this.labelKankaku2.Text = "句の中で満たす（1 は同じ句）";
			// 
			// panelRenku
			// 
			this.panelRenku.Controls.Add(this.labelKankaku1);
			this.panelRenku.Controls.Add(this.updKankaku);
			this.panelRenku.Controls.Add(this.labelKankaku2);
			this.panelRenku.Dock = DockStyle.Top;
			this.panelRenku.Name = "panelRenku";
			this.panelRenku.Size = new Size(611, 30);
			// 
			// KSSearchRenkuComp
			// 
			this.Controls.Add(this.panelRenku);
			this.Name = "KSSearchRenkuComp";
			this.Size = new Size(611, 512);
			((System.ComponentModel.ISupportInitialize)(this.updKankaku)).EndInit();
			this.panelRenku.ResumeLayout(false);
			this.panelRenku.PerformLayout();
			this.ResumeLayout(false);
		}
	}
}
