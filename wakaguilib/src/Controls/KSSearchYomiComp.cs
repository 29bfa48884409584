using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using pelvodex.kihon;
using waka.gui.lib.Models;
using waka.lib.Models;

namespace waka.gui.lib.Controls
{
	/// <summary>
	/// 読みの入力欄。5行×5列の KSTextInput と、その下の件数欄。
	/// 同じ行の語は OR、行どうしは AND で、行 n が FindYomi の yomi{n} になる (YomiListList.ToStringPHP)。
	/// 入力欄の Name (edtYomi1..edtYomi25) がレジストリ・履歴・しおりのキーになる。
	/// </summary>
	public class KSSearchYomiComp : UserControl
	{
		private const int ROWS = 5;
		private const int COLS = 5;

		private GroupBox grpYomi;
		private YomiListList yomiLstLst_ = new YomiListList();

		/// <summary>
		/// 入力欄にフォーカスが入った時。sender はその KSTextInput。
		/// </summary>
		public event OnEventYomiEnter EventYomiEnter;

		public SEARCHTYPE SearchType { get; set; }

		public YomiListList YomiLstLst
		{
			get { return yomiLstLst_; }
		}

		private IEnumerable<YomiItem> Items
		{
			// Rows are flattened in order, so the items run edtYomi1 to edtYomi25.
			get { return yomiLstLst_.SelectMany(m => m); }
		}

		/// <summary>
		/// 有効な入力の語 (*,$,!,@ と末尾の一致位置の数字を除く)。除外語 (先頭 '-') は含めない。
		/// 語彙検索の本文の赤字表示と歌題検索の検索語に使う。
		/// </summary>
		public string[] SearchTextList
		{
			get
			{
				// Exclusions are skipped, and an entry left empty after stripping is dropped.
				return Items.Where(m => m.edtYomi.isValid() && !m.edtYomi.Text.StartsWith("-"))
					.Select(m => KSTextUtil.getYomiText(m.edtYomi.Text).removeSujiFromText())
					.Where(m => m.Length > 0)
					.ToArray();
			}
		}

		public KSSearchYomiComp()
		{
			InitializeComponent();
		}

		public void init(SEARCHTYPE t)
		{
			SearchType = t;
		}

		public void readReg(string regmain)
		{
			foreach (YomiItem item in Items)
				item.edtYomi.readReg(regmain);
		}

		public void writeReg(string regmain)
		{
			foreach (YomiItem item in Items)
				item.edtYomi.writeReg(regmain);
		}

		/// <summary>
		/// 入力履歴を各入力欄の自動補完と右クリックメニュー (最近の10件) に反映する。
		/// </summary>
		public void updateAutoCompleteList(WakaHistoryList h)
		{
			// One collection is shared by all 25 inputs.
			AutoCompleteStringCollection src = new AutoCompleteStringCollection();
			src.AddRange(h.ToArray());
			foreach (YomiItem item in Items)
			{
				item.edtYomi.AutoCompleteCustomSource = src;
				item.edtYomi.AutoCompleteSource = AutoCompleteSource.CustomSource;
				item.edtYomi.AutoCompleteMode = AutoCompleteMode.Suggest;
				item.edtYomi.updateRecentHistory(h);
			}
		}

		/// <summary>
		/// 検索に使う入力を履歴に加えてから、補完の一覧を更新する。
		/// </summary>
		public void addTextAutoComplete(WakaHistoryList h)
		{
			foreach (YomiItem item in Items)
			{
				if (item.edtYomi.isValid())
					h.add(item.edtYomi.Text);
			}
			updateAutoCompleteList(h);
		}

		public void clear()
		{
			yomiLstLst_.clearInput();
			clearNumEdit();
		}

		public void clearNumEdit()
		{
			foreach (YomiItem item in Items)
				item.edtNum.Text = "";
		}

		public bool isEmpty()
		{
			return !Items.Any(m => m.edtYomi.isValid());
		}

