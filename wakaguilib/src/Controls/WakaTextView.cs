/*
 * A control that paints composed lines (WakaWaxLines) as columns running right to left. The
 * horizontal scroll value is the index of the first drawn line, and the vertical bar adds an
 * offset. Painting, page-size and line-spacing queries each build a WakaHonbunDraw from the
 * current width, font, size, vertical offset and gaiji folder. Mouse X maps to a line index and Y
 * to a point offset. These are used to find reference links and figure lines, or to record a drag
 * selection that OnPaint hands to the drawer, which returns the selected and downloadable text.
 * Scrolling reports a kumi number through EventScrollUpdate; resizing recomposes in nariyuki mode
 * and resets the bars. Painting reads both bars, so setupHScrollBar and setupVScrollBar need to
 * run before lines are shown.
 */
using pelvodex.kihon;
using waka.lib;
using waka.lib.Models;
using waka.lib.kjlib;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Threading.Tasks;
using wakalib.login.Models;
using waka.gui.lib.Models;

namespace waka.gui.lib.Controls {
	/// <summary>
	/// WakaTextView の概要の説明です。
	/// </summary>
	public class WakaTextView : Control {
		public event OnEventViewHonbunFromID EventViewHonbunFromID;

		/// <summary>
		/// Raised from hScrollBar_ValueChanged with the kumi number of the paragraph three past the
		/// first visible line.
		/// </summary>
		public event OnTextViewScrollUpdate EventScrollUpdate;
		public event OnTextViewViewImage EventViewImage;
		public event OnEventResize EventResize;
		/// <summary>
		/// ナリユキ（組みイメージ表示）
		/// </summary>
		private HScrollBar hScrollBar = null;
		private VScrollBar vScrollBar = null;
		/// <summary>
		/// When true, a resize recomposes the story for the new height, and initVScrollBar hides
		/// the vertical bar.
		/// </summary>
		private bool bNariyuki_ = false;
		private ContextMenu menu_ = new ContextMenu();
		private ContextMenu multiJumpMenu_ = new ContextMenu();
		public bool isNariyuki {
			get { return bNariyuki_; }
			set { bNariyuki_ = value; }
		}
		private float _gyokan = 1.8f;
		private List<Pair<int, int>> pagelst_ = new List<Pair<int, int>>();
		private String seltxt_ = "";
		/// <summary>
		/// bMouseEnter_ is true from a left press on plain text until release; bMouseFirst_ makes
		/// the first move after the press record the selection start.
		/// </summary>
		private bool bMouseEnter_ = false;
		private bool bMouseFirst_ = false;
		/// <summary>
		/// Set by MouseMove while the pointer is over a figure or reference link, and read by
		/// MouseDown to decide what a click does.
		/// </summary>
		private bool bImageLink_ = false;
		private bool bSanshoLink_ = false;
		private LinkList sanshoIDList_ = new LinkList();
		/// <summary>
		/// Line indices of the selection start and end, with -1 meaning no selection. They are
		/// passed to drawHonbun with ypt_s_ and ypt_e_.
		/// </summary>
		private int gyo_s_ = -1;
		private int gyo_e_ = -1;
		private String gaidir_;
		public String GaijiDir {
			get { return gaidir_; }
			set { gaidir_ = value; }
		}
		// Required designer variable.
		private System.ComponentModel.IContainer components = null;
		public void setupHScrollBar(HScrollBar sc) {
			hScrollBar = sc;
			// Right-to-left layout puts value 0 at the right, matching lines that advance
			// leftward.
			hScrollBar.Dock = DockStyle.Bottom;
			hScrollBar.ValueChanged += new EventHandler(this.hScrollBar_ValueChanged);
			hScrollBar.Scroll += new ScrollEventHandler(this.hScrollBar_Scroll);
			hScrollBar.RightToLeft = RightToLeft.Yes;
		}
		public void setupVScrollBar(VScrollBar sc) {
			vScrollBar = sc;
			vScrollBar.Dock = DockStyle.Right;
			// The vertical bar shares the Scroll handler, which only repaints; its value changes
			// raise no EventScrollUpdate.
			vScrollBar.Scroll += new ScrollEventHandler(this.hScrollBar_Scroll);

			initVScrollBar();
		}
		private Single getDPI() {
			Graphics grp = this.CreateGraphics();
			float DPI = grp.DpiX;
			grp.Dispose();
			return DPI;
		}
		private void initVScrollBar() {
			if (isNariyuki) {
				vScrollBar.Visible = false;
			}
			else{
				vScrollBar.Value = 0;
				int bairitsu = 0;
				// Example: Height 600 at 96 DPI gives (800-600)/10 = 20 as Maximum; at 144 DPI,
				// 20*144/96 = 30. A height of 800 or more gives 0 and hides the bar.
				if (800 - this.Height > 0) bairitsu = (800 - this.Height) / 10;
				bairitsu = bairitsu * (int)getDPI() / 96;
				vScrollBar.Maximum = bairitsu;
				if (bairitsu > 0) vScrollBar.Visible = true;
				else vScrollBar.Visible = false;
			}
		}

