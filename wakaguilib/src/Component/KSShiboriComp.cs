/*
 * Lays out four filter rows, each a type combo, a text box, a lookup button and a clear button,
 * and turns what the user enters into a query string, settings entries and registry values.
 * KSShiboriComp owns the controls. Its init wraps each row in a KSShiboriCompItem, which attaches
 * that row's event handlers, and collects the rows in a ShiboriCompList that the later walks use.
 * Each row keeps a data list of text per filter type: typing stores the text under the selected
 * type, and changing the type reloads the text kept for it, so writeReg and readReg save and
 * restore those per-type values. ToStringPHP reads each row's selected type and text, and the
 * lookup dialogs fill a row's text and, for some types, an ID kept in the text box's Tag.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;


using System.Linq;
using System.Text;
using System.ComponentModel;

using waka.lib.Models;
using wakalib.login.Models;

namespace waka.gui.lib.Component
{
    /// <summary>
    /// Four filter rows, each a type combo, a text box, a lookup button and a clear button. init
    /// bundles them into ShiboriList; until it runs, every member that walks ShiboriList sees no
    /// rows.
    /// </summary>
    public class KSShiboriComp : UserControl
    {
        /// <summary>
        /// The sixteen row controls are matched by their number suffix: init groups edtShibori1,
        /// cmbShibori1, btnSansho1 and btnClear1 into row 0, and so on up to row 3.
        /// </summary>
        private System.Windows.Forms.GroupBox groupBox4;
        private waka.gui.lib.Component.KSShiboriComboBox cmbShibori4;
        private waka.gui.lib.Component.KSShiboriComboBox cmbShibori3;
        private waka.gui.lib.Component.KSShiboriComboBox cmbShibori2;
        private waka.gui.lib.Component.KSShiboriComboBox cmbShibori1;
        private System.Windows.Forms.Button btnClear4;
        private System.Windows.Forms.Button btnSansho4;
        private System.Windows.Forms.Button btnClear3;
        private System.Windows.Forms.Button btnSansho3;
        private System.Windows.Forms.Button btnClear2;
        private System.Windows.Forms.Button btnSansho2;
        private System.Windows.Forms.Button btnClear1;
        private System.Windows.Forms.Button btnSansho1;
        private System.Windows.Forms.TextBox edtShibori4;
        private System.Windows.Forms.TextBox edtShibori3;
        private System.Windows.Forms.TextBox edtShibori2;
        private System.Windows.Forms.TextBox edtShibori1;
        private System.Windows.Forms.ToolTip toolTip1;

        /// <summary>
        /// Starts empty and is filled only by init; every walk over the rows goes through it.
        /// </summary>
        private ShiboriCompList shiboriList_ = new ShiboriCompList();
        /// <summary>
        /// Default value until init replaces it with its own argument.
        /// </summary>
        private SEARCHTYPE searchType_ = SEARCHTYPE.SHIBORI;
        /// <summary>
        /// Holds toolTip1, which InitializeComponent creates with this container, so Dispose
        /// releases the tooltip along with it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Builds the controls only; the rows and their handlers exist once init has run.
        /// </summary>
        public KSShiboriComp()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Setting this only stores the value: no combo is rebuilt, and init overwrites it with its
        /// own argument.
        /// </summary>
        public SEARCHTYPE SearchType
        {
            get
            {
                return searchType_;
            }
            set
            {
                searchType_ = value;
            }
        }
        private ShiboriCompList ShiboriList
        {
            get
            {
                return shiboriList_;
            }
            set
            {
                shiboriList_ = value;
            }
        }
        /// <summary>
        /// Before init there are no rows, so this returns an empty string.
        /// </summary>
        public string ToStringPHP()
        {
            return ToStringPHP(ShiboriList);
        }
        /// <summary>
        /// Builds "TYPE=v1,v2" from every row whose selected type is shiboriType. Two KEY rows
        /// holding "花" and "月" give "KEY=花,月". Returns empty when no row contributes.
        /// </summary>
        private static string CreateKeyValue(SHIBORITYPE shiboriType, ShiboriCompList shiboriCompList)
        {
            List<string> list = new List<string>();
            // Rows are visited in list order, so values appear in the order in which init added
            // rows 0 to 3.
            foreach (KSShiboriCompItem item in shiboriCompList)
            {
                // Each combo needs a selection here, because an index of -1 makes the Items lookup
                // throw.
                int idx = item.cmbShibori.SelectedIndex;
                // The cast holds because initList adds nothing but ShiboriItem objects to these
                // combos.
                waka.gui.lib.Models.ShiboriItem sitem = (waka.gui.lib.Models.ShiboriItem)item.cmbShibori.Items[idx];
                if (sitem.type == shiboriType)
                {
                    // A row with a Tag contributes only for kokuBunruiId to kokuKatagakiId, and then its Tag
                    // text is sent instead of the displayed text.
                    if (item.edtShibori.Tag != null)
                    {
                        if (
                                new SHIBORITYPE[] { SHIBORITYPE.kokuBunruiId, SHIBORITYPE.kokuSakushaId, SHIBORITYPE.kokuShuttenId, SHIBORITYPE.kokuKatagakiId }.Contains(sitem.type)
                            )
                        list.Add(item.edtShibori.Tag.ToString());
                    }
                    else if (!String.IsNullOrEmpty(item.edtShibori.Text))
                    {
                        list.Add(item.edtShibori.Text);
                    }
                }
            }
            if (list.Count == 0) return string.Empty;
            StringBuilder sb = new StringBuilder();
            // The key is the enum member name, so a jidai row gives "jidai=" followed by its
            // values.
            sb.Append(shiboriType.ToString() + "=");
            sb.Append(String.Join(",", list));
            return sb.ToString();
        }
        /// <summary>
        /// Joins the per-type parts with "&amp;" and drops types that gave nothing. A kosikajin row "あ"
        /// and a jidai row "花" give "kosikajin=あ&amp;jidai=花".
        /// </summary>
        public static string ToStringPHP(ShiboriCompList shiboriCompList)
        {
            List<string> list = new List<string>();
            // This array sets the order of the pairs in the output. A type left out of it never
            // reaches the query.
            SHIBORITYPE[] types = new SHIBORITYPE[]{
                SHIBORITYPE.kosikajin,
                SHIBORITYPE.kashu,
                SHIBORITYPE.shubetu,
                SHIBORITYPE.jidai,
                SHIBORITYPE.ku,
                SHIBORITYPE.kotahito,
                SHIBORITYPE.kokuBunruiId,
                SHIBORITYPE.kokuSakushaId,
                SHIBORITYPE.kokuShuttenId,
                SHIBORITYPE.kokuKatagakiId 
            };


            foreach (SHIBORITYPE type in types)
            {
                string res = CreateKeyValue(type, shiboriCompList);
                // Empty results are skipped here so that no stray "&" separators appear between
                // pairs.
                if (!String.IsNullOrEmpty(res)) list.Add(res);
            }
            return String.Join("&", list);
        }
        /// <summary>
        /// For each row with text, stores the text box text and the combo text, each under its
        /// control's Name.
        /// </summary>
        public void getIniGroupFromComp(ref kjlib.lib.Models.IniGroup grp)
        {
            foreach (KSShiboriCompItem item in ShiboriList)
            {
                // A row with empty text is skipped whole, so its type choice is not saved either,
                // and setValueFromIniGroup later leaves that row cleared.
                if (item.edtShibori.Text.Length > 0)
                {
                    grp[item.edtShibori.Name] = item.edtShibori.Text;
                    // With the DropDownList style, the combo's Text is the selected item's text,
                    // which is the same text setValue compares against when the value is read
                    // back.
                    grp[item.cmbShibori.Name] = item.cmbShibori.Text;
                }
            }
        }
        /// <summary>
        /// Returns null when no row's text box has that name; the ShiboriCompList lookups throw
        /// instead.
        /// </summary>
        private TextBox getTextBox(string name)
        {
            foreach (KSShiboriCompItem item in ShiboriList)
            {
                if (item.edtShibori.Name == name) return item.edtShibori;
            }
            return null;

        }
        /// <summary>
        /// setValueFromIniGroup relies on the null result to skip entries that are not combo names.
        /// </summary>
        private KSShiboriComboBox getComboBox(string name)
        {
            foreach (KSShiboriCompItem item in ShiboriList)
            {
                if (item.cmbShibori.Name == name) return item.cmbShibori;
            }
            return null;
        }
        /// <summary>
        /// Clears every row first, so rows with no match in grp end up empty. An entry changes a
        /// row only when its name equals a combo's control Name and its value matches an item
        /// there; the row's text box then takes the entry named after that box.
        /// </summary>
        public void setValueFromIniGroup(kjlib.lib.Models.IniGroup grp)
        {
            clearInput();
            // Text box entries also pass through this loop, but no combo has their name, so they
            // are ignored here.
            foreach (pelvodex.kihon.IniItem item in grp.Items)
            {
                KSShiboriComboBox cmb = this.getComboBox(item.name);
                if (cmb != null)
                {
                    // setValue changes the selection, and the SelectedIndexChanged handler refills
                    // the text box from the row's data list. The grp value is written afterwards
                    // so that it wins over that stored text.
                    if (cmb.setValue(item.value))
                    {
                        TextBox edt = ShiboriList.getEditFromComboBox(cmb);
                        edt.Text = grp[edt.Name];
                    }
                }
            }
        }
        /// <summary>
        /// Each assignment fires TextChanged, which records an empty value under that row's current
        /// type.
        /// </summary>
        private void clearInput()
        {
            foreach (KSShiboriCompItem item in ShiboriList)
            {
                item.edtShibori.Text = "";
            }
        }

        /// <summary>
        /// Call once after construction, because each call appends four more rows. The indexes 0 to
        /// 3 give the registry names ShiborItem0 to ShiborItem3.
        /// </summary>
        public void init(waka.lib.Models.SEARCHTYPE searchType = waka.lib.Models.SEARCHTYPE.SHIBORI)
        {
            searchType_ = searchType;
            // Each KSShiboriCompItem constructor attaches the handlers for its row's combo, text
            // box and lookup button, so those events are handled only from here on.
            ShiboriList.Add(new KSShiboriCompItem(0, edtShibori1, cmbShibori1, btnSansho1, btnClear1));
            ShiboriList.Add(new KSShiboriCompItem(1, edtShibori2, cmbShibori2, btnSansho2, btnClear2));
            ShiboriList.Add(new KSShiboriCompItem(2, edtShibori3, cmbShibori3, btnSansho3, btnClear3));
            ShiboriList.Add(new KSShiboriCompItem(3, edtShibori4, cmbShibori4, btnSansho4, btnClear4));
            foreach (KSShiboriCompItem item in this.shiboriList_)
            {
                // At this point the rows still hold the default AppType.all list, so the combos
                // are built from that until UpdateList supplies another list.
                item.initComboList(searchType_);
                // Puts the IME of each text box into Hiragana input mode.
                item.edtShibori.ImeMode = ImeMode.Hiragana;
            }


        }
        /// <summary>
        /// Each row keeps its own reference to the appTypes list. Rebuilding the items changes the
        /// selection, which fires SelectedIndexChanged on each row.
        /// </summary>
        public void UpdateList(List<WTLogin.AppType> appTypes, SEARCHTYPE searchType)
        {
            // searchType_ is left as init set it; the argument only goes to the rows' combo
            // rebuilds.
            foreach (KSShiboriCompItem item in this.shiboriList_)
            {
                item.AppTypes = appTypes;
                // Rebuilding selects the first item again, so each row then shows the text its
                // data list holds for that first type, not for the type chosen before.
                item.initComboList(searchType);
            }
        }

        /// <summary>
        /// Adds the stored entries to each row's data list; it does not replace what is already
        /// there.
        /// </summary>
        public void readReg(string regmain)
        {
            // Stored values show up in a text box only when that row's selection next changes,
            // because reading fills the data list but not the box.
            foreach (KSShiboriCompItem item in ShiboriList)
            {
                item.readReg(regmain);
            }
        }
        public void writeReg(string regmain)
        {
            foreach (KSShiboriCompItem item in ShiboriList)
            {
                // Each row writes its own value, under a name taken from its index.
                item.writeReg(regmain);
            }
        }
        /// <summary>
        /// Shared by all four clear buttons; the sender decides which row is cleared. It throws if
        /// the button belongs to no row.
        /// </summary>
        private void btnClear_Click(object sender, EventArgs e)
        {
            // Only the clear buttons are wired to this handler, in InitializeComponent, so the
            // cast to Button holds.
            Button btn = (Button)sender;
            TextBox edt = ShiboriList.getEditFromClear(btn);
            // Clearing fires TextChanged, which drops any looked-up ID and stores an empty value
            // under the row's current type.
            edt.Text = "";
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Only the clear buttons get their Click handler here; the lookup buttons, combos and text
        /// boxes get theirs when init builds the rows.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.edtShibori4 = new System.Windows.Forms.TextBox();
            this.edtShibori3 = new System.Windows.Forms.TextBox();
            this.edtShibori2 = new System.Windows.Forms.TextBox();
            this.edtShibori1 = new System.Windows.Forms.TextBox();
            this.cmbShibori4 = new KSShiboriComboBox();
            this.cmbShibori3 = new KSShiboriComboBox();
            this.cmbShibori2 = new KSShiboriComboBox();
            this.cmbShibori1 = new KSShiboriComboBox();
            this.btnClear4 = new System.Windows.Forms.Button();
            this.btnSansho4 = new System.Windows.Forms.Button();
            this.btnClear3 = new System.Windows.Forms.Button();
            this.btnSansho3 = new System.Windows.Forms.Button();
            this.btnClear2 = new System.Windows.Forms.Button();
            this.btnSansho2 = new System.Windows.Forms.Button();
            this.btnClear1 = new System.Windows.Forms.Button();
            this.btnSansho1 = new System.Windows.Forms.Button();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.groupBox4.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox4
            // 
            this.groupBox4.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox4.Controls.Add(this.edtShibori4);
            this.groupBox4.Controls.Add(this.edtShibori3);
            this.groupBox4.Controls.Add(this.edtShibori2);
            this.groupBox4.Controls.Add(this.edtShibori1);
            this.groupBox4.Controls.Add(this.cmbShibori4);
            this.groupBox4.Controls.Add(this.cmbShibori3);
            this.groupBox4.Controls.Add(this.cmbShibori2);
            this.groupBox4.Controls.Add(this.cmbShibori1);
            this.groupBox4.Controls.Add(this.btnClear4);
            this.groupBox4.Controls.Add(this.btnSansho4);
            this.groupBox4.Controls.Add(this.btnClear3);
            this.groupBox4.Controls.Add(this.btnSansho3);
            this.groupBox4.Controls.Add(this.btnClear2);
            this.groupBox4.Controls.Add(this.btnSansho2);
            this.groupBox4.Controls.Add(this.btnClear1);
            this.groupBox4.Controls.Add(this.btnSansho1);
            this.groupBox4.Location = new System.Drawing.Point(0, 0);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(532, 133);
            this.groupBox4.TabIndex = 28;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "■絞り込み";
            this.toolTip1.SetToolTip(this.groupBox4, "歌人の絞り込みは国歌大観のみ対象となります");
            this.edtShibori4.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.edtShibori4.Font = new System.Drawing.Font("ＭＳ 明朝", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.edtShibori4.Location = new System.Drawing.Point(16, 105);
            this.edtShibori4.Name = "edtShibori4";
            this.edtShibori4.Size = new System.Drawing.Size(321, 19);
            this.edtShibori4.TabIndex = 4;
            // 
            // edtShibori3
            // 
            this.edtShibori3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.edtShibori3.Font = new System.Drawing.Font("ＭＳ 明朝", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.edtShibori3.Location = new System.Drawing.Point(16, 76);
            this.edtShibori3.Name = "edtShibori3";
            this.edtShibori3.Size = new System.Drawing.Size(321, 19);
            this.edtShibori3.TabIndex = 4;
            // 
            // edtShibori2
            // 
            this.edtShibori2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.edtShibori2.Font = new System.Drawing.Font("ＭＳ 明朝", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.edtShibori2.Location = new System.Drawing.Point(16, 47);
            this.edtShibori2.Name = "edtShibori2";
            this.edtShibori2.Size = new System.Drawing.Size(321, 19);
            this.edtShibori2.TabIndex = 4;
            // 
            // edtShibori1
            // 
            this.edtShibori1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.edtShibori1.Font = new System.Drawing.Font("ＭＳ 明朝", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.edtShibori1.Location = new System.Drawing.Point(16, 18);
            this.edtShibori1.Name = "edtShibori1";
            this.edtShibori1.Size = new System.Drawing.Size(321, 19);
            this.edtShibori1.TabIndex = 4;
            // 
            // cmbShibori4
            // 
            this.cmbShibori4.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cmbShibori4.Font = new System.Drawing.Font("ＭＳ 明朝", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.cmbShibori4.FormattingEnabled = true;
            this.cmbShibori4.Location = new System.Drawing.Point(339, 105);
            this.cmbShibori4.Name = "cmbShibori4";
            this.cmbShibori4.Size = new System.Drawing.Size(77, 20);
            this.cmbShibori4.TabIndex = 3;
            // 
            // cmbShibori3
            // 
            this.cmbShibori3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cmbShibori3.Font = new System.Drawing.Font("ＭＳ 明朝", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.cmbShibori3.FormattingEnabled = true;
            this.cmbShibori3.Location = new System.Drawing.Point(339, 76);
            this.cmbShibori3.Name = "cmbShibori3";
            this.cmbShibori3.Size = new System.Drawing.Size(77, 20);
            this.cmbShibori3.TabIndex = 3;
            // 
            // cmbShibori2
            // 
            this.cmbShibori2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cmbShibori2.Font = new System.Drawing.Font("ＭＳ 明朝", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.cmbShibori2.FormattingEnabled = true;
            this.cmbShibori2.Location = new System.Drawing.Point(339, 47);
            this.cmbShibori2.Name = "cmbShibori2";
            this.cmbShibori2.Size = new System.Drawing.Size(77, 20);
            this.cmbShibori2.TabIndex = 3;
            // 
            // cmbShibori1
            // 
            this.cmbShibori1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cmbShibori1.Font = new System.Drawing.Font("ＭＳ 明朝", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.cmbShibori1.FormattingEnabled = true;
            this.cmbShibori1.Location = new System.Drawing.Point(339, 18);
            this.cmbShibori1.Name = "cmbShibori1";
            this.cmbShibori1.Size = new System.Drawing.Size(77, 20);
            this.cmbShibori1.TabIndex = 3;
            // 
            // btnClear4
            // 
            this.btnClear4.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClear4.Location = new System.Drawing.Point(473, 104);
            this.btnClear4.Name = "btnClear4";
            this.btnClear4.Size = new System.Drawing.Size(53, 23);
            this.btnClear4.TabIndex = 2;
            this.btnClear4.Text = "クリア";
            this.btnClear4.UseVisualStyleBackColor = true;
            this.btnClear4.Click += new System.EventHandler(this.btnClear_Click);
            // 
            // btnSansho4
            // 
            this.btnSansho4.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSansho4.Location = new System.Drawing.Point(418, 104);
            this.btnSansho4.Name = "btnSansho4";
            this.btnSansho4.Size = new System.Drawing.Size(53, 23);
            this.btnSansho4.TabIndex = 2;
            this.btnSansho4.Text = "参照";
            this.btnSansho4.UseVisualStyleBackColor = true;
            // 
            // btnClear3
            // 
            this.btnClear3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClear3.Location = new System.Drawing.Point(473, 75);
            this.btnClear3.Name = "btnClear3";
            this.btnClear3.Size = new System.Drawing.Size(53, 23);
            this.btnClear3.TabIndex = 2;
            this.btnClear3.Text = "クリア";
            this.btnClear3.UseVisualStyleBackColor = true;
            this.btnClear3.Click += new System.EventHandler(this.btnClear_Click);
            // 
            // btnSansho3
            // 
            this.btnSansho3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSansho3.Location = new System.Drawing.Point(418, 75);
            this.btnSansho3.Name = "btnSansho3";
            this.btnSansho3.Size = new System.Drawing.Size(53, 23);
            this.btnSansho3.TabIndex = 2;
            this.btnSansho3.Text = "参照";
            this.btnSansho3.UseVisualStyleBackColor = true;
            // 
            // btnClear2
            // 
            this.btnClear2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClear2.Location = new System.Drawing.Point(473, 46);
            this.btnClear2.Name = "btnClear2";
            this.btnClear2.Size = new System.Drawing.Size(53, 23);
            this.btnClear2.TabIndex = 2;
            this.btnClear2.Text = "クリア";
            this.btnClear2.UseVisualStyleBackColor = true;
            this.btnClear2.Click += new System.EventHandler(this.btnClear_Click);
            // 
            // btnSansho2
            // 
            this.btnSansho2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSansho2.Location = new System.Drawing.Point(418, 46);
            this.btnSansho2.Name = "btnSansho2";
            this.btnSansho2.Size = new System.Drawing.Size(53, 23);
            this.btnSansho2.TabIndex = 2;
            this.btnSansho2.Text = "参照";
            this.btnSansho2.UseVisualStyleBackColor = true;
            // 
            // btnClear1
            // 
            this.btnClear1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClear1.Location = new System.Drawing.Point(473, 17);
            this.btnClear1.Name = "btnClear1";
            this.btnClear1.Size = new System.Drawing.Size(53, 23);
            this.btnClear1.TabIndex = 2;
            this.btnClear1.Text = "クリア";
            this.btnClear1.UseVisualStyleBackColor = true;
            this.btnClear1.Click += new System.EventHandler(this.btnClear_Click);
            // 
            // btnSansho1
            // 
            this.btnSansho1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSansho1.Location = new System.Drawing.Point(418, 17);
            this.btnSansho1.Name = "btnSansho1";
            this.btnSansho1.Size = new System.Drawing.Size(53, 23);
            this.btnSansho1.TabIndex = 2;
            this.btnSansho1.Text = "参照";
            this.btnSansho1.UseVisualStyleBackColor = true;
            // 
            // KSShiboriComp
            // 
            this.AccessibleRole = System.Windows.Forms.AccessibleRole.TitleBar;
            // AutoScaleMode は設定しない: 自分で拡大した後に親のタブが大きさを戻すと4行目が隠れる。拡大縮小は親のタブに任せる
            this.Controls.Add(this.groupBox4);
            this.Font = new System.Drawing.Font("ＭＳ Ｐ明朝", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Name = "KSShiboriComp";
            this.Size = new System.Drawing.Size(532, 133);
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.ResumeLayout(false);

        }
    }
    /// <summary>
    /// One filter row. datalst_ holds text keyed by the combo item's text and is what writeReg
    /// saves.
    /// </summary>
    public class KSShiboriCompItem
    {
        /// <summary>
        /// Row position from 0 to 3; only RegName reads it.
        /// </summary>
        private int index_;
        public TextBox edtShibori;
        public KSShiboriComboBox cmbShibori;
        public Button btnSansho;
        public Button btnClear;
        /// <summary>
        /// Maps combo item text to the text last typed for that type, so switching to another type
        /// and back restores what was entered.
        /// </summary>
        private pelvodex.kihon.DataList datalst_;
        /// <summary>
        /// Shared reference: UpdateList hands the same list to all four rows, and the lookup
        /// dialogs receive it as well.
        /// </summary>
        private List<WTLogin.AppType> appTypes_;
        public List<WTLogin.AppType> AppTypes
        {
            get
            {
                return appTypes_;
            }
            set
            {
                appTypes_ = value;
            }
        }

        /// <summary>
        /// Attaches this row's handlers to the given controls; nothing here detaches them, so they
        /// stay attached for as long as the controls live.
        /// </summary>
        public KSShiboriCompItem(int idx, TextBox edt, KSShiboriComboBox cmb, Button sansho, Button clear)
        {
            datalst_ = new pelvodex.kihon.DataList();
            index_ = idx;
            // Until UpdateList runs, the lookup dialogs and the combo list use AppType.all.
            appTypes_ = new List<WTLogin.AppType>() { WTLogin.AppType.all };
            edtShibori = edt;
            cmbShibori = cmb;
            btnSansho = sansho;
            btnClear = clear;
            cmbShibori.SelectedIndexChanged += new System.EventHandler(this.cmbShibori_SelectedIndexChanged);
            edtShibori.TextChanged += new System.EventHandler(this.edtShibori_TextChanged);
            btnSansho.Click += new System.EventHandler(this.btnSansho_Click);
        }
        /// <summary>
        /// Returns the row's own list, not a copy, so changes a caller makes reach what writeReg
        /// saves.
        /// </summary>
        public pelvodex.kihon.DataList getDataList()
        {
            return datalst_;
        }

        /// <summary>
        /// Index 2 gives "ShiborItem2".
        /// </summary>
        private string RegName
        {
            get
            {
                return string.Format("ShiborItem{0}", index_);
            }
        }
        /// <summary>
        /// Passes the row's current AppTypes, so AppTypes must be set before this call for a new
        /// list to take effect, as UpdateList does.
        /// </summary>
        public void initComboList(waka.lib.Models.SEARCHTYPE searchType)
        {
            cmbShibori.initList(AppTypes,searchType);
        }

        /// <summary>
        /// Needs a selected item. A null SelectedItem throws when its type is read.
        /// </summary>
        private void btnSansho_Click(object sender, EventArgs e)
        {
            Models.ShiboriItem item = (Models.ShiboriItem)cmbShibori.SelectedItem;
            SHIBORITYPE type = item.type;
            System.Console.WriteLine("ShiboriComp btnSansho1_Click 1 type={0}", type.ToString());
            // Types not named below fall to default and open no dialog.
            switch (type)
            {
                case SHIBORITYPE.kosikajin:
                case SHIBORITYPE.kashu:
                case SHIBORITYPE.shubetu:
                case SHIBORITYPE.jidai:
                case SHIBORITYPE.ku:
                case SHIBORITYPE.kotahito:
                    waka.gui.lib.Forms.FormSansho dialog = new waka.gui.lib.Forms.FormSansho(type, AppTypes, "");
                    if (edtShibori.Text.Length > 0) dialog.TargetText = edtShibori.Text;
                    if (dialog.ShowDialog() == DialogResult.OK)
                    {
                        // Setting the text fires TextChanged, which stores the text under the
                        // selected type and clears Tag, so these types keep no ID.
                        edtShibori.Text = dialog.ResultText;
                    }
                    // A form shown with ShowDialog is not disposed when it closes, so each dialog
                    // is disposed here whatever the result.
                    dialog.Dispose();
                    break;
                // Only these types store the dialog's ResultID in Tag, and CreateKeyValue sends
                // that ID in place of the text.
                case SHIBORITYPE.kokuBunruiId:
                case SHIBORITYPE.kokuShuttenId:
                case SHIBORITYPE.kokuKatagakiId:
                    waka.gui.lib.Forms.FormSansho dialogStudy =
                        new waka.gui.lib.Forms.FormSansho(type, AppTypes, "");
                    if (edtShibori.Text.Length > 0) dialogStudy.TargetText = edtShibori.Text;
                    if (dialogStudy.ShowDialog() == DialogResult.OK)
                    {
                        edtShibori.Text = dialogStudy.ResultText;
                        // Tag is set after Text because the TextChanged fired by the Text
                        // assignment clears Tag; the reverse order would lose the ID.
                        edtShibori.Tag = dialogStudy.ResultID;
                    }
                    dialogStudy.Dispose();

                    break;
                // Uses a different dialog, seeded with the current text even when empty, and sets
                // no Tag.
                case SHIBORITYPE.kokuSakushaId:
                    waka.gui.lib.Form.FormSanshoHaiku dialogHaiku =
                        new waka.gui.lib.Form.FormSanshoHaiku(type, edtShibori.Text);
                    if (dialogHaiku.ShowDialog() == DialogResult.OK)
                    {
                        // When the text changes, TextChanged clears any older Tag, so
                        // CreateKeyValue then sends this text.
                        edtShibori.Text = dialogHaiku.ResultText;
                    }
                    dialogHaiku.Dispose();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Drops the looked-up ID and stores the text under the selected item's name, creating the
        /// entry on first change. This is what writeReg persists.
        /// </summary>
        private void edtShibori_TextChanged(object sender, EventArgs e)
        {
            // A looked-up ID belongs to the text it came with.
            edtShibori.Tag = null;
            // During a rebuild the selection is null, so blanking the box at that point stores
            // nothing and the values kept per type survive.
            if (cmbShibori.SelectedItem == null) return;
            // Entries are keyed by the item's display text, not by its SHIBORITYPE.
            string name = cmbShibori.SelectedItem.ToString();
            pelvodex.kihon.DataItem dat = datalst_.findFromName(name);
            if (dat == null)
            {
                dat = new pelvodex.kihon.DataItem(name);
                datalst_.Add(dat);

            }
            // Example: with type X selected, typing "花" leaves entry X holding "花"; an emptied box
            // stores "" rather than removing the entry.
            dat.value = edtShibori.Text;
        }

        private void cmbShibori_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Both controls are enabled first so that only the null branch below can disable them;
            // any non-null selection leaves them enabled.
            edtShibori.Enabled = true;
            btnSansho.Enabled = true;
            // A null selection, as while the items are being cleared, empties and disables input
            // and lookup for the row. Otherwise the box shows the value kept for the new type.
            if (cmbShibori.SelectedItem == null)
            {
                edtShibori.Text = "";
                edtShibori.Enabled = false;
                btnSansho.Enabled = false;
            }
            else
            {
                // Example: the row shows "花" under type A, and type B has no entry. Choosing B
                // sets the box to "", and TextChanged then creates entry B holding "" and clears
                // Tag, while A keeps "花" for when it is chosen again.
                edtShibori.Text = findValueFromDataList(cmbShibori.SelectedItem.ToString());
            }
        }

        /// <summary>
        /// Returns empty, never a missing-entry result, for an empty name or an unknown one.
        /// </summary>
        public string findValueFromDataList(string name)
        {
            if (name == null || name == "") return "";
            pelvodex.kihon.DataItem dat = datalst_.findFromName(name);

            if (dat != null)
            {
                return dat.value;
            }
            else
                return "";
        }
        /// <summary>
        /// Reads "name:value" pairs separated by "|". An empty registry value leaves the list
        /// unchanged.
        /// </summary>
        public void readReg(string regmain)
        {
            // Each row reads its own value, named from its index, so rows do not share stored
            // entries.
            string text = waka.lib.kjlib.RegUtil.readReg(regmain, RegName);
            if (text.Length > 0)
            {

                // Example: "A:花|B:月" splits into "A:花" and "B:月", which give entry A holding 花 and
                // entry B holding 月.
                pelvodex.kihon.Tokens itemlist = new pelvodex.kihon.Tokens(text, '|');
                foreach (string item in itemlist)
                {
                    pelvodex.kihon.Tokens tokens = new pelvodex.kihon.Tokens(item, ':');
                    // The first token becomes the entry name, later matched against combo item
                    // text, and the second token becomes its value.
                    datalst_.Add(new pelvodex.kihon.DataItem(tokens[0], tokens[1]));
                }
            }
        }
        /// <summary>
        /// Writes in the same "name:value|name:value" form that readReg parses. An empty list
        /// writes an empty string, which readReg skips.
        /// </summary>
        public void writeReg(string regmain)
        {
            StringBuilder mybuf = new StringBuilder();
            for (int i = 0; i < datalst_.Count; i++)
            {
                pelvodex.kihon.DataItem item = datalst_[i];
                // The separator goes before every entry but the first, so three entries give three
                // pairs joined by two "|".
                if (i != 0)
                    mybuf.Append("|");
                mybuf.Append(item.toString(":"));

            }
            waka.lib.kjlib.RegUtil.writeReg(regmain, RegName, mybuf.ToString());

        }
        /// <summary>
        /// Compares references, so only this row's own control objects match.
        /// </summary>
        public bool existControl(Control con)
        {
            if (con == edtShibori) return true;
            else if (con == cmbShibori) return true;
            else if (con == btnSansho) return true;
            else if (con == btnClear) return true;
            else return false;
        }
    }
    /// <summary>
    /// Lookups from a control to its row. Each get method throws when no row owns the control,
    /// while findCompFromControl returns null.
    /// </summary>
    public class ShiboriCompList : List<KSShiboriCompItem>
    {
        /// <summary>
        /// The first row that owns the control wins; a control no row owns gives null rather than
        /// an exception.
        /// </summary>
        public KSShiboriCompItem findCompFromControl(Control con)
        {
            foreach (KSShiboriCompItem item in this)
            {
                if (item.existControl(con)) return item;
            }
            return null;
        }
        /// <summary>
        /// Each lookup below scans the rows in order and returns at the first match; the exception
        /// text carries the control's Name.
        /// </summary>
        public KSShiboriComboBox getComboFromSansho(Button btnSansho)
        {
            foreach (KSShiboriCompItem item in this)
            {
                if (item.btnSansho == btnSansho) 
                    return item.cmbShibori;
            }
            throw new Exception("対象のComboBoxを取得できません Button=" + btnSansho.Name);
        }
        public KSShiboriComboBox getComboFromEdit(TextBox edt)
        {
            foreach (KSShiboriCompItem item in this)
            {
                if (item.edtShibori == edt) return item.cmbShibori;
            }
            throw new Exception("対象のEditBoxを取得できません Button=" + edt.Name);
        }
        /// <summary>
        /// setValueFromIniGroup calls this only with a combo it found in these rows, so it does not
        /// throw there.
        /// </summary>
        public TextBox getEditFromComboBox(KSShiboriComboBox cmb)
        {
            foreach (KSShiboriCompItem item in this)
            {
                if (item.cmbShibori == cmb) return item.edtShibori;
            }
            throw new Exception("対象のEditBoxを取得できません Combo=" + cmb.Name);
        }
        public Button getSanshoButtonFromComboBox(KSShiboriComboBox cmb)
        {
            foreach (KSShiboriCompItem item in this)
            {
                if (item.cmbShibori == cmb) return item.btnSansho;
            }
            throw new Exception("対象のButtonを取得できません Combo=" + cmb.Name);
        }
        public TextBox getEditFromSansho(Button btnSansho)
        {
            foreach (KSShiboriCompItem item in this)
            {
                if (item.btnSansho == btnSansho) return item.edtShibori;
            }
            throw new Exception("対象のTextBoxを取得できません Button=" + btnSansho.Name);
        }
        /// <summary>
        /// btnClear_Click uses this; only the four clear buttons reach it, and once init has run
        /// each of them belongs to a row.
        /// </summary>
        public TextBox getEditFromClear(Button btnClear)
        {
            foreach (KSShiboriCompItem item in this)
            {
                if (item.btnClear == btnClear) return item.edtShibori;
            }
            throw new Exception("対象のTextBoxを取得できません Button=" + btnClear.Name);
        }
    }
}
