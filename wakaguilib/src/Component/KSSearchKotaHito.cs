using System.Drawing;
using System.Windows.Forms;

namespace waka.gui.lib.Component
{
	/// <summary>
	/// 国歌大観の作者名の入力欄。Enabled は KSSearchCommon が検索対象に合わせて切り替え、
	/// 無効の間は作者で絞り込まない。
	/// </summary>
	public class KSSearchKotaHito : UserControl
	{
		private Label lblHito;
		private TextBox edtHito;

		public string SearchText
		{
			// Returns "" while disabled, so callers can pass this on without checking Enabled.
			get { return Enabled ? edtHito.Text : ""; }
		}

		public KSSearchKotaHito()
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			lblHito = new Label();
			edtHito = new TextBox();
			SuspendLayout();
			// 
			// lblHito
			// 
			lblHito.AutoSize = true;
			lblHito.Location = new Point(6, 7);
			lblHito.Name = "lblHito";
			lblHito.Text = "作者（国歌大観）";
			// 
			// edtHito
			// 
			edtHito.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			edtHito.ImeMode = ImeMode.Hiragana;
			edtHito.Location = new Point(120, 4);
			edtHito.Name = "edtHito";
			edtHito.Size = new Size(300, 19);
			edtHito.TabIndex = 0;
			// 
			// KSSearchKotaHito
			// 
			AutoScaleDimensions = new SizeF(7F, 12F);
			AutoScaleMode = AutoScaleMode.Font;
			Controls.Add(lblHito);
			Controls.Add(edtHito);
			Name = "KSSearchKotaHito";
			Size = new Size(611, 27);
			ResumeLayout(false);
			PerformLayout();
		}
	}
}