		/// <summary>
		/// 有効な入力ごとに CountYomi の件数をその件数欄に出す (SearchYomi.countYomiKu)。
		/// optsearch, optgoi は "&amp;" で始まる追加条件。各行は別スレッドで並行に数え、全部終わるまで待つ。
		/// </summary>
		public async Task searchYomiEach(SEARCHTYPE t, string optsearch, string optgoi)
		{
			// Invalid inputs add no task. With none, WhenAll completes at once.
			List<Task> tasks = new List<Task>();
			foreach (YomiItem item in Items)
			{
				if (!item.edtYomi.isValid())
					continue;
				// sy is declared inside the loop, so each lambda captures its own instance.
				SearchYomi sy = new SearchYomi(this, t, item.edtYomi.Text, (KSTextInput)item.edtNum, optsearch, optgoi);
				tasks.Add(Task.Run(() => countYomi(sy)));
			}
			await Task.WhenAll(tasks);
		}

		/// <summary>
		/// 1行の件数を数える。連句検索 (KSSearchRenkuComp) は count_yomi_renku.php で数える。
		/// </summary>
		protected virtual void countYomi(SearchYomi sy)
		{
			// This runs on a thread-pool thread started by searchYomiEach, not on the UI thread.
			sy.countYomiKu();
		}

		private void edtYomi_Enter(object sender, EventArgs e)
		{
			EventYomiEnter?.Invoke(sender, e);
		}

		/// <summary>
		/// Item no = r*5 + c + 1. For example, zero-based row 1, column 2 is edtYomi8 at x=246,
		/// y=67. Its count box sits 54 to the right and 21 below.
		/// </summary>
		private void InitializeComponent()
		{
			grpYomi = new GroupBox();
			SuspendLayout();
			grpYomi.SuspendLayout();
			grpYomi.Dock = DockStyle.Fill;
			grpYomi.Name = "grpYomi";
			grpYomi.TabStop = false;
			grpYomi.Text = "■検索語（同じ行の語は OR、行と行は AND）";
			int no = 1;
			for (int r = 0; r < ROWS; r++)
			{
				YomiList grp = new YomiList();
				for (int c = 0; c < COLS; c++, no++)
				{
					int x = 6 + c * 120;
					int y = 16 + r * 51;
					KSTextInput edtYomi = new KSTextInput();
					edtYomi.InputEnabled = true;
					edtYomi.Location = new Point(x, y);
					edtYomi.Name = "edtYomi" + no.ToString();
					edtYomi.Size = new Size(115, 19);
					edtYomi.TabIndex = no;
					edtYomi.Enter += new EventHandler(edtYomi_Enter);

					KSTextInput edtNum = new KSTextInput();
					edtNum.InputEnabled = true;
					edtNum.Location = new Point(x + 54, y + 21);
					edtNum.Name = "edtNum" + no.ToString();
					edtNum.SearchType = SEARCHTYPE.NONE;
					edtNum.Size = new Size(45, 19);
					edtNum.TabStop = false;
					edtNum.TextAlign = HorizontalAlignment.Right;

					Label lblNum = new Label();
					lblNum.AutoSize = true;
					lblNum.Location = new Point(x + 100, y + 24);
					lblNum.Name = "lblNum" + no.ToString();
					lblNum.Text = "件";

					grpYomi.Controls.Add(edtYomi);
					grpYomi.Controls.Add(edtNum);
					grpYomi.Controls.Add(lblNum);
					grp.Add(new YomiItem(edtYomi, edtNum));
				}
				yomiLstLst_.Add(grp);
			}
			// AutoScaleMode は設定しない (入れ子で二重に拡大されるため、拡大縮小は親のタブに任せる)
			Controls.Add(grpYomi);
			Name = "KSSearchYomiComp";
			Size = new Size(611, 272);
			grpYomi.ResumeLayout(false);
			grpYomi.PerformLayout();
			ResumeLayout(false);
		}
	}
}
