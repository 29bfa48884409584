using System;
using System.Drawing;
using System.Threading.Tasks;
using System.Windows.Forms;
using waka.gui.lib.Form;
using waka.gui.lib.Models;
using waka.lib.Models;
using wakalib.login.Models;

namespace waka.gui.lib.Component
{
	/// <summary>
	/// 作者別・出典別句検索(俳文)の共通部分。
	/// 左の索引ツリーは GetKokuTree の CSV (HITOTYPE の名前: hito.csv / book.csv) から作り、
	/// ノードは Tag に id を持つ。id のあるノードを選ぶと getutalist.php でその作者(出典)の句を一覧にし、
	/// 本文表示かダブルクリックで FormHonbun.openHonbunForm により本文を開く。
	/// </summary>
	public class W2SearchTreeComp : UserControl
	{
		public event OnCloseForm eventCloseForm;

		/// <summary>
		/// Its enum name picks the index CSV and is also passed to createGetUtaListURL for the list
		/// request.
		/// </summary>
		private readonly HITOTYPE hitoType_;

		private Label labelTree;
		private TreeView treeIndex;
		private Label labelList;
		private ListBox lstHaiku;
		private Button btnViewHonbun;
		private Label labelNum;
		private Button btnBack;

		/// <summary>
		/// Subclasses fix the index type and the title shown above the tree.
		/// </summary>
		protected W2SearchTreeComp(HITOTYPE type, string title)
		{
			hitoType_ = type;
			InitializeComponent();
			labelTree.Text = title;
		}

		/// <summary>
		/// GetKokuTree で取る索引の CSV 名(拡張子なし)。
		/// </summary>
		private string CsvName { get { return hitoType_.ToString(); } }

		/// <summary>
		/// 句の一覧を設定の本文フォントで表示する。
		/// </summary>
		public void init(WTLogin.LOGINTYPE type)
		{
			// Only the font face changes; the current size is kept.
			lstHaiku.Font = new Font(WakaKankyoUtil.get().FontName, lstHaiku.Font.Size);
		}

		/// <summary>
		/// 索引の CSV を読み込んでツリーに表示する。ダウンロードの失敗は WebException で返る。
		/// </summary>
		public void init()
		{
			W2HaikuUtil util = new W2HaikuUtil(WakaKankyoUtil.get().Log);
			W2TreeList lst = new W2TreeList();
			util.CreateHitoTreeFromCSVName(CsvName, ref lst);
			util.viewHitoTreeList(lst, treeIndex);
		}

		/// <summary>
		/// 頭文字のノードは Tag を持たず、見出しの行 (CSV の id が 0) は id 0 なので何もしない。
		/// </summary>
		private void treeIndex_AfterSelect(object sender, TreeViewEventArgs e)
		{
			// When Tag is set it must be a boxed int, because the cast throws otherwise.
			if (e.Node.Tag == null || (int)e.Node.Tag <= 0)
				return;
			viewHaikuList((int)e.Node.Tag);
		}

		/// <summary>
		/// getutalist.php?dbname=..&amp;type=hito|book&amp;id=.. をセッション付きで取り、
		/// item ごとに一行(本文は item の text)を表示する。
		/// </summary>
		private void viewHaikuList(int id)
		{
			WakaKankyo knk = WakaKankyoUtil.get();
			string url = new WakaUtil().createGetUtaListURL(knk.TargetURL, knk.DBName, hitoType_, id);
			WTContentList conlst = new WTLoginUtil().getContentListFromURLGet(url, knk.SessID);
			lstHaiku.BeginUpdate();
			lstHaiku.Items.Clear();
			// Text is filled from the "text" field so each row shows the body of its item.
			foreach (WTContent con in conlst)
			{
				con.Text = con["text"];
				lstHaiku.Items.Add(con);
			}
			lstHaiku.EndUpdate();
			// An empty result shows "0件".
			labelNum.Text = conlst.Count.ToString() + "件";
		}

		/// <summary>
		/// 選択した句ごとに本文を開く。fname は "名前|窓番号" でもよい。選択は写してから回すので、開く間に変わっても止まらない。
		/// </summary>
		private async Task viewHonbunSelectedItem()
		{
			// Forms open one at a time, and each open finishes before the next one starts.
			foreach (var sel in new System.Collections.ArrayList(lstHaiku.SelectedItems))
			{
				WTContent item = (WTContent)sel;
				await FormHonbun.openHonbunForm(item["fname"], WTLogin.AppType.koku, WakaKankyoUtil.get().FontSize);
			}
		}