		/// <summary>
		/// 組分号.
		/// </summary>
		int kumino_;
		/// <summary>
		/// 組分号.
		/// </summary>
		public int KumiNo {
			set { this.kumino_ = value; }
		}

		const float MG_RIGHT = 50f;
		const float MG_LEFT = 50f;

		/// <summary>
		/// 開題文か
		/// </summary>
		bool kaidai_;
		public bool IsKaidai {
			get { return kaidai_; }
		}
		/// <summary>
		/// ファイル名（開題の末尾 k を除く）
		/// </summary>
		String fname_;
		public string FileNameOnly {
			get { return fname_; }
		}

		ContextMenu ConMenu {
			get { return menu_; }
			set { menu_ = value; }
		}
		ContextMenu MultiJumpMenu {
			get { return multiJumpMenu_; }
			set { multiJumpMenu_ = value; }
		}
		void showPopupMultiHonbun(LinkList lnklst,Point pos) {
			MultiJumpMenu.MenuItems.Clear();
			foreach (LinkItem item in lnklst) {
				MenuItem mi = new MenuItem(item.title, this.onOpenHonbun);
				mi.Tag = item.id;
				MultiJumpMenu.MenuItems.Add(mi);
			}
			MultiJumpMenu.Show(this, pos);
		}

		void viewSanshoHonbun(string id) {
			EventViewHonbunFromID(id, null);
		}
		void downloadViewImage() {
			string fname = WakaUtil.toHankaku(imageName_) + ".bmp";
			string tmpPath = WakaUtil.getTempPath(fname);
			WakaKankyo kankyo = WakaKankyoUtil.get();
			if (WTLoginUtil.downloadImage(kankyo.TargetURL, AppType, fname, tmpPath)) {
				EventViewImage(tmpPath, new EventArgs());
			} else {
				MessageBox.Show("画像をダウンロードできませんでした\nfname=" + fname);
			}
		}

		public string FileName {
			set {
				StackTrace stackTrace = new StackTrace(true);
				Console.WriteLine("WakaTextView FileName SET value={0} caller={1}", value,stackTrace.GetFrame(1));
				// Example: "abc123k" sets kaidai_ with fname_ "abc123", and the getter gives back
				// "abc123k". "kaisetu" is also kaidai but is kept whole, so the getter returns
				// "kaisetuk". null and "" fall to the last branch.
				if (value != null && value.Length > 0 && value.Substring(value.Length - 1).ToLower() == "k") {
					kaidai_ = true;
					fname_ = value.Substring(0, value.Length - 1);
				} else if (value != null && value.ToLower() == "kaisetu") {
					kaidai_ = true;
					fname_ = value;
				} else {
					kaidai_ = false;
					fname_ = value;
				}
				Console.WriteLine("WakaTextView FileName SET result fname_={0} kaidai_={1} => getter={2}", fname_, kaidai_, FileName);
			}
			get {
				if (IsKaidai) return fname_ + "k";
				else return fname_;
			}
		}
		WTLogin.AppType _appType;
		public WTLogin.AppType AppType {
			get { return _appType; }
			set { _appType = value; }
		}
		/// <summary>
		/// 本文文字サイズ.
		/// </summary>
		float hbnsz_;
		/// <summary>
		/// 本文文字サイズ.
		/// </summary>
		public float HonbunSize {
			get { return hbnsz_; }
			set { hbnsz_ = value; }
		}
		string fontName_;
		public string FontName {
			set { fontName_ = value; }
		}
        /// <summary>
        /// Painting, scroll reporting and mouse hit tests stop early while there are no lines.
        /// </summary>
        bool isValid() {
            if (linesPtr_ == null || linesPtr_.Count==0)
                return false;
            return true;
        }

