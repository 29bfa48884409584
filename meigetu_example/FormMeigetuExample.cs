using System;
using System.Drawing;
using System.Windows.Forms;

namespace pelvodex.meigetu.example
{
    /// <summary>
    /// 左に一覧の木（年次目次・年表・頭注索引・人名索引）、右に記事の一覧。
    /// 上で索引をキーワード検索（AND/OR で絞り込み）、下のボタンで頁画像・印刷・コピー・一覧検索
    /// </summary>
    public class FormMeigetuExample : Form
    {
        private MeigTreeView tree;
        private MeigListBox lstKiji;
        private TextBox edtKey;
        private ComboBox cmbIdx;
        private KijiList result_;

        public FormMeigetuExample()
        {
            MeigKankyo k = MeigKankyoUtil.get();
            Text = MeigKankyo.Title + " 例";
            ClientSize = new Size(640, 440);

            edtKey = new TextBox { Location = new Point(8, 8), Width = 160 };
            cmbIdx = new ComboBox { Location = new Point(176, 8), Width = 100, DropDownStyle = ComboBoxStyle.DropDownList };
            cmbIdx.Items.AddRange(new object[] { "頭注索引", "年表索引", "人名索引" });
            cmbIdx.SelectedIndex = 0;
            Controls.Add(edtKey);
            Controls.Add(cmbIdx);
            addButton("検索", 284, 6, (s, e) => search(null, true));
            addButton("AND絞込", 358, 6, (s, e) => search(result_, true));
            addButton("OR追加", 432, 6, (s, e) => search(result_, false));

            tree = new MeigTreeView { Location = new Point(8, 38), Size = new Size(260, 356), HideSelection = false };
            addNenji(tree.Nodes.Add("年次目次"), k.Nenji);
            addNenji(tree.Nodes.Add("年表"), k.Nenpyo);
            TreeNode tochu = tree.Nodes.Add("頭注索引");
            foreach (TochuData td in k.Tochu)
            {
                tochu.Nodes.Add(new TreeNode(td.ToString()) { Tag = td.KijiList });
            }
            TreeNode jinmei = tree.Nodes.Add("人名索引");
            foreach (JinmeiItem oya in k.Jinmei)
            {
                TreeNode n = jinmei.Nodes.Add(oya.ToString());
                n.Tag = oya.KijiListAll;
                foreach (JinmeiItem ko in oya.ChildList)
                {
                    n.Nodes.Add(new TreeNode(ko.ToString()) { Tag = ko.KijiList });
                }
            }
            tree.ExpandAll();
            tree.AfterSelect += (s, e) => showKiji(e.Node.Tag as KijiList);
            Controls.Add(tree);

            lstKiji = new MeigListBox { Location = new Point(276, 38), Size = new Size(356, 356), SelectionMode = SelectionMode.MultiExtended };
            lstKiji.DoubleClick += (s, e) => MeigUtil.viewHonbun(lstKiji);
            Controls.Add(lstKiji);

            addButton("頁画像", 8, 404, (s, e) => MeigUtil.viewHonbun(lstKiji));
            addButton("印刷", 82, 404, (s, e) => MeigUtil.printListBox(lstKiji));
            addButton("コピー", 156, 404, (s, e) => MeigUtil.copyListBox(lstKiji));
            addButton("一覧検索", 230, 404, (s, e) => k.showSearchList(lstKiji));
        }

        private void addButton(string text, int x, int y, EventHandler click)
        {
            Button btn = new Button { Text = text, Name = "btn" + text, Location = new Point(x, y), Size = new Size(70, 26) };
            btn.Click += click;
            Controls.Add(btn);
        }

        private static void addNenji(TreeNode top, NenjiList lst)
        {
            foreach (NenjiItem ni in lst)
            {
                top.Nodes.Add(new TreeNode(ni.ToString()) { Tag = ni.KijiList });
            }
        }

        private void showKiji(KijiList lst)
        {
            lstKiji.Items.Clear();
            if (lst == null) { return; }
            foreach (KijiItem ki in lst)
            {
                lstKiji.Items.Add(ki);
            }
        }

        /// <summary>
        /// 選んだ索引をキーワードで探す。prelst があれば前回の結果と AND(true)/OR(false)
        /// </summary>
        private void search(KijiList prelst, bool bAnd)
        {
            MeigKankyo k = MeigKankyoUtil.get();
            KijiList[] idx = { k.TochuIdx, k.NenpyoIdx, k.JinmeiIdx };
            result_ = idx[cmbIdx.SelectedIndex].findList(edtKey.Text, prelst, bAnd);
            showKiji(result_);
        }
    }
}