		private async void btnViewHonbun_Click(object sender, EventArgs e)
		{
			await viewHonbunSelectedItem();
		}

		private async void lstHaiku_DoubleClick(object sender, EventArgs e)
		{
			await viewHonbunSelectedItem();
		}

		private void btnBack_Click(object sender, EventArgs e)
		{
			// A handler must be attached before Back is clicked; with none attached, this call
			// throws NullReferenceException.
			eventCloseForm(this, new EventArgs());
		}

		private void InitializeComponent()
		{
			this.labelTree = new Label();
			this.treeIndex = new TreeView();
			this.labelList = new Label();
			this.lstHaiku = new ListBox();
			this.btnViewHonbun = new Button();
			this.labelNum = new Label();
			this.btnBack = new Button();
			this.SuspendLayout();
			// 
			// labelTree
			// 
			this.labelTree.AutoSize = true;
			this.labelTree.Location = new Point(3, 4);
			this.labelTree.Name = "labelTree";
			this.labelTree.TabIndex = 0;
			// 
			// treeIndex
			// 
			this.treeIndex.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
			this.treeIndex.HideSelection = false;
			this.treeIndex.Location = new Point(3, 20);
			this.treeIndex.Name = "treeIndex";
			this.treeIndex.Size = new Size(240, 484);
			this.treeIndex.TabIndex = 1;
			this.treeIndex.AfterSelect += new TreeViewEventHandler(this.treeIndex_AfterSelect);
			// 
			// labelList
			// 
			this.labelList.AutoSize = true;
			this.labelList.Location = new Point(247, 4);
			this.labelList.Name = "labelList";
			this.labelList.TabIndex = 2;
			this.labelList.Text = "句一覧";
			// 
			// lstHaiku
			// 
			this.lstHaiku.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.lstHaiku.HorizontalScrollbar = true;
			this.lstHaiku.IntegralHeight = false;
			this.lstHaiku.Location = new Point(247, 20);
			this.lstHaiku.Name = "lstHaiku";
			this.lstHaiku.SelectionMode = SelectionMode.MultiExtended;
			this.lstHaiku.Size = new Size(362, 484);
			this.lstHaiku.TabIndex = 3;
			this.lstHaiku.DoubleClick += new EventHandler(this.lstHaiku_DoubleClick);
			// 
			// btnViewHonbun
			// 
			this.btnViewHonbun.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			this.btnViewHonbun.Location = new Point(615, 20);
			this.btnViewHonbun.Name = "btnViewHonbun";
			this.btnViewHonbun.Size = new Size(88, 28);
			this.btnViewHonbun.TabIndex = 4;
			this.btnViewHonbun.Text = "本文表示";
			this.btnViewHonbun.UseVisualStyleBackColor = true;
			this.btnViewHonbun.Click += new EventHandler(this.btnViewHonbun_Click);
			// 
			// labelNum
			// 
			this.labelNum.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			this.labelNum.AutoSize = true;
			this.labelNum.Location = new Point(615, 54);
			this.labelNum.Name = "labelNum";
			this.labelNum.TabIndex = 5;
			this.labelNum.Text = "0件";
			// 
			// btnBack
			// 
			this.btnBack.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.btnBack.Location = new Point(615, 476);
			this.btnBack.Name = "btnBack";
			this.btnBack.Size = new Size(88, 28);
			this.btnBack.TabIndex = 6;
			this.btnBack.Text = "戻る";
			this.btnBack.UseVisualStyleBackColor = true;
			this.btnBack.Click += new EventHandler(this.btnBack_Click);
			// 
			// W2SearchTreeComp
			// 
			this.AutoScaleDimensions = new SizeF(7F, 12F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.Controls.Add(this.labelTree);
			this.Controls.Add(this.treeIndex);
			this.Controls.Add(this.labelList);
			this.Controls.Add(this.lstHaiku);
			this.Controls.Add(this.btnViewHonbun);
			this.Controls.Add(this.labelNum);
			this.Controls.Add(this.btnBack);
			this.Margin = new Padding(0);
			this.Size = new Size(721, 507);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