		WakaWaxLines linesPtr_;
		public WakaWaxLines WaxLines {
			set { linesPtr_ = value; }
		}
		WakaStory storyPtr_;
		public WakaStory Story {
			get { return storyPtr_; }
			set { storyPtr_ = value; }
		}
		public WakaStory getStory() {
			return storyPtr_;
		}

		/// <summary>
		/// コンテキストメニュー　「コピー」
		/// </summary>
		MenuItem menuCopy_;

		/// <summary>
		/// ダウンロード可能テキスト (１行テキスト)
		/// </summary>
		String downtxt_;
		String imageName_;
		float ypt_s_;
		float ypt_e_;

		public WakaTextView() {
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			// Starts empty so isValid stays false until WaxLines is set or composeStory runs.
			linesPtr_ = new WakaWaxLines();
			this.BackColor = Color.LightYellow;
			this.DoubleBuffered = true;
			createContextMenu();
			this.MouseWheel += new MouseEventHandler(this.WakaTextView_MouseWheel);
			Click += new System.EventHandler(this.textview_Click);
			this.PreviewKeyDown += new PreviewKeyDownEventHandler(this.textview_PreviewKeyDown);
		}

		private void textview_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e) {

			// Right goes to the previous line and Left to the next, since lines run right to left.
			// IsInputKey is set for every key so arrows reach this control instead of moving
			// focus.
			switch (e.KeyCode) {
				case Keys.Home:
					this.moveTop();
					break;
				case Keys.End:
					this.moveLast();
					break;
				case Keys.PageDown:
					this.moveNextPage();
					break;
				case Keys.PageUp:
					this.movePrevPage();
					break;
				case Keys.Right:
					this.movePrevLine();
					break;
				case Keys.Left:
					this.moveNextLine();
					break;
			}
			e.IsInputKey = true;
		}
		//クリックして、Focus
		void textview_Click(object sender, EventArgs e) {
			this.Focus();
		}

