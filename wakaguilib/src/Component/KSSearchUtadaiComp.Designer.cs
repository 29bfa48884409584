namespace waka.gui.lib.Component
{
    partial class KSSearchUtadaiComp
    {
        #region コンポーネント デザイナーで生成されたコード

        /// <summary> 
        /// デザイナー サポートに必要なメソッドです。このメソッドの内容を 
        /// コード エディターで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            YomiComp = new Controls.KSSearchYomiComp();
            SearchGoiOptComp = new KSSearchGoiOptComp();
            SearchButtonsComp = new WakaSearchButtonsComp(waka.lib.Models.SEARCHTYPE.utadai);
            ShiboriComp = new KSShiboriComp();
            SuspendLayout();
            // 
            // YomiComp
            // 
            YomiComp.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            YomiComp.Font = new System.Drawing.Font("ＭＳ Ｐ明朝", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 128);
			YomiComp.Location = new System.Drawing.Point(0, 119);
			YomiComp.Name = "YomiComp";
            YomiComp.SearchType = waka.lib.Models.SEARCHTYPE.CODE;
            YomiComp.Size = new System.Drawing.Size(611, 272);
            YomiComp.TabIndex = 31;
            // 
            // SearchGoiOptComp
            // 
            SearchGoiOptComp.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            SearchGoiOptComp.Font = new System.Drawing.Font("ＭＳ Ｐ明朝", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 128);
            SearchGoiOptComp.Location = new System.Drawing.Point(0, 0);
            SearchGoiOptComp.Margin = new System.Windows.Forms.Padding(0);
            SearchGoiOptComp.Name = "SearchGoiOptComp";
            SearchGoiOptComp.Size = new System.Drawing.Size(611, 116);
            SearchGoiOptComp.TabIndex = 34;
            // 
            // SearchButtonsComp
            // 
            SearchButtonsComp.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            SearchButtonsComp.Font = new System.Drawing.Font("ＭＳ Ｐ明朝", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 128);
            SearchButtonsComp.Location = new System.Drawing.Point(612, 2);
			SearchButtonsComp.Name = "SearchButtonsComp";
            SearchButtonsComp.SanshoYomiEdit = null;
            SearchButtonsComp.Size = new System.Drawing.Size(103, 522);
            SearchButtonsComp.TabIndex = 33;
            SearchButtonsComp.TotalEdit = 0;
            // 
            // ShiboriComp
            // 
            ShiboriComp.AccessibleRole = System.Windows.Forms.AccessibleRole.TitleBar;
            ShiboriComp.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            ShiboriComp.Font = new System.Drawing.Font("ＭＳ Ｐ明朝", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 128);
            ShiboriComp.Location = new System.Drawing.Point(0, 396);
            ShiboriComp.Name = "ShiboriComp";
            ShiboriComp.Size = new System.Drawing.Size(611, 130);
            ShiboriComp.TabIndex = 32;
            // 
            // KSSearchUtadaiComp
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(7F, 12F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Controls.Add(SearchGoiOptComp);
            Controls.Add(SearchButtonsComp);
            Controls.Add(ShiboriComp);
            Controls.Add(YomiComp);
            Font = new System.Drawing.Font("ＭＳ Ｐ明朝", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 128);
            Margin = new System.Windows.Forms.Padding(0);
            Name = "KSSearchUtadaiComp";
			Size = new System.Drawing.Size(717, 527);
			ResumeLayout(false);
        }

		#endregion
	}
}
