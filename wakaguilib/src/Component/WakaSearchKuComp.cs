using System;
using System.Drawing;
using System.Windows.Forms;
using waka.gui.lib.Models;
using waka.lib.Models;
using wakalib.login.Models;

namespace waka.gui.lib.Component
{
    /// <summary>
    /// 句検索のタブ。読みの入力欄、国歌大観の作者欄、絞り込み、ボタン列を KSSearchCommon(ku) につなぐ。
    /// </summary>
    public class WakaSearchKuComp : UserControl
    {
        private WakaSearchButtonsComp SearchButtonsComp;
        private KSShiboriComp ShiboriComp;
        private waka.gui.lib.Controls.KSSearchYomiComp YomiComp;
        private KSSearchKotaHito SearchKotaHito;

        private KSSearchCommon common_ = new KSSearchCommon(SEARCHTYPE.ku);
        public KSSearchCommon Common { get { return common_; } }

        private System.ComponentModel.IContainer components = null;

        public WakaSearchKuComp()
        {
            InitializeComponent();

            // Set before the component is handed to Common, so it matches the ku type that Common
            // and the buttons were built with.
            YomiComp.SearchType = SEARCHTYPE.ku;
            // All four must be assigned before init runs, because init subscribes only to the
            // components already set.
            Common.YomiComp = YomiComp;
            Common.ShiboriComp = ShiboriComp;
            Common.SearchButtonsComp = SearchButtonsComp;
            Common.SearchKotaHito = SearchKotaHito;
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

        /// <summary>
        /// components is never created in InitializeComponent, so it stays null. The child controls
        /// are disposed through base.Dispose.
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
        /// The left column is a vertical stack: YomiComp at y 2–274, SearchKotaHito at 276–303,
        /// ShiboriComp at 305–435. The button column sits at x=612.
        /// </summary>
        private void InitializeComponent()
        {
            this.YomiComp = new waka.gui.lib.Controls.KSSearchYomiComp();
            this.SearchKotaHito = new KSSearchKotaHito();
            this.SearchButtonsComp = new WakaSearchButtonsComp(SEARCHTYPE.ku);
            this.ShiboriComp = new KSShiboriComp();
            this.SuspendLayout();
            // 
            // YomiComp
            // 
            this.YomiComp.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right));
            this.YomiComp.Font = new Font("ＭＳ Ｐ明朝", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
            this.YomiComp.Location = new Point(0, 2);
            this.YomiComp.Name = "YomiComp";
            this.YomiComp.Size = new Size(611, 272);
            this.YomiComp.TabIndex = 31;
            // 
            // SearchKotaHito
            // 
            this.SearchKotaHito.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right));
            this.SearchKotaHito.Font = new Font("ＭＳ Ｐ明朝", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
            this.SearchKotaHito.Location = new Point(0, 276);
            this.SearchKotaHito.Name = "SearchKotaHito";
            this.SearchKotaHito.Size = new Size(611, 27);
            this.SearchKotaHito.TabIndex = 32;
            // 
            // SearchButtonsComp
            // 
            this.SearchButtonsComp.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Right));
            this.SearchButtonsComp.Font = new Font("ＭＳ Ｐ明朝", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
            this.SearchButtonsComp.Location = new Point(612, 2);
            this.SearchButtonsComp.Name = "SearchButtonsComp";
            this.SearchButtonsComp.SanshoYomiEdit = null;
            this.SearchButtonsComp.Size = new Size(103, 522);
            this.SearchButtonsComp.TabIndex = 34;
            this.SearchButtonsComp.TotalEdit = 0;
            // 
            // ShiboriComp
            // 
            this.ShiboriComp.AccessibleRole = AccessibleRole.TitleBar;
            this.ShiboriComp.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right));
            this.ShiboriComp.Font = new Font("ＭＳ Ｐ明朝", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
            this.ShiboriComp.Location = new Point(0, 305);
            this.ShiboriComp.Name = "ShiboriComp";
            this.ShiboriComp.Size = new Size(611, 130);
            this.ShiboriComp.TabIndex = 33;
            // 
            // WakaSearchKuComp
            // 
            this.AutoScaleDimensions = new SizeF(7F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.SearchButtonsComp);
            this.Controls.Add(this.ShiboriComp);
            this.Controls.Add(this.SearchKotaHito);
            this.Controls.Add(this.YomiComp);
            this.Font = new Font("ＭＳ Ｐ明朝", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
            this.Margin = new Padding(0);
            this.Name = "WakaSearchKuComp";
            this.Size = new Size(717, 527);
            this.ResumeLayout(false);
        }
    }
}