		/// <summary>
		/// コンテキストメニューを作る
		/// </summary>
		void createContextMenu() {
			ConMenu.MenuItems.Clear();
			menuCopy_ = new MenuItem("コピー", this.onCopyText);
			ConMenu.MenuItems.Add(menuCopy_);
			this.ContextMenu = ConMenu;
		}
		protected void onOpenHonbun(object s, EventArgs e) {
			MenuItem mi = (MenuItem)s;
			String id = (string)mi.Tag;
			EventViewHonbunFromID(id, null);
		}
		protected void onCopyText(object s, EventArgs e) {
			this.copyText();
			this.Refresh();
		}
		public void copyText() {
			// seltxt_ is refreshed on every paint, so this copies the selection as last drawn.
			if (seltxt_.Length > 0) {
				Clipboard.SetDataObject(seltxt_);
			}
		}
		/// <summary>
		/// ロケーション番号を指定してスクロール位置をセット
		/// </summary>
		/// <param name="value"></param>
		public bool setScrollFromName(string value) {
			// The scroll value is a line index. The first line whose "名前" link matches becomes the
			// first visible line; when none matches, the position is left unchanged.
			WakaWaxLines lns = linesPtr_;
			for (int i = 0; i < lns.Count; i++) {
				WakaWaxLine ln = lns[i];
				if (ln.findLinkName("名前", value)) {
					hScrollBar.Value = i;
					this.Invalidate();
					return true;
				}
			}
			return false;
		}
		//組番号から行番号を割り出す
		int getLineIndexFromKumino(int kumino) {
			WakaStory story = storyPtr_;
			int result = 0;
			bool isEnd = false;
			// Returns the index of the first paragraph holding a text with Kumino >= kumino, or 0
			// if none does. Example: paragraphs [1,2], [3], [5] and kumino 4 give 2.
			for (int l = 0; l < story.Paras.Count; l++) {
				WakaTagPara para = story.Paras[l];
				foreach (WakaTagText text in para.TagTexts) {
					if (text.Kumino < kumino) { continue; }
					result = l;
					isEnd = true;
					break;
				}
				if (isEnd) {
					break;
				}
			}
			return result;
		}
		//組番号から表示位置を決めて表示
		public void setScrollPosFromKumino(int kumino) {
			try {
				int result = getLineIndexFromKumino(kumino);
				// Places the target three lines in from the first visible one. A result that falls
				// outside the bar's range makes the Value setter throw
				// ArgumentOutOfRangeException, which is caught and resets to 0.
				hScrollBar.Value = result - 3;
			} catch (Exception) {
				hScrollBar.Value = 0;
			}
			this.Invalidate();
		}
		void WakaTextView_MouseWheel(object sender, MouseEventArgs e) {
			// One 120-unit notch moves one line, and a forward roll goes to earlier lines. Smaller
			// deltas truncate to 0, and positions out of range are ignored rather than clamped.
			int unit = e.Delta / 120;
			int pos = hScrollBar.Value - unit;
			if (pos >= hScrollBar.Minimum && pos <= hScrollBar.Maximum) {
				hScrollBar.Value = pos;
				this.Invalidate();
			}
		}
		void initScrollBar(int prevpos) {
			WakaWaxLines lines = linesPtr_;
			// Maximum runs five past the line count.
			hScrollBar.Maximum = lines.Count + 5;
			hScrollBar.SmallChange = 1;
			Graphics g = CreateGraphics();
			int pageLines = getLineCountForViewWidth(g);
			g.Dispose();
			// Page steps keep three lines of overlap: 20 visible lines give LargeChange 17, and 3
			// or fewer are left as they are.
			if (pageLines > 3) pageLines -= 3; ;
			hScrollBar.LargeChange = pageLines;
			// The previous position is kept only if it lies strictly between 0 and Maximum;
			// otherwise the view returns to the start.
			if (prevpos > 0 && prevpos < hScrollBar.Maximum) {
				hScrollBar.Value = prevpos;
			} else {
				hScrollBar.Value = 0;
			}
		}
		/// <summary>
		/// Graphics１ピクセルのポイント数
		/// </summary>
		/// <param name="g"></param>
		/// <param name="pix"></param>
		/// <returns></returns>
		float pix2pt(Graphics g,float pix) {
			// Pixels to points: 96 pixels at 96 DPI give 72 points.
			return pix / g.DpiX * 72;
		}
		/// <summary>
		//１ページの行数を求める
		/// </summary>
		/// <param name="g"></param>
		/// <returns></returns>
		int getLineCountForViewWidth(Graphics g) {
			WakaHonbunDraw hbn = new WakaHonbunDraw(g, this.Width, fontName_, HonbunSize, vScrollBar.Value,gaidir_);
			return hbn.getLineCountForViewWidth();
		}
		public float Gyokan {
			get { return _gyokan; }
			set { _gyokan = value; }
		}

		/// <summary>
		/// 行間ピクセル数取得
		/// </summary>
		/// <returns></returns>
		Single getGyokanPT(Graphics g) {
			WakaHonbunDraw hbn = new WakaHonbunDraw(g, this.Width, fontName_, HonbunSize, vScrollBar.Value, gaidir_);
			return hbn.getGyokanPT();
		}

		/// <summary>
		/// Paint
		/// </summary>
		/// <param name="pe"></param>
		protected override void OnPaint(PaintEventArgs pe) {
			base.OnPaint(pe);
            if (!isValid()) return;
			int gyostt = hScrollBar.Value;
			WakaHonbunDraw hbn = new WakaHonbunDraw(pe.Graphics, this.Width, fontName_, HonbunSize, vScrollBar.Value, gaidir_);
			hbn.drawHonbun(linesPtr_, gyostt, gyo_s_, (int)ypt_s_, gyo_e_, (int)ypt_e_);
			// DownloadText and copyText read these, so they reflect the most recent paint.
			downtxt_ = hbn.ResultDownloadText;
			seltxt_ = hbn.ResultSelectText;
		}

