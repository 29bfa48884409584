using System;
using System.Drawing;
using System.Windows.Forms;
using waka.gui.lib.Models;
using waka.lib.Models;
using wakalib.login.Models;

namespace waka.gui.lib.Component
{
	/// <summary>
	/// 連句検索(連歌・俳文)のタブ。読み入力欄 (KSSearchRenkuComp) と検索ボタン群だけを持つ。
	/// 連句検索は絞り込みを使わないので KSShiboriComp は置かない。
	/// </summary>
	public class WakaFrameRenku : UserControl
	{
		private KSSearchRenkuComp RenkuComp;
		private WakaSearchButtonsComp SearchButtonsComp;

		/// <summary>
		/// The renku type is used both here and for the button column built in InitializeComponent.
		/// Renku search has no ShiboriComp to hand to Common.
		/// </summary>
		private KSSearchCommon common_ = new KSSearchCommon(SEARCHTYPE.renku);
		public KSSearchCommon Common { get { return common_; } }

		public WakaFrameRenku()
		{
			// The components are created here, so this call must come before they are handed to
			// Common below.
			InitializeComponent();
			// KSSearchCommon.init subscribes only to the components assigned before it runs.
			Common.RenkuComp = RenkuComp;
			Common.SearchButtonsComp = SearchButtonsComp;
		}

		public void init(WTLogin.LOGINTYPE type)
		{
			Common.init(type);
		}

		public void readReg(string regmain)
		{
			Common.readReg(regmain);
		}

		public void writeReg(string regmain)
		{
			Common.writeReg(regmain);
		}

		private void InitializeComponent()
		{
			this.RenkuComp = new KSSearchRenkuComp();
			this.SearchButtonsComp = new WakaSearchButtonsComp(SEARCHTYPE.renku);
			this.SuspendLayout();
			// 
			// RenkuComp
			// 
			this.RenkuComp.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.RenkuComp.Location = new Point(0, 0);
			this.RenkuComp.Name = "RenkuComp";
			this.RenkuComp.Size = new Size(611, 512);
			this.RenkuComp.TabIndex = 0;
			// 
			// SearchButtonsComp
			// 
			this.SearchButtonsComp.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Right;
			this.SearchButtonsComp.Location = new Point(612, 2);
			this.SearchButtonsComp.Name = "SearchButtonsComp";
			this.SearchButtonsComp.SanshoYomiEdit = null;
			this.SearchButtonsComp.Size = new Size(103, 512);
			this.SearchButtonsComp.TabIndex = 1;
			this.SearchButtonsComp.TotalEdit = 0;
			// 
			// WakaFrameRenku
			// 
			this.AutoScaleDimensions = new SizeF(7F, 12F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.Dock = DockStyle.Fill;
			this.Controls.Add(this.RenkuComp);
			this.Controls.Add(this.SearchButtonsComp);
			this.Margin = new Padding(0);
			this.Name = "WakaFrameRenku";
			this.Size = new Size(717, 516);
			this.ResumeLayout(false);
		}
	}
}
