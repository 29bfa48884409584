/*
 * Builds the 語彙検索 range options as a user control: eleven option check boxes in 全共通, 国歌大観, 私家集 and
 * 俳文学 rows, a master select-all box, and a three-way 傍書 radio group. The constructor tags each box
 * with the value it contributes and starts with everything checked. One shared CheckedChanged
 * handler keeps the master box and the options in step without letting the two cascade into each
 * other. enableChangeAppType enables only the rows that fit the current app type, and ToStringPHP
 * turns the checked, enabled boxes and the selected radio into a "waka=...&bochu=..." string.
 * getIniGroupFromComp and setValueFromIniGroup save and restore the options as "1" keys named
 * after the controls, and writeReg stores them plus the master box in the registry.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using kjlib.lib.Models;
using wakalib.login.Models;
using pelvodex.kihon;

using waka.lib;
using waka.lib.kjlib;
using waka.lib.Models;




// 受容語彙検索オプションのコントロール
// iniのSearchKW部および検索処理のオプション指定部のコントロール
// SearchGoiFormから分離

namespace waka.gui.lib.Component
{
    public class KSSearchGoiOptComp : System.Windows.Forms.UserControl
    {

        /// <summary>
        /// Radio group that decides the bochu value. Its Enabled state is driven both by
        /// chkRangeKosiJo and by enableChangeAppType, and it sits inside grpRange beside
        /// chkRangeKosiJo.
        /// </summary>
        private GroupBox grpKosiBousho;
        private GroupBox grpRange;
        private CheckBox chkRangeWaka;
        private RadioButton rdoKosiBoushoAll;
        private RadioButton rdoKosiBoushoOnly;
        private RadioButton rdoKosiBoushoOther;

        private CheckBox chkRangeKotaHito;
        private CheckBox chkRangeKotaHanji;
        private CheckBox chkRangeKotaSachu;
        private CheckBox chkRangeKotaJo;
        private Label labelKyotsu;

        /// <summary>
        /// The master box is kept out of getOptCheckBoxList, so it has no tag in the waka list and
        /// no key in ini groups. Its state is mostly derived from the eleven option boxes by
        /// chkRangeAll_CheckedChanged.
        /// </summary>
        private CheckBox chkRangeAll;


        private CheckBox chkRangeKosiJo;
        private Label labelKosi;

        private Label labelKota;
        private CheckBox chkRangeKotaKaidai;
        private System.Windows.Forms.ToolTip toolTip1;
        private Label labelKoku;
        private CheckBox chkRangeKokuOther;
        private CheckBox chkRangeKokuChu;
        private CheckBox chkRangeKokuKatagaki;
        private CheckBox chkRangeKokuHito;
        /// <summary>
        /// Owns toolTip1, which InitializeComponent creates with this container, so Dispose
        /// releases it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        public KSSearchGoiOptComp()
        {
            this.InitializeComponent();
            // With designer sizes the master box spans x 104 to 104 + 113 = 217, so the 和歌 box
            // moves from 220 to 217 and follows the master box if the font widens it.
            this.chkRangeWaka.Left = this.chkRangeAll.Right;

            // The 国歌大観 row is passed in the designer's left-to-right order (x 104, 198, 261, 367,
            // 436).
            Control[] kota = { this.chkRangeKotaJo, this.chkRangeKotaSachu, this.chkRangeKotaHanji, this.chkRangeKotaHito, this.chkRangeKotaKaidai };
            WakaUtil.conSoroe(kota);
            //左右詰部
            Control[] grp = { this.rdoKosiBoushoAll, this.rdoKosiBoushoOther, this.rdoKosiBoushoOnly };
            WakaUtil.conSoroe(grp);
            // chkRangeKosiJo is not passed to conSoroe, so at designer sizes the group starts at
            // 104 + 108 = 212 instead of 239.
            this.grpKosiBousho.Left = this.chkRangeKosiJo.Right;
            // Sizes the group to end 5 pixels past its last radio button.
            this.grpKosiBousho.Width = this.rdoKosiBoushoOnly.Right + 5; ;

            // These tags replace the designer's "0"/"1"/"2" and become the bochu value in
            // ToStringPHP, so the reassignment must stay after InitializeComponent.
            rdoKosiBoushoAll.Tag = "all";
            rdoKosiBoushoOther.Tag = "other";
            rdoKosiBoushoOnly.Tag = "only";


            // The empty tag keeps this box out of the waka list even if it is passed to
            // ToStringPHP.
            chkRangeAll.Tag = "";
            // chkRangeWaka is first in the option list and is never disabled, so its "uta" tag
            // leads the waka list whenever it is checked.
            chkRangeWaka.Tag = "uta";
            chkRangeKotaJo.Tag = "jo";
            chkRangeKotaSachu.Tag = "sachu";
            chkRangeKotaHanji.Tag = "hanji";
            chkRangeKotaHito.Tag = "hito";
            chkRangeKotaKaidai.Tag = "kaidai";

            // chkRangeKosiJo adds "other" to the waka list and separately gates the bochu
            // parameter in ToStringPHP.
            chkRangeKosiJo.Tag = "other";

            // The 俳文学 row has its own tags, so its 作者 box sends "hito2" while the 国歌大観 作者 box
            // sends "hito".
            chkRangeKokuHito.Tag = "hito2";
            chkRangeKokuKatagaki.Tag = "kokuKatagakiId";
            chkRangeKokuChu.Tag = "chuki";
            chkRangeKokuOther.Tag = "other2";


            // 起動時は全部指定
            chkRangeAll.Checked = true;

            // Selecting 含む makes "bochu=all" the default whenever chkRangeKosiJo is checked.
            rdoKosiBoushoAll.Checked = true;

            // After the cascade above the options are already checked, so this loop normally
            // changes nothing and raises no events, but it leaves every option checked regardless
            // of the handler.
            CheckBox[] chkList = this.getOptCheckBoxList();
            foreach (CheckBox chk in chkList)
            {
                chk.Checked = true;
            }
        }


        ///<summary>
        /// grpKSは表示状態
        ///</summary>
        public void viewHaiku(bool bView)
        {
            if (bView)
            {
                // 88 + 28 = 116 is the designer height, which shows the 俳文学 row at y 95. At 95
                // that row is clipped.
                this.Height = 88 + 28;
            }
            else
            {
                // labelKoku.Top - 1 is 95 at designer scale and follows the rows when the font
                // scales the panel, so the 私家集 傍書・注 group stays visible.
                this.Height = labelKoku.Top - 1;
            }


        }
        /// <summary>
        /// 表示設定により決まるHeight
        /// </summary>
        public int CompHeight { get { return this.Height; } }

        /// <summary>
        /// オプション用チェックボックスリスト
        /// </summary>
        private CheckBox[] getOptCheckBoxList()
        {
            // Eleven boxes, every option except chkRangeAll. The order here fixes the tag order in
            // ToStringPHP and the write order in writeReg, and a new array is built on every call.
            CheckBox[] chkList =
                    {
                    chkRangeWaka,//和歌句漢詩等
                                 //国歌大観
                    chkRangeKotaJo,//序詞左注等
                    chkRangeKotaSachu,//左注
                    chkRangeKotaHanji,
                    chkRangeKotaHito,
        
                    chkRangeKotaKaidai,
            
            
                                    //私家集
                    chkRangeKosiJo,
                    chkRangeKokuHito,
                    chkRangeKokuKatagaki,
                    chkRangeKokuChu,
                    chkRangeKokuOther
                    };

            return chkList;
        }
        /// <summary>
        /// binのOption範囲をGroup化
        /// </summary>
        public void getIniGroupFromComp(ref IniGroup grp)
        {
            // Only checked boxes are written, as "1" under the control Name. Unchecked boxes leave
            // no key, and renaming a control orphans saved groups.
            CheckBox[] cons = this.getOptCheckBoxList();
            foreach (CheckBox con in cons)
            {
                if (con.Checked)
                    grp[con.Name] = "1";
            }
        }
        public void setValueFromIniGroup(IniGroup grp)
        {
            // Clearing first is needed because absent keys mean unchecked. Unknown keys and values
            // other than "1" are ignored.
            this.clearAll();

            // Each change below raises chkRangeAll_CheckedChanged. The first uncheck in clearAll
            // turns the master box off, and checking the last missing option turns it on again, so
            // the master box ends checked only when all eleven keys are "1".
            foreach (IniItem item in grp.Items)
            {
                // Lookup is by control Name, so chkRangeAll cannot be restored from a key and is
                // derived from the options instead.
                CheckBox con = this.getCheckBox(item.name);
                if (con != null && item.value == "1")
                    con.Checked = true;

            }
        }

        private void enableCons(Control[] cons, bool enable)
        {
            foreach (Control con in cons)
            {
                con.Enabled = enable;
            }
        }
        /// <summary>
        /// Disabled boxes keep their checked state. They are dropped from the waka list but still
        /// saved to ini and registry. chkRangeWaka is never disabled here.
        /// </summary>
        public void enableChangeAppType(WTLogin.AppType appType)
        {
            System.Console.WriteLine("SearchGoiOptComp enableChangeAppType 1 App={0}", appType.ToString());
            //国歌大観
            Control[] kotas = { labelKota, chkRangeKotaJo, chkRangeKotaSachu, chkRangeKotaHanji, chkRangeKotaHito, chkRangeKotaKaidai };
            //私家集
            Control[] kosis = { labelKosi, chkRangeKosiJo, grpKosiBousho };
            //俳文学
            Control[] kokus = { labelKoku, chkRangeKokuHito, chkRangeKokuKatagaki, chkRangeKokuChu, chkRangeKokuOther };
            // Each case sets all three rows, so the result does not depend on the previous app
            // type. kosi, kshu and renga share the 私家集 row, whose label reads 私家集･歌書集成 and 連歌大観,
            // and any app type not listed enables every row.
            switch (appType)
            {
                case WTLogin.AppType.kosi:
                case WTLogin.AppType.kshu:
                case WTLogin.AppType.renga:
                    this.enableCons(kotas, false);
                    this.enableCons(kosis, true);
                    this.enableCons(kokus, false);
                    break;
                // Example: under kota a checked chkRangeKosiJo is disabled, so "other" is left out
                // of the waka list, yet bochu is still sent.
                case WTLogin.AppType.kota:
                    this.enableCons(kotas, true);
                    this.enableCons(kosis, false);
                    this.enableCons(kokus, false);
                    break;
                case WTLogin.AppType.koku:
                    this.enableCons(kotas, false);
                    this.enableCons(kosis, false);
                    this.enableCons(kokus, true);
                    break;

                default:
                    this.enableCons(kotas, true);
                    this.enableCons(kosis, true);
                    this.enableCons(kokus, true);
                    break;


            }
            System.Console.WriteLine("SearchGoiOptComp enableChangeAppType z");
        }
        /// <summary>
        /// comp名指定によるCheckBox
        /// </summary>
        private CheckBox getCheckBox(string name)
        {
            // Compares the exact Name with ordinary string equality and returns the first matching
            // option, or null. chkRangeAll is never found.
            CheckBox[] chkList = this.getOptCheckBoxList();
            foreach (CheckBox chk in chkList)
            {
                if (chk.Name == name)
                    return chk;
            }

            return null;
        }
        /// <summary>
        /// 全消し
        /// </summary>
        private void clearAll()
        {
            // Each uncheck raises the shared handler. The first one turns the master box off
            // without cascading, and grpKosiBousho ends disabled.
            CheckBox[] chkList = this.getOptCheckBoxList();
            foreach (CheckBox chk in chkList)
            {
                chk.Checked = false;
            }
        }
        public string ToStringPHP()
        {
            // The parts collected here are joined with "&" at the end.
            List<string> strList = new List<string>();

            CheckBox[] chkList = this.getOptCheckBoxList();
            // When the master box is checked, no waka parameter is sent at all. Otherwise the
            // checked and enabled boxes are joined by their tags in list order, and with none of
            // them the output is "waka=".
            if (!this.chkRangeAll.Checked)
            {
                string buf = "";
                foreach (CheckBox chk in chkList)
                {
                    // Every box in the list gets a non-empty tag in the constructor, so this skip
                    // matters only for a box added to the list without one.
                    if (chk.Tag == null || chk.Tag.ToString().Length == 0)
                    {
                        continue;
                    }
                    if (!chk.Enabled)
                    {
                        continue;
                    }

                    if (chk.Checked)
                    {
                        if (buf.Length > 0)
                            buf += ",";
                        buf += chk.Tag.ToString();
                        System.Console.WriteLine("GoiComp PHP 1 waka tag{0} ==> buf={1}", chk.Tag.ToString(), buf);
                    }
                }
                System.Console.WriteLine("GoiComp PHP 2 waka buf={0}", buf);

                // Example: with Waka and KotaJo checked under kt, this adds "waka=uta,jo".
                strList.Add("waka=" + buf);

            }
            // This runs whether or not chkRangeAll is checked, so with the master box on and 含む
            // selected, the whole result is "bochu=all".
            if (this.chkRangeKosiJo.Checked)
            {
                // Every child of grpKosiBousho is cast to RadioButton, so adding any other control
                // to the group would throw here.
                foreach (RadioButton rdo in grpKosiBousho.Controls)
                {
                    if (rdo.Checked)
                    {
                        // bochu depends only on chkRangeKosiJo being checked, not on it being
                        // enabled. Example result: "waka=uta,jo&bochu=all".
                        strList.Add(string.Format("bochu={0}", (string)rdo.Tag));
                        break;
                    }
                }
            }

            // Example: parts "waka=uta,jo" and "bochu=all" give "waka=uta,jo&bochu=all". With no
            // parts the result is an empty string.
            StringBuilder sb = new StringBuilder();
            foreach (string str in strList)
            {
                if (sb.ToString().Length > 0)
                    sb.Append("&");
                sb.Append(str);
            }
            System.Console.WriteLine("GoiComp PHP {0}", sb.ToString());
            return sb.ToString();
        }


        /// <summary>
        /// 登録レジストリへの書込　簡易方式 regmain="Search"/"Edit"/"EditHW"
        /// </summary>
        public void writeReg(string regmain)
        {
            // The master box is saved with the options, so the registry keeps both, unlike the ini
            // group.
            RegUtil.writeRegBool(regmain, chkRangeAll.Name, chkRangeAll.Checked);
            // Together with the master box this writes twelve bools under regmain, one per control
            // Name.
            CheckBox[] chkList = this.getOptCheckBoxList();
            foreach (CheckBox chk in chkList)
            {
                RegUtil.writeRegBool(regmain, chk.Name, chk.Checked);
            }

            RegUtil.writeRegGroup(regmain, this.grpKosiBousho);
        }
        /// <summary>
        /// 登録レジストリからの読込　簡易方式　regmain="Search"/"Edit"/"EditHW"
        /// Panelから
        /// </summary>
        public void readReg(string regmain)
        {

        }


        private void grpRange_Enter(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Counts disabled boxes as well, so a disabled unchecked option keeps the master box off.
        /// </summary>
        private bool isAllOptChecked()
        {
            // Returns false at the first unchecked box in list order.
            CheckBox[] chkList = this.getOptCheckBoxList();
            foreach (CheckBox chk in chkList)
            {
                if (!chk.Checked)
                    return false;
            }

            return true;
        }

        private void chkRangeAll_CheckedChanged(object sender, EventArgs e)
        {
            // InitializeComponent wires this handler to chkRangeAll and to each of the eleven
            // options, and the cast expects a CheckBox sender.
            CheckBox chk = (CheckBox)sender;

            if (chk == this.chkRangeAll)
            {
                // Setting each option re-enters this handler with that option as sender. When
                // unchecking, each nested call sets the master box to false, which it already is,
                // so nothing more is raised. When checking, isAllOptChecked stays false until the
                // last box changes and then sets true on a master box that is already true, so the
                // cascade ends after one pass.
                CheckBox[] chkList = this.getOptCheckBoxList();
                foreach (CheckBox opt in chkList)
                {
                    opt.Checked = this.chkRangeAll.Checked;
                }
            }
            else
            {
                if (!chk.Checked)
                {
                    // The handler is detached so that changing the master box does not cascade
                    // back and overwrite every option box. Unchecking one option only clears the
                    // master box.
                    this.chkRangeAll.CheckedChanged -= new System.EventHandler(this.chkRangeAll_CheckedChanged);
                    this.chkRangeAll.Checked = false;
                    this.chkRangeAll.CheckedChanged += new System.EventHandler(this.chkRangeAll_CheckedChanged);
                }
                if (chk.Checked)
                {
                    if (this.isAllOptChecked())
                    {
                        // The master box turns on again only when every option, including disabled
                        // ones, is checked. It is set without cascading.
                        this.chkRangeAll.CheckedChanged -= new System.EventHandler(this.chkRangeAll_CheckedChanged);
                        this.chkRangeAll.Checked = true;
                        this.chkRangeAll.CheckedChanged += new System.EventHandler(this.chkRangeAll_CheckedChanged);
                    }
                }
            }


            // The 傍書 radio group is usable only while chkRangeKosiJo is checked, whatever box
            // raised the event.
            grpKosiBousho.Enabled = chkRangeKosiJo.Checked;

        }

        /// <summary>
        /// Sets the group's Enabled to match chkRangeKosiJo, the same result as the last step of
        /// chkRangeAll_CheckedChanged.
        /// </summary>
        private void chkRangeKosiJo_CheckedChanged(object sender, EventArgs e)
        {
            bool chk = true;
            if (!this.chkRangeKosiJo.Checked)
                chk = false;
            grpKosiBousho.Enabled = chk;
        }

        private void labelApp_Click(object sender, EventArgs e)
        {

        }






        #region Component Designer generated code
        /// <summary> 
        /// 使用中のすべてのリソースをクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースを破棄する場合は true を、破棄しない場合は false を指定します。</param>
        protected override void Dispose(bool disposing)
        {
            // components holds toolTip1, so disposing it releases the tooltip before the base
            // class disposes the child controls.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary> 
        /// デザイナー サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.grpKosiBousho = new System.Windows.Forms.GroupBox();
            this.rdoKosiBoushoOnly = new System.Windows.Forms.RadioButton();
            this.rdoKosiBoushoOther = new System.Windows.Forms.RadioButton();
            this.rdoKosiBoushoAll = new System.Windows.Forms.RadioButton();
            this.grpRange = new System.Windows.Forms.GroupBox();
            this.labelKoku = new System.Windows.Forms.Label();
            this.labelKosi = new System.Windows.Forms.Label();
            this.labelKota = new System.Windows.Forms.Label();
            this.labelKyotsu = new System.Windows.Forms.Label();
            this.chkRangeKotaKaidai = new System.Windows.Forms.CheckBox();
            this.chkRangeKotaHito = new System.Windows.Forms.CheckBox();
            this.chkRangeKotaHanji = new System.Windows.Forms.CheckBox();
            this.chkRangeKotaSachu = new System.Windows.Forms.CheckBox();
            this.chkRangeKokuOther = new System.Windows.Forms.CheckBox();
            this.chkRangeKokuChu = new System.Windows.Forms.CheckBox();
            this.chkRangeKokuKatagaki = new System.Windows.Forms.CheckBox();
            this.chkRangeKokuHito = new System.Windows.Forms.CheckBox();
            this.chkRangeKosiJo = new System.Windows.Forms.CheckBox();
            this.chkRangeKotaJo = new System.Windows.Forms.CheckBox();
            this.chkRangeAll = new System.Windows.Forms.CheckBox();
            this.chkRangeWaka = new System.Windows.Forms.CheckBox();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.grpKosiBousho.SuspendLayout();
            this.grpRange.SuspendLayout();
            this.SuspendLayout();
            // 
            // grpKosiBousho
            // 
            this.grpKosiBousho.Controls.Add(this.rdoKosiBoushoOnly);
            this.grpKosiBousho.Controls.Add(this.rdoKosiBoushoOther);
            this.grpKosiBousho.Controls.Add(this.rdoKosiBoushoAll);
            this.grpKosiBousho.Location = new System.Drawing.Point(239, 60);
            this.grpKosiBousho.Name = "grpKosiBousho";
            this.grpKosiBousho.Size = new System.Drawing.Size(277, 31);
            this.grpKosiBousho.TabIndex = 1;
            this.grpKosiBousho.TabStop = false;
            this.grpKosiBousho.Text = "■傍書・注検索";
            // 
            // rdoKosiBoushoOnly
            // 
            this.rdoKosiBoushoOnly.AutoSize = true;
            this.rdoKosiBoushoOnly.Location = new System.Drawing.Point(160, 12);
            this.rdoKosiBoushoOnly.Name = "rdoKosiBoushoOnly";
            this.rdoKosiBoushoOnly.Size = new System.Drawing.Size(88, 16);
            this.rdoKosiBoushoOnly.TabIndex = 2;
            this.rdoKosiBoushoOnly.TabStop = true;
            this.rdoKosiBoushoOnly.Tag = "2";
            this.rdoKosiBoushoOnly.Text = "傍書・注のみ";
            this.rdoKosiBoushoOnly.UseVisualStyleBackColor = true;
            // 
            // rdoKosiBoushoOther
            // 
            this.rdoKosiBoushoOther.AutoSize = true;
            this.rdoKosiBoushoOther.Location = new System.Drawing.Point(79, 12);
            this.rdoKosiBoushoOther.Name = "rdoKosiBoushoOther";
            this.rdoKosiBoushoOther.Size = new System.Drawing.Size(67, 16);
            this.rdoKosiBoushoOther.TabIndex = 1;
            this.rdoKosiBoushoOther.TabStop = true;
            this.rdoKosiBoushoOther.Tag = "1";
            this.rdoKosiBoushoOther.Text = "含まない";
            this.rdoKosiBoushoOther.UseVisualStyleBackColor = true;
            // 
            // rdoKosiBoushoAll
            // 
            this.rdoKosiBoushoAll.AutoSize = true;
            this.rdoKosiBoushoAll.Location = new System.Drawing.Point(19, 12);
            this.rdoKosiBoushoAll.Name = "rdoKosiBoushoAll";
            this.rdoKosiBoushoAll.Size = new System.Drawing.Size(47, 16);
            this.rdoKosiBoushoAll.TabIndex = 0;
            this.rdoKosiBoushoAll.TabStop = true;
            this.rdoKosiBoushoAll.Tag = "0";
            this.rdoKosiBoushoAll.Text = "含む";
            this.rdoKosiBoushoAll.UseVisualStyleBackColor = true;
            // 
            // grpRange
            // 
            this.grpRange.Controls.Add(this.grpKosiBousho);
            this.grpRange.Controls.Add(this.labelKoku);
            this.grpRange.Controls.Add(this.labelKosi);
            this.grpRange.Controls.Add(this.labelKota);
            this.grpRange.Controls.Add(this.labelKyotsu);
            this.grpRange.Controls.Add(this.chkRangeKotaKaidai);
            this.grpRange.Controls.Add(this.chkRangeKotaHito);
            this.grpRange.Controls.Add(this.chkRangeKotaHanji);
            this.grpRange.Controls.Add(this.chkRangeKotaSachu);
            this.grpRange.Controls.Add(this.chkRangeKokuOther);
            this.grpRange.Controls.Add(this.chkRangeKokuChu);
            this.grpRange.Controls.Add(this.chkRangeKokuKatagaki);
            this.grpRange.Controls.Add(this.chkRangeKokuHito);
            this.grpRange.Controls.Add(this.chkRangeKosiJo);
            this.grpRange.Controls.Add(this.chkRangeKotaJo);
            this.grpRange.Controls.Add(this.chkRangeAll);
            this.grpRange.Controls.Add(this.chkRangeWaka);
            this.grpRange.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grpRange.Location = new System.Drawing.Point(0, 0);
            this.grpRange.Name = "grpRange";
            this.grpRange.Size = new System.Drawing.Size(543, 116);
            this.grpRange.TabIndex = 0;
            this.grpRange.TabStop = false;
            this.grpRange.Text = "■語彙検索対象指定";
            this.toolTip1.SetToolTip(this.grpRange, "国歌大観と私家集では編集方針が異なるため選択できるオプションが異なります");
            this.grpRange.Enter += new System.EventHandler(this.grpRange_Enter);
            // 
            // labelKoku
            // 
            this.labelKoku.AutoSize = true;
            this.labelKoku.Location = new System.Drawing.Point(7, 96);
            this.labelKoku.Name = "labelKoku";
            this.labelKoku.Size = new System.Drawing.Size(41, 12);
            this.labelKoku.TabIndex = 2;
            this.labelKoku.Text = "俳文学";
            this.labelKoku.Click += new System.EventHandler(this.labelApp_Click);
            // 
            // labelKosi
            // 
            this.labelKosi.AutoSize = true;
            this.labelKosi.Location = new System.Drawing.Point(7, 64);
            this.labelKosi.Name = "labelKosi";
            this.labelKosi.Size = new System.Drawing.Size(94, 12);
            this.labelKosi.TabIndex = 2;
            this.labelKosi.Text = "私家集･歌書集成\n連歌大観";
            this.labelKosi.Click += new System.EventHandler(this.labelApp_Click);
            // 
            // labelKota
            // 
            this.labelKota.AutoSize = true;
            this.labelKota.Location = new System.Drawing.Point(7, 42);
            this.labelKota.Name = "labelKota";
            this.labelKota.Size = new System.Drawing.Size(53, 12);
            this.labelKota.TabIndex = 2;
            this.labelKota.Text = "国歌大観";
            // 
            // labelKyotsu
            // 
            this.labelKyotsu.AutoSize = true;
            this.labelKyotsu.Location = new System.Drawing.Point(7, 20);
            this.labelKyotsu.Name = "labelKyotsu";
            this.labelKyotsu.Size = new System.Drawing.Size(41, 12);
            this.labelKyotsu.TabIndex = 2;
            this.labelKyotsu.Text = "全共通";
            // 
            // chkRangeKotaKaidai
            // 
            this.chkRangeKotaKaidai.AutoSize = true;
            this.chkRangeKotaKaidai.Location = new System.Drawing.Point(436, 41);
            this.chkRangeKotaKaidai.Name = "chkRangeKotaKaidai";
            this.chkRangeKotaKaidai.Size = new System.Drawing.Size(68, 16);
            this.chkRangeKotaKaidai.TabIndex = 0;
            this.chkRangeKotaKaidai.Text = "解題(文)";
            this.chkRangeKotaKaidai.UseVisualStyleBackColor = true;
            this.chkRangeKotaKaidai.CheckedChanged += new System.EventHandler(this.chkRangeAll_CheckedChanged);
            // 
            // chkRangeKotaHito
            // 
            this.chkRangeKotaHito.AutoSize = true;
            this.chkRangeKotaHito.Location = new System.Drawing.Point(367, 41);
            this.chkRangeKotaHito.Name = "chkRangeKotaHito";
            this.chkRangeKotaHito.Size = new System.Drawing.Size(48, 16);
            this.chkRangeKotaHito.TabIndex = 0;
            this.chkRangeKotaHito.Text = "作者";
            this.chkRangeKotaHito.UseVisualStyleBackColor = true;
            this.chkRangeKotaHito.CheckedChanged += new System.EventHandler(this.chkRangeAll_CheckedChanged);
            // 
            // chkRangeKotaHanji
            // 
            this.chkRangeKotaHanji.AutoSize = true;
            this.chkRangeKotaHanji.Location = new System.Drawing.Point(261, 41);
            this.chkRangeKotaHanji.Name = "chkRangeKotaHanji";
            this.chkRangeKotaHanji.Size = new System.Drawing.Size(90, 16);
            this.chkRangeKotaHanji.TabIndex = 0;
            this.chkRangeKotaHanji.Text = "判詞・評語等";
            this.chkRangeKotaHanji.UseVisualStyleBackColor = true;
            this.chkRangeKotaHanji.CheckedChanged += new System.EventHandler(this.chkRangeAll_CheckedChanged);
            // 
            // chkRangeKotaSachu
            // 
            this.chkRangeKotaSachu.AutoSize = true;
            this.chkRangeKotaSachu.Location = new System.Drawing.Point(198, 41);
            this.chkRangeKotaSachu.Name = "chkRangeKotaSachu";
            this.chkRangeKotaSachu.Size = new System.Drawing.Size(48, 16);
            this.chkRangeKotaSachu.TabIndex = 0;
            this.chkRangeKotaSachu.Text = "左注";
            this.chkRangeKotaSachu.UseVisualStyleBackColor = true;
            this.chkRangeKotaSachu.CheckedChanged += new System.EventHandler(this.chkRangeAll_CheckedChanged);
            // 
            // chkRangeKokuOther
            // 
            this.chkRangeKokuOther.AutoSize = true;
            this.chkRangeKokuOther.Location = new System.Drawing.Point(252, 95);
            this.chkRangeKokuOther.Name = "chkRangeKokuOther";
            this.chkRangeKokuOther.Size = new System.Drawing.Size(71, 16);
            this.chkRangeKokuOther.TabIndex = 0;
            this.chkRangeKokuOther.Text = "それ以外";
            this.chkRangeKokuOther.UseVisualStyleBackColor = true;
            this.chkRangeKokuOther.CheckedChanged += new System.EventHandler(this.chkRangeAll_CheckedChanged);
            // 
            // chkRangeKokuChu
            // 
            this.chkRangeKokuChu.AutoSize = true;
            this.chkRangeKokuChu.Location = new System.Drawing.Point(208, 95);
            this.chkRangeKokuChu.Name = "chkRangeKokuChu";
            this.chkRangeKokuChu.Size = new System.Drawing.Size(36, 16);
            this.chkRangeKokuChu.TabIndex = 0;
            this.chkRangeKokuChu.Text = "注";
            this.chkRangeKokuChu.UseVisualStyleBackColor = true;
            this.chkRangeKokuChu.CheckedChanged += new System.EventHandler(this.chkRangeAll_CheckedChanged);
            // 
            // chkRangeKokuKatagaki
            // 
            this.chkRangeKokuKatagaki.AutoSize = true;
            this.chkRangeKokuKatagaki.Location = new System.Drawing.Point(154, 95);
            this.chkRangeKokuKatagaki.Name = "chkRangeKokuKatagaki";
            this.chkRangeKokuKatagaki.Size = new System.Drawing.Size(48, 16);
            this.chkRangeKokuKatagaki.TabIndex = 0;
            this.chkRangeKokuKatagaki.Text = "肩書";
            this.chkRangeKokuKatagaki.UseVisualStyleBackColor = true;
            this.chkRangeKokuKatagaki.CheckedChanged += new System.EventHandler(this.chkRangeAll_CheckedChanged);
            // 
            // chkRangeKokuHito
            // 
            this.chkRangeKokuHito.AutoSize = true;
            this.chkRangeKokuHito.Location = new System.Drawing.Point(104, 95);
            this.chkRangeKokuHito.Name = "chkRangeKokuHito";
            this.chkRangeKokuHito.Size = new System.Drawing.Size(48, 16);
            this.chkRangeKokuHito.TabIndex = 0;
            this.chkRangeKokuHito.Text = "作者";
            this.chkRangeKokuHito.UseVisualStyleBackColor = true;
            this.chkRangeKokuHito.CheckedChanged += new System.EventHandler(this.chkRangeAll_CheckedChanged);
            // 
            // chkRangeKosiJo
            // 
            this.chkRangeKosiJo.AutoSize = true;
            this.chkRangeKosiJo.Location = new System.Drawing.Point(104, 68);
            this.chkRangeKosiJo.Name = "chkRangeKosiJo";
            this.chkRangeKosiJo.Size = new System.Drawing.Size(108, 16);
            this.chkRangeKosiJo.TabIndex = 0;
            this.chkRangeKosiJo.Text = "序・詞書・左注等";
            this.chkRangeKosiJo.UseVisualStyleBackColor = true;
            this.chkRangeKosiJo.CheckedChanged += new System.EventHandler(this.chkRangeAll_CheckedChanged);
            // 
            // chkRangeKotaJo
            // 
            this.chkRangeKotaJo.AutoSize = true;
            this.chkRangeKotaJo.Location = new System.Drawing.Point(104, 41);
            this.chkRangeKotaJo.Name = "chkRangeKotaJo";
            this.chkRangeKotaJo.Size = new System.Drawing.Size(78, 16);
            this.chkRangeKotaJo.TabIndex = 0;
            this.chkRangeKotaJo.Text = "序・詞書等";
            this.chkRangeKotaJo.UseVisualStyleBackColor = true;
            this.chkRangeKotaJo.CheckedChanged += new System.EventHandler(this.chkRangeAll_CheckedChanged);
            // 
            // chkRangeAll
            // 
            this.chkRangeAll.AutoSize = true;
            this.chkRangeAll.Location = new System.Drawing.Point(104, 17);
            this.chkRangeAll.Name = "chkRangeAll";
            this.chkRangeAll.Size = new System.Drawing.Size(113, 16);
            this.chkRangeAll.TabIndex = 0;
            this.chkRangeAll.Text = "すべて選択/解除";
            this.chkRangeAll.UseVisualStyleBackColor = true;
            this.chkRangeAll.CheckedChanged += new System.EventHandler(this.chkRangeAll_CheckedChanged);
            // 
            // chkRangeWaka
            // 
            this.chkRangeWaka.AutoSize = true;
            this.chkRangeWaka.Location = new System.Drawing.Point(220, 17);
            this.chkRangeWaka.Name = "chkRangeWaka";
            this.chkRangeWaka.Size = new System.Drawing.Size(90, 16);
            this.chkRangeWaka.TabIndex = 0;
            this.chkRangeWaka.Text = "和歌・句・漢詩等";
            this.chkRangeWaka.UseVisualStyleBackColor = true;
            this.chkRangeWaka.CheckedChanged += new System.EventHandler(this.chkRangeAll_CheckedChanged);
            // 
            // KSSearchGoiOptComp
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.grpRange);
            this.Font = new System.Drawing.Font("ＭＳ Ｐ明朝", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Name = "KSSearchGoiOptComp";
            this.Size = new System.Drawing.Size(543, 116);
            this.grpKosiBousho.ResumeLayout(false);
            this.grpKosiBousho.PerformLayout();
            this.grpRange.ResumeLayout(false);
            this.grpRange.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