		public void initScroll(int prevScrollPos) {
			initScrollBar(prevScrollPos);
			this.Invalidate();
		}
		public int getJizumeFromView(float hbnsz) {
			Graphics g = CreateGraphics();
			// Example: Height 500 with pt2pix returning 20 gives 25 - 5 = 20 characters per
			// column.
			int jizume = (int)(this.Height / GraphicUtil.pt2pix(g, hbnsz)) - 5;
			g.Dispose();
			return jizume;
		}
		public async void composeStory() {
			bool bNariyuki = this.isNariyuki;
			int jizume = getJizumeFromView(HonbunSize);//水平行取り時
			// The composer is always created as EPLAIN whatever AppType is, and it reads Story,
			// which must be set. Being async void, callers do not wait for it.
			WakaTextComposerBase comp = WakaTextComposerBase.createComposer(WTLogin.AppType.EPLAIN,
				jizume, bNariyuki,GaijiDir);
			// The composer's await completes at once, so linesPtr_ holds the new lines before
			// Resize goes on to set up the scroll bars and repaint.
			await comp.composeStory(this.HonbunSize, Story);
			this.linesPtr_ = comp.WaxLines;
		}
		void WakaTextView_Resize(object sender, EventArgs e) {
            if (!isValid()) return;
			if (this.isNariyuki) {
				// Only nariyuki mode recomposes, because jizume comes from the control height.
				composeStory();
			}
			if (hScrollBar != null) {
				// The current value is passed so the position survives the resize when it is still
				// in range.
				this.initScrollBar(hScrollBar.Value);
			}
			if (vScrollBar != null) {
				this.initVScrollBar();
			}
			this.Invalidate();
			if (this.EventResize != null) {
				this.EventResize(this, new EventArgs());
			}
		}
		int getKumiNoFromScrollPos(int gyono) {
			WakaStory story = storyPtr_;
            if (gyono < 0) gyono = 0;
            // Out-of-range line numbers are clamped to the first or last paragraph. The result is
            // the kumi number of that paragraph's first text.
            if (gyono >= story.Paras.Count) gyono = story.Paras.Count - 1;
            WakaTagPara para = story.Paras[gyono];
			return para.TagTexts[0].Kumino;
		}

