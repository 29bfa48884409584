using System.Windows.Forms;

namespace waka.gui.lib.Component
{
	partial class KSInputComp
	{
		/// <summary> 
		/// 必要なデザイナー変数です。
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary> 
		/// 使用中のリソースをすべてクリーンアップします。
		/// </summary>
		/// <param name="disposing">マネージド リソースを破棄する場合は true を指定し、その他の場合は false を指定します。</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region コンポーネント デザイナーで生成されたコード

		/// <summary> 
		/// デザイナー サポートに必要なメソッドです。このメソッドの内容を 
		/// コード エディターで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			edtText = new Controls.KSTextInput();
			upIchi = new NumericUpDown();
			edtNum = new TextBox();
			label1 = new Label();
			cmbJoken = new ComboBox();
			((System.ComponentModel.ISupportInitialize)upIchi).BeginInit();
			SuspendLayout();
			// 
			// edtText
			// 
			edtText.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			edtText.ImeMode = ImeMode.Hiragana;
			edtText.InputEnabled = true;
			edtText.Location = new System.Drawing.Point(0, 0);
			edtText.Margin = new Padding(0);
			edtText.Name = "edtText";
			edtText.Size = new System.Drawing.Size(124, 19);
			edtText.TabIndex = 0;
			// 
			// upIchi
			// 
			upIchi.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			upIchi.Location = new System.Drawing.Point(124, 0);
			upIchi.Margin = new Padding(0);
			upIchi.Name = "upIchi";
			upIchi.Size = new System.Drawing.Size(37, 19);
			upIchi.TabIndex = 1;
			// 
			// edtNum
			// 
			edtNum.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			edtNum.Location = new System.Drawing.Point(100, 21);
			edtNum.Margin = new Padding(0);
			edtNum.Name = "edtNum";
			edtNum.Size = new System.Drawing.Size(45, 19);
			edtNum.TabIndex = 2;
			// 
			// label1
			// 
			label1.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			label1.AutoSize = true;
			label1.Location = new System.Drawing.Point(145, 24);
			label1.Margin = new Padding(0);
			label1.Name = "label1";
			label1.Size = new System.Drawing.Size(17, 12);
			label1.TabIndex = 3;
			label1.Text = "件";
			// 
			// cmbJoken
			// 
			cmbJoken.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			cmbJoken.FormattingEnabled = true;
			cmbJoken.Location = new System.Drawing.Point(0, 21);
			cmbJoken.Name = "cmbJoken";
			cmbJoken.Size = new System.Drawing.Size(97, 20);
			cmbJoken.TabIndex = 4;
			// 
			// KSInputComp
			// 
			AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			AutoScaleMode = AutoScaleMode.Font;
			Controls.Add(cmbJoken);
			Controls.Add(label1);
			Controls.Add(edtNum);
			Controls.Add(upIchi);
			Controls.Add(edtText);
			Name = "KSInputComp";
			Size = new System.Drawing.Size(161, 42);
			((System.ComponentModel.ISupportInitialize)upIchi).EndInit();
			ResumeLayout(false);
			PerformLayout();

		}

		#endregion

		waka.gui.lib.Controls.KSTextInput edtText;
		System.Windows.Forms.NumericUpDown upIchi;
		System.Windows.Forms.TextBox edtNum;
		System.Windows.Forms.Label label1;
		System.Windows.Forms.ComboBox cmbJoken;
	}
}
