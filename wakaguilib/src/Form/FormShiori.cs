using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using kjlib.lib.Models;
using pelvodex.kihon;
using waka.gui.lib.Models;
using waka.lib.Models;

namespace waka.gui.lib.Form
{
    /// <summary>
    /// 履歴・しおりの呼出し: hist.txt / shiori.txt (Shift_JIS の ini) から同じ検索種類のグループを新しい順に
    /// 一覧し、選んだグループで読みの入力欄を埋める
    /// </summary>
    public class FormShiori : System.Windows.Forms.Form
    {
        private ListBox lstShiori;
        private Button btnOK;
        private Button btnCancel;

        private YomiListList yomiLstLst_;

        /// <summary>
        /// 一覧の1行: グループ名(日時)と読みの入力欄の値
        /// </summary>
        private class ShioriItem
        {
            public IniGroup grp;
            public string text;
            public override string ToString()
            {
                return grp.name + "  " + text;
            }
        }

        public FormShiori(SHIORITYPE t, SEARCHTYPE st, YomiListList yl)
        {
            InitializeComponent();
            // Must be set before readFile, which takes the yomi control names from it.
            yomiLstLst_ = yl;
            this.Text = (t == SHIORITYPE.Hist) ? "検索履歴" : "しおり";
            readFile(WakaUtil.getShioriPath(t), st);
        }

        private void readFile(string path, SEARCHTYPE st)
        {
            IniGroups grps = new IniGroups();
            if (File.Exists(path))
            {
                // A missing file leaves grps empty, so the list is empty and OK stays disabled.
                new IniFileReader(WakaKankyoUtil.get().Log).readFile(path, EncodingUtil.SJIS, ref grps);
            }
            List<string> names = new List<string>();
            foreach (YomiList yomilist in yomiLstLst_)
            {
                foreach (YomiItem input in yomilist) names.Add(input.edtYomi.Name);
            }
            // 書き足した順に並ぶので、後ろから(新しい順に)載せる
            for (int i = grps.Count - 1; i >= 0; i--)
            {
                IniGroup grp = grps[i];
                // Only groups saved for this search type are listed.
                if (grp[WakaUtil.FLD_SHURUI] != st.ToString()) continue;
                List<string> texts = new List<string>();
                foreach (IniItem item in grp.Items)
                {
                    // Only values keyed by a yomi control name are shown, but the whole group is
                    // passed on when one is chosen.
                    if (names.Contains(item.name)) texts.Add(item.value);
                }
                lstShiori.Items.Add(new ShioriItem { grp = grp, text = string.Join(" / ", texts) });
            }
            if (lstShiori.Items.Count > 0) lstShiori.SelectedIndex = 0;
            btnOK.Enabled = lstShiori.Items.Count > 0;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            ShioriItem item = lstShiori.SelectedItem as ShioriItem;
            // A double-click on an empty list arrives here with no selection.
            if (item == null) return;
            yomiLstLst_.setValueFromIniGroup(item.grp);
            this.DialogResult = DialogResult.OK;
        }

        private void InitializeComponent()
        {
            this.lstShiori = new ListBox();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            this.lstShiori.Location = new Point(8, 8);
            this.lstShiori.Size = new Size(464, 300);
            this.lstShiori.IntegralHeight = false;
            this.lstShiori.HorizontalScrollbar = true;
            this.lstShiori.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.lstShiori.DoubleClick += new EventHandler(this.btnOK_Click);
            this.btnOK.Text = "呼出し";
            this.btnOK.Location = new Point(326, 316);
            this.btnOK.Size = new Size(70, 25);
            this.btnOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            this.btnCancel.Text = "キャンセル";
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(402, 316);
            this.btnCancel.Size = new Size(70, 25);
            this.btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(480, 349);
            this.Controls.AddRange(new Control[] { this.lstShiori, this.btnOK, this.btnCancel });
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormShiori";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.ResumeLayout(false);
        }
    }
}