		private void hScrollBar_Scroll(object sender, ScrollEventArgs e) {
			this.Invalidate();
		}
		private void hScrollBar_ValueChanged(object sender, EventArgs e) {
            if (!isValid()) return;
			try {
                // The +3 undoes the -3 in setScrollPosFromKumino, so a jump by kumi number reports
                // the first kumi of that same paragraph back.
                int gyono = hScrollBar.Value + 3;
                int kumino = getKumiNoFromScrollPos(gyono);
                if (EventScrollUpdate != null)
                {
                    EventScrollUpdate(kumino, e);
                }
            } catch (Exception ee) {
                Console.WriteLine("hScrollBar_ValueChanged ERR msg={0}",ee.Message);
			}
		}
		int getGyoIndexFromMouseX(int mouse_x) {
            if (!isValid()) return 0;

            Graphics g = CreateGraphics();
			float gyokanpt = getGyokanPT(g);
			float real_x = this.Width - mouse_x;
			float gyopt = pix2pt(g, real_x - MarginRightPIX);
			g.Dispose();
			int result = -1;
			if (hScrollBar.Value == 0 && gyopt < 0){
				gyopt = 0;
			}
			result = (int)(gyopt / gyokanpt) + hScrollBar.Value;
			return result;
		}
		const float MarginRightPIX = 25;
		const float MarginTopPIX = 25;
		float getPointFromMouseY(int mouse_y) {
            if (!isValid()) return 0;

			Graphics g = CreateGraphics();
			// The pointer's distance below the top margin, in points, clamped at 0.
			float vert_pix = mouse_y - MarginTopPIX;	//マージン分補正
			if (vert_pix < 0) vert_pix = 0;
			float result = pix2pt(g, vert_pix);
			g.Dispose();
			return result;
		}
        int getPageCount() {
			return pagelst_.Count;
		}
		public async Task openPrintDialogMulti(String fnt,float fontSize,List<string> pathlst,bool bNariyuki,int jizume,int tateYokoKeta) {
			WakaHonbunPrintMulti multi = new WakaHonbunPrintMulti(WakaKankyoUtil.get().Log);
			this.bNariyuki_ = bNariyuki;
			await multi.openPrintDialogMulti(fnt,fontSize,pathlst,bNariyuki,jizume,tateYokoKeta,GaijiDir);
		}
		/// <summary>
		/// Only reorders the arguments for the other overload.
		/// </summary>
		public void openPrintDialog(String fnt, float hbnsize,float gyokanRate,int dansu, bool bNariyuki, int jizume,int tateyoko,String copyRight,String docname) {
			this.openPrintDialog(bNariyuki, jizume, fnt, hbnsize, gyokanRate, dansu, tateyoko, copyRight, docname);
		}
		public void openPrintDialog(bool bNariyuki, int jizume, String fnt, float hbnsize,
				float gyokanRate, int dansu, int tateYokoKeta,
				String copyRight, String docname) {
			this.bNariyuki_ = bNariyuki;
			// Printing is built from storyPtr_ and the given settings, not from the lines on
			// screen.
			WakaHonbunPrint honbunPrint = new WakaHonbunPrint(AppType, storyPtr_, fnt, hbnsize,
			this.bNariyuki_, jizume, tateYokoKeta,gaidir_, WakaKankyoUtil.get().Log);
			honbunPrint.CopyRightText = copyRight;
			honbunPrint.GyokanRate = gyokanRate;
			honbunPrint.Dansu = dansu;
            honbunPrint.openPrintDialog(hbnsize, docname,GaijiDir);
		}
		public void moveNextLine() {
			int pos = hScrollBar.Value + 1;
			if (pos > hScrollBar.Maximum)
				pos = hScrollBar.Maximum;
			hScrollBar.Value = pos;
			this.Invalidate();
		}
		public void movePrevLine() {
			if (hScrollBar.Value > 0) {
				hScrollBar.Value--;
				this.Invalidate();
			}
		}
		public void movePrevPage() {
			Graphics g = CreateGraphics();
			int pageLines = getLineCountForViewWidth(g);
			// Uses the same three-line overlap as LargeChange, and clamps to 0 before the Value
			// setter.
			if (pageLines > 3) pageLines -= 3; ;
			try {
				int pos = hScrollBar.Value - pageLines;
				if (pos < 0) pos = 0;
				hScrollBar.Value = pos;
            } catch (Exception) {
				hScrollBar.Value = 0;
			}
			this.Invalidate();
		}
		public void moveNextPage() {
			Graphics g = CreateGraphics();
			int pageLines = getLineCountForViewWidth(g);
			if (pageLines > 3) pageLines -= 3; ;
			int pos = hScrollBar.Value + pageLines;
			if (pos > hScrollBar.Maximum) pos = hScrollBar.Maximum;
			hScrollBar.Value = pos;
			this.Invalidate();
		}
		public void moveLast() {
			int pos = hScrollBar.Maximum;
			Graphics g = CreateGraphics();
			int pageLines = getLineCountForViewWidth(g);
			// Example: Maximum 105 with 20 lines per page gives 86, so the last page fills the
			// view.
			if (pos > pageLines) pos = pos - pageLines + 1;
			if (pos > hScrollBar.Maximum) pos = hScrollBar.Maximum;
			hScrollBar.Value = pos;
			this.Invalidate();
		}
		public void moveTop() {
			hScrollBar.Value = 0;
			this.Invalidate();
		}
		public String DownloadText {
			get { return downtxt_; }
		}
		void WakaTextView_MouseEnter(object sender, EventArgs e) {
			// Entering the control drops any selection.
			gyo_s_ = gyo_e_ = -1;
		}
		void WakaTextView_MouseMove(object sender, MouseEventArgs e) {
			Cursor cur = Cursor.Current;
            float ypt = getPointFromMouseY(e.Y);
            int togyoidx = getGyoIndexFromMouseX(e.X);
            WakaWaxLine ln = linesPtr_.get(togyoidx);
            if (ln!=null)
            {
                // Reference links are checked first. Their ids are copied for MouseDown, and the
                // method returns without touching the selection.
                LinkList lnklst = ln.isSanshoLink(ypt);
                if (lnklst != null)
                {
                    Cursor.Current = Cursors.Hand;
                    bSanshoLink_ = true;
                    sanshoIDList_.Clear();
                    sanshoIDList_.AddRange(lnklst);
                    return;
                }
            }
            //画像かどうか
			int figureGyoIdx = this.getGyoIndexFromMouseX(e.X-20);
			if (figureGyoIdx >= 0 && figureGyoIdx < linesPtr_.Count){
				WakaWaxLine lx = linesPtr_[figureGyoIdx];
				if (lx.Name == "図版") {
					if (ypt >= 10 && ypt <= 100) {
						Cursor.Current = Cursors.Hand;
						bImageLink_ = true;
						imageName_ = lx.LinkName;
						return;
					}
				}
			}
			int gyoidx = this.getGyoIndexFromMouseX(e.X);
            // No link under the pointer: flags are cleared. While dragging, the first move sets
            // the selection start, each move sets its end, and Refresh repaints at once.
            Cursor.Current = cur;
            bImageLink_ = false;
            bSanshoLink_ = false;
            sanshoIDList_.Clear();
            if (bMouseEnter_){
                if (bMouseFirst_){
                    gyo_s_ = gyoidx;
                    ypt_s_ = ypt;
                }
                bMouseFirst_ = false;
                gyo_e_ = gyoidx;
                ypt_e_ = ypt;
                this.Refresh();
            }
			return;
		}
		int enterX_ = -1;
		int enterY_ = -1;
		void WakaTextView_MouseDown(object sender, MouseEventArgs e) {
			if (e.Button != MouseButtons.Left)
				return;
			// On a figure, a click downloads and shows it. On a reference link, two or more ids
			// open a choice menu at the pointer and one opens directly. Anywhere else the press
			// starts a selection.
			if (bImageLink_){
				downloadViewImage();
			} else if (bSanshoLink_){
				if (sanshoIDList_.Count > 0) {
					if (sanshoIDList_.Count >= 2){
						showPopupMultiHonbun(sanshoIDList_, new Point(e.X,e.Y));
					} else {
						viewSanshoHonbun(sanshoIDList_[0].id);
					}
				}
				bSanshoLink_ = false;
			} else {
				enterX_ = e.X;
				enterY_ = e.Y;
				bMouseEnter_ = true;
				bMouseFirst_ = true;
				return;
			}
		}
		void WakaTextView_MouseLeave(object sender, EventArgs e) {
		}
        void WakaTextView_MouseUp(object sender, MouseEventArgs e) {
			bMouseEnter_ = false;
			// A release at the exact press point counts as a click and clears the selection; any
			// movement keeps it for copying.
			if (enterX_ == e.X && enterY_ == e.Y) {
				gyo_s_ = -1;
				gyo_e_ = -1;
				this.Refresh();
			}
		}
		private void InitializeComponent() {
			SuspendLayout();
			// 
			// WakaTextView
			// 
			MouseLeave += new System.EventHandler(this.WakaTextView_MouseLeave);
            MouseMove += new System.Windows.Forms.MouseEventHandler(this.WakaTextView_MouseMove);
            MouseDown += new System.Windows.Forms.MouseEventHandler(this.WakaTextView_MouseDown);
            Resize += new System.EventHandler(this.WakaTextView_Resize);
            MouseUp += new System.Windows.Forms.MouseEventHandler(this.WakaTextView_MouseUp);
            MouseEnter += new System.EventHandler(this.WakaTextView_MouseEnter);
			ResumeLayout(false);
		}
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing) {
			if (disposing) {
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
	}
}
