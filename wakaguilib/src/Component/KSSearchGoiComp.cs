/*
 * Builds the goi search screen from four sub-controls: an options panel, a yomi input, a shibori
 * panel and a button column placed beside them. The constructor hands all four to a KSSearchCommon
 * created for SEARCHTYPE.goi, then hides the haiku options and restacks the left column. init,
 * readReg and writeReg only forward to that Common, so they rely on the constructor's wiring
 * having run.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using waka.gui.lib.Component;
using waka.lib;
using waka.gui.lib.Models;

using waka.lib.Models;
using wakalib.login.Models;

namespace waka.gui.lib.Component
{
    public class KSSearchGoiComp : UserControl
    {
        private WakaSearchButtonsComp SearchButtonsComp;
        private KSShiboriComp ShiboriComp;
        private waka.gui.lib.Controls.KSSearchYomiComp YomiComp;
        private KSSearchGoiOptComp SearchGoiOptComp;

        /// <summary>
        /// Created by the field initializer, so it already exists when the constructor body assigns
        /// sub-controls to it.
        /// </summary>
        private KSSearchCommon common_ = new KSSearchCommon(waka.lib.Models.SEARCHTYPE.goi);
        /// <summary>
        /// An assigned Common lacks the sub-control references the constructor wired in.
        /// </summary>
        public KSSearchCommon Common { get { return common_; } set { common_ = value; } }

        private System.ComponentModel.IContainer components = null;

        public KSSearchGoiComp()
        {
            try
            {
                InitializeComponent();
                
                // Set after InitializeComponent, which assigns the default SEARCHTYPE.
                YomiComp.SearchType=waka.lib.Models.SEARCHTYPE.goi;
                Common.YomiComp = YomiComp;
                Common.ShiboriComp = this.ShiboriComp;

                Common.SearchButtonsComp = this.SearchButtonsComp;
                Common.SearchGoiOptComp = this.SearchGoiOptComp;

                Common.SearchGoiOptComp.viewHaiku(false);

                // Restacks below the options panel at whatever height it has after viewHaiku, 2 px
                // apart. With designer heights, options Bottom 116 puts Yomi at 118 and Yomi
                // Bottom 390 puts Shibori at 392.
                Common.YomiComp.Top = Common.SearchGoiOptComp.Bottom + 2;
                this.common_.ShiboriComp.Top = Common.YomiComp.Bottom + 2;
            }
            catch (Exception ex)
            {
                // Errors are only shown, so the control may still be built with Common partly
                // wired.
                MessageBox.Show(ex.Message);
            }
        }
        /// <summary>
        /// Reads Common at call time, so a Common assigned later receives the call instead.
        /// </summary>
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

        /// <summary>
        /// base.Dispose also disposes the child controls held in Controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The Yomi and Shibori tops set here are replaced by the constructor's restacking. The
        /// buttons column is anchored top and bottom, so it stretches vertically on resize, while
        /// the left column stretches horizontally.
        /// </summary>
        private void InitializeComponent()
        {
            this.YomiComp = new waka.gui.lib.Controls.KSSearchYomiComp();
            this.SearchGoiOptComp = new KSSearchGoiOptComp();
            this.SearchButtonsComp = new WakaSearchButtonsComp(waka.lib.Models.SEARCHTYPE.goi);
            this.ShiboriComp = new KSShiboriComp();
            this.SuspendLayout();
            // 
            // YomiComp
            // 
            this.YomiComp.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right));
            this.YomiComp.Font = new Font("ＭＳ Ｐ明朝", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
            this.YomiComp.Location = new Point(0, 119);
            this.YomiComp.Name = "YomiComp";
            this.YomiComp.SearchType = default(waka.lib.Models.SEARCHTYPE);
            this.YomiComp.Size = new Size(611, 272);
            this.YomiComp.TabIndex = 31;
            // 
            // SearchGoiOptComp
            // 
            this.SearchGoiOptComp.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right));
            this.SearchGoiOptComp.Font = new Font("ＭＳ Ｐ明朝", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
            this.SearchGoiOptComp.Location = new Point(0, 0);
            this.SearchGoiOptComp.Margin = new Padding(0);
            this.SearchGoiOptComp.Name = "SearchGoiOptComp";
            this.SearchGoiOptComp.Size = new Size(611, 116);
            this.SearchGoiOptComp.TabIndex = 34;
            // 
            // SearchButtonsComp
            // 
            this.SearchButtonsComp.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Right));
            this.SearchButtonsComp.Font = new Font("ＭＳ Ｐ明朝", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
            this.SearchButtonsComp.Location = new Point(612, 2);
            this.SearchButtonsComp.Name = "SearchButtonsComp";
            this.SearchButtonsComp.SanshoYomiEdit = null;
            this.SearchButtonsComp.Size = new Size(103, 522);
            this.SearchButtonsComp.TabIndex = 33;
            this.SearchButtonsComp.TotalEdit = 0;
            // 
            // ShiboriComp
            // 
            this.ShiboriComp.AccessibleRole = AccessibleRole.TitleBar;
            this.ShiboriComp.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right));
            this.ShiboriComp.Font = new Font("ＭＳ Ｐ明朝", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
            this.ShiboriComp.Location = new Point(0, 396);
            this.ShiboriComp.Name = "ShiboriComp";
            this.ShiboriComp.Size = new Size(611, 130);
            this.ShiboriComp.TabIndex = 32;
            // 
            // KSSearchGoiComp
            // 
            this.AutoScaleDimensions = new SizeF(7F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.SearchGoiOptComp);
            this.Controls.Add(this.SearchButtonsComp);
            this.Controls.Add(this.ShiboriComp);
            this.Controls.Add(this.YomiComp);
            this.Font = new Font("ＭＳ Ｐ明朝", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
            this.Margin = new Padding(0);
            this.Name = "KSSearchGoiComp";
            this.Size = new Size(717, 527);
            this.ResumeLayout(false);
        }
    }
}
