/*
 * Shows one waka text in a window and keeps its navigation controls in step with the view. The
 * static openHonbunForm methods split an optional "|n" suffix off the file name, refuse to open
 * more than 25 windows tracked by KSFormList, and reuse a window already open for the same file
 * and AppType. showHonbun takes the XML path from the used-file list or downloads a base64 zip and
 * unpacks it; viewHonbun then loads it, fetches gaiji images, composes the lines and hands them to
 * wwTextView. Only after the story is loaded are the section and chosu combos filled from it, and
 * scroll updates from the view then re-select entries in those combos. The window's width and
 * height are kept in the registry.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using System.Windows.Forms;
using pelvodex.kihon;
using wakalib.login.Models;
using waka.gui.lib.Controls;
using waka.gui.lib.Models;
using waka.gui.lib.Properties;
using waka.lib.Documents;
using waka.lib.Extensions;
using waka.lib.kjlib;
using waka.lib.Models;
using waka.lib.Repositories;

namespace waka.gui.lib.Form
{
    public partial class FormHonbun : System.Windows.Forms.Form
    {
		/// <summary>
		/// Search strings handed to CreateHantenXmlCore; viewHonbun reads them only when SelStt is
		/// above zero.
		/// </summary>
		private List<string> searchTexts_ = null;

		/// <summary>
		/// Fixed at construction and used both for composing and as HonbunSize, and passed on to
		/// every window opened from this one.
		/// </summary>
		private float fontSize_;
		public bool isNariyuki = false;
		/// <summary>
		/// Passed as the Jizume argument of WakaTextComposerBase.createComposer when the story is
		/// composed.
		/// </summary>
		public int Jizume = 38;
		/// <summary>
		/// Read as a kumino: when above zero viewHonbun makes a highlighted XML copy from it and
		/// scrolls to it.
		/// </summary>
		public int selstt_ = 0;
		public int selend_ = 0;
		public int mador_ = 0;

		/// <summary>
		/// One menu reused for every link list; showContextMenu clears it before refilling.
		/// </summary>
		ContextMenu lnkmenu_ = new ContextMenu();

		/// <summary>
		/// Splits "name|n" into the file name and a section number. Example: "abc|3" opens "abc"
		/// with mador 3. A "|" at index 0 is not split, since pos must be above 0.
		/// </summary>
		public static async Task openHonbunForm(string fname, WTLogin.AppType appType, float fontSize)
		{
			string motof = fname;
			int mador = 0;
			int pos = fname.IndexOf("|");
			if (pos > 0)
			{
				fname = motof.Substring(0, pos);
				// The text after the bar goes through ConvUtil.toInt with 0 as its second
				// argument.
				mador = ConvUtil.toInt(motof.Substring(pos + 1), 0);
			}

			await openHonbunForm(fname, mador, appType, fontSize);
		}
		public static async Task openHonbunForm(string fname, int mador, WTLogin.AppType appType, float fontSize)
		{
			// Caps open text windows at 25; FormHonbun_FormClosed removes each window from the
			// list, which frees a slot.
			if (KSFormList.Instance.FormList.Count >= 25)
			{
				MessageBox.Show("これ以上本文を開くことはできません");
				return;
			}
			// An already open window for the same file and AppType is only brought forward; its
			// scroll position is left as it is.
			FormHonbun form = KSFormList.Instance.findForm(fname, appType);
			if (form != null)
			{
				form.Show();
				form.BringToFront();
			}
			else
			{
				FormHonbun frm = new FormHonbun(fontSize)
				{
					FileName = fname,
					AppType = appType,
					MadoR = mador,
				};
				// Registered before loading so that findForm and the 25-window count see it while
				// the download is still running.
				KSFormList.Instance.addForm(frm);
				await frm.showHonbun();
			}
		}

		public List<string> SearchTexts
		{
			set
			{
				this.searchTexts_ = value;
			}
			get
			{
				return this.searchTexts_;
			}
		}
		public int SelStt
		{
			set
			{
				this.selstt_ = value;
			}
			get
			{
				return this.selstt_;
			}
		}
		public int SelEnd
		{
			set
			{
				this.selend_ = value;
			}
			get
			{
				return this.selend_;
			}
		}
		/// <summary>
		/// Section index from the "|n" suffix; viewHonbun turns it into a starting kumino through
		/// getKuminoFromMadoRIndex.
		/// </summary>
		public int MadoR
		{
			set
			{
				this.mador_ = value;
			}
			get
			{
				return this.mador_;
			}
		}
		private bool IsKaidai
		{
			get
			{
				return this.wwTextView.IsKaidai;
			}
		}
		public string FileNameOnly
		{
			get
			{
				return wwTextView.FileNameOnly;
			}
		}

		public string FileName
		{
			get
			{
				return wwTextView.FileName;
			}
			set
			{
				wwTextView.FileName = value;
			}
		}
		public WTLogin.AppType AppType
		{
			get
			{
				return wwTextView.AppType;
			}
			set
			{
				wwTextView.AppType = value;
			}
		}
		private float FontSize
		{
			get
			{
				return fontSize_;
			}
		}
		/// <summary>
		/// Both scroll bars are handed to the view, which drives them itself, and the three view
		/// events are wired here.
		/// </summary>
		public FormHonbun(float fontSize)
        {
            InitializeComponent();

			wwTextView.setupHScrollBar(hScrollBar);
			wwTextView.setupVScrollBar(vScrollBar);
			fontSize_ = fontSize;
			wwTextView.EventScrollUpdate += FormHonbun_ScrollUpdate;
			wwTextView.EventViewImage += FormHonbun_ViewImage;
			wwTextView.EventViewHonbunFromID += FormHonbun_ViewHonbunFromID;
		}

		// 参照リンク: ID は参照先の本文のファイル名（"name|n" なら窓番号つき）。この本文の AppType で開く
		private async void FormHonbun_ViewHonbunFromID(object sender, EventArgs e)
		{
			await FormHonbun.openHonbunForm((string)sender, this.AppType, FontSize);
		}

		/// <summary>
		/// The view raises this event with the image path as sender; the dialog is modal and
		/// disposed after it closes.
		/// </summary>
		private void FormHonbun_ViewImage(object sender, EventArgs e)
		{
			var path = (string)sender;
			FormImage dlg = new FormImage(path);
			dlg.ShowDialog();
			dlg.Dispose();
		}
		/// <summary>
		/// The view passes the current kumino as sender; both combos are re-selected from it.
		/// </summary>
		private void FormHonbun_ScrollUpdate(object sender, EventArgs e)
		{
			int kumino = (int)sender;
			updateMadoCombo(kumino);
			updateChosuCombo(kumino);
		}

		/// <summary>
		/// Items are searched as ascending ranges by kumino. Example: items at 0, 10 and 20 with
		/// kumino 15 select index 1, and 25 selects index 2. A kumino before the first item leaves
		/// the selection unchanged.
		/// </summary>
		private void updateChosuCombo(int kumino)
		{
			ComboBox comb = this.cmbChosu;
			for (int i = 0; i < comb.Items.Count; i++)
			{
				WWChosuItem itm1 = (WWChosuItem)comb.Items[i];
				if (i == 0)
				{
					if (kumino < itm1.kumino) return;
				}
				if (i < comb.Items.Count - 1)
				{
					WWChosuItem itm2 = (WWChosuItem)comb.Items[i + 1];
					if (itm1.kumino <= kumino && kumino < itm2.kumino)
					{
						comb.SelectedIndex = i;
						return;
					}
				}
				if (i == comb.Items.Count - 1)
				{
					if (itm1.kumino <= kumino)
					{
						comb.SelectedIndex = i;
						return;
					}
				}
			}
		}

		/// <summary>
		/// Picks the left section whose range holds kumino; example: items at 0 and 10 with kumino
		/// 5 select index 0. The right combo is then rebuilt for the new left selection.
		/// </summary>
		private void updateMadoCombo(int kumino)
        {
			for (int i = 0; i < this.cmbMadoLeft.Items.Count; i++)
			{
				WakaMadoItem itm = (WakaMadoItem)cmbMadoLeft.Items[i];
				if (i < cmbMadoLeft.Items.Count - 1)
				{
					WakaMadoItem nitm = (WakaMadoItem)cmbMadoLeft.Items[i + 1];
					if (itm.kumino_ <= kumino && kumino <= nitm.kumino_)
					{
						cmbMadoLeft.SelectedIndex = i;
						break;
					}
				}
				if (i == cmbMadoLeft.Items.Count - 1)
				{
					if (itm.kumino_ <= kumino)
					{
						cmbMadoLeft.SelectedIndex = i;
						break;
					}
				}
			}
			this.updateRightMado(kumino);
		}
		private string getLogPath()
		{
			return ErrorUtil.getErrorPath("__log__.txt");
		}
		/// <summary>
		/// Steps run in order: gaiji images are fetched first, then the story is read and composed,
		/// and only then are the results set on the view before initScroll(0) resets scrolling.
		/// </summary>
		private async Task viewHonbunFromXmlPath(string path, bool bInitReader)
        {
			WakaKankyo knk = WakaKankyoUtil.get();

			System.Console.WriteLine("form_hbn vieshbnfrmxml storryread apptype=" +
				AppType.ToString() +
				" path=" + path);

			// 外字イメージファイルのダウンロード
			string exePath = System.Reflection.Assembly.GetExecutingAssembly().Location;
			string exeDirectory = System.IO.Path.GetDirectoryName(exePath);
			string gaijiDir = exeDirectory.combine("gaiji");
			await this.DownloadGaijiFiles(path, gaijiDir);

			bool bNariyuki = this.isNariyuki;
			WakaStoryReader reader = new WakaStoryReader(WakaKankyoUtil.get().YomiMode, bNariyuki, knk.Log);
			await reader.startProcess(path, WTLogin.TATEYOKO_KETA);
			WakaTextComposerBase comp = WakaTextComposerBase.createComposer(this.AppType, this.Jizume, bNariyuki, "");
			await comp.composeStory(FontSize, reader.WakaStory);

			this.wwTextView.GaijiDir = gaijiDir;
			this.wwTextView.HonbunSize = FontSize;
			this.wwTextView.FontName = WakaKankyoUtil.get().FontName;
			this.wwTextView.Story = reader.WakaStory;
			this.wwTextView.WaxLines = comp.WaxLines;
			this.wwTextView.initScroll(0);
			wwTextView.GaijiDir = gaijiDir;
			string title = WakaUtil.getAppTitle(AppType) + " " + reader.WakaStory.Title;
			this.Text = KSAppUtil.getTitle(title);
        }

		/// <summary>
		/// Collects the distinct fname values of every 外字 tag in the XML and downloads each one
		/// from the GaijiURL repository, replacing any file already there.
		/// </summary>
		private async Task DownloadGaijiFiles(string xmlPath, string downloadDir)
        {
			downloadDir.createDirIfNotExist(false);

			WakaRepository repo = new WakaRepository();
			repo.MainUrl = WakaKankyoUtil.get().GaijiURL;
			repo.ImageDir = "webtosho-gaiji";

			TagList tagList = TagTextUtil.parseText(System.IO.File.ReadAllText(xmlPath, System.Text.Encoding.UTF8));
			var imageFileNameList = tagList.Where(m => m.getName() == "外字")
				.Select(m => m.getValue("fname"))
				.Distinct();

			foreach (var fileName in imageFileNameList)
            {
				var outPath = downloadDir.combine(fileName);
				// A name that resolves outside downloadDir, such as one containing "..", is
				// skipped rather than written.
				if (!isPathInsideDir(downloadDir, outPath))
				{
					continue;
				}
				outPath.deleteFileIfExist();
				// ダウンロード
				await repo.DownloadImageFile(fileName, outPath);
            }
		}
		/// <summary>
		/// The trailing separator stops a sibling folder from matching: with base "C:\gaiji",
		/// "C:\gaiji2\a.png" fails while "C:\gaiji\a.png" passes. The comparison ignores case.
		/// </summary>
		private static bool isPathInsideDir(string baseDir, string path)
		{
			string basePath = System.IO.Path.GetFullPath(baseDir)
				.TrimEnd(System.IO.Path.DirectorySeparatorChar, System.IO.Path.AltDirectorySeparatorChar)
				+ System.IO.Path.DirectorySeparatorChar;
			string fullPath = System.IO.Path.GetFullPath(path);
			return fullPath.StartsWith(basePath, StringComparison.OrdinalIgnoreCase);
		}
		private void initMadoTitle()
        {
			this.lblMado1.Text = "◆表題・巻名等";
			this.lblMado2.Text = "◆部立名等";
        }
		/// <summary>
		/// Needs the story already set on the view. With no sections the combo is disabled and
		/// updateRightMado clears the right combo.
		/// </summary>
		private void initLeftMado()
        {
			WakaStory story = this.wwTextView.getStory();
			ComboBox comb = cmbMadoLeft;
			foreach (WakaMadoItem mado in story.MadoList)
			{
				comb.Items.Add(mado);
			}
			if (comb.Items.Count == 0)
			{
				comb.Enabled = false;
			} else
            {
				comb.SelectedIndex = 0;
			}
			this.updateRightMado(0);
		}
		/// <summary>
		/// Rebuilds the right combo from the children of the selected left item and selects the
		/// last child whose kumino_ is at or below kumino. Example: children at 0, 12 and 30 with
		/// kumino 20 select index 1; with kumino 0 index 0 is selected.
		/// </summary>
		private void updateRightMado(int kumino)
		{
			ComboBox comb = this.cmbMadoRight;
			if (this.cmbMadoLeft.SelectedItem == null)
			{
				comb.Enabled = false;
				comb.Items.Clear();
				return;
			}
			WakaMadoItem item = (WakaMadoItem)this.cmbMadoLeft.SelectedItem;
			WakaMadoList mlst = item.ChildList;
			comb.Enabled = true;
			comb.Items.Clear();
			int selidx = 0;
			if (mlst != null && mlst.Count > 0)
			{
				int i = 0;
				foreach (WakaMadoItem mado in mlst)
				{
					comb.Items.Add(mado);
					if (mado.kumino_ <= kumino) selidx = i;
					i++;
				}
				comb.SelectedIndex = selidx;
			}
			if (comb.Items.Count == 0)
			{
				comb.Enabled = false;
			}
		}

		/// <summary>
		/// Disables the combo and both step buttons when the story has no chosu entries.
		/// </summary>
		private void initChosuMado()
        {
			WakaStory story = this.wwTextView.getStory();
			foreach (WWChosuItem item in story.ChosuList)
			{
				cmbChosu.Items.Add(item);
			}
			bool bEnabled = true;
			if (cmbChosu.Items.Count == 0) bEnabled = false;
			cmbChosu.Enabled = bEnabled;
			this.btnChosuNext.Enabled = bEnabled;
			this.btnChosuBack.Enabled = bEnabled;
		}
        /// <summary>
        /// Shows the window before loading so the user sees it while the text is fetched. If the
        /// server returns no document the method returns with the window left empty.
        /// </summary>
        public async Task showHonbun()
        {
			WakaKankyo knk = WakaKankyoUtil.get();

			base.Show();

			UsedHonbun used = knk.UsedList.find(AppType, FileName);
			if (used != null)
			{
				await viewHonbun(used.xmlpath);
				return;
			}

			HonbunRepository repo = new HonbunRepository(knk.FunctionUrl, knk.FunctionKey);
			var honbunDocument = await repo.GetDocument(AppType, FileName);
			if (honbunDocument == null)
			{
				return;
			}
			// The document text is a base64 zip; it is unpacked into a folder named after the file
			// beside the temp zip, overwriting earlier files, and "<FileName>.xml" inside it is
			// what gets displayed.
			byte[] bytes = Convert.FromBase64String(honbunDocument.Text);
			string zipPath = FileUtil.getTempPath(FileName + ".zip");
			System.IO.File.WriteAllBytes(zipPath, bytes);
			string outputDirectory = zipPath.getDirectoryName().combine(FileName);
			System.IO.Directory.CreateDirectory(outputDirectory);
			using (var archive = System.IO.Compression.ZipFile.OpenRead(zipPath))
			{
				archive.ExtractToDirectory(outputDirectory, true);
			}
			string xmlPath = outputDirectory.combine(FileName + ".xml");

			await viewHonbun(xmlPath);

		}
		/// <summary>
		/// Maps a 1-based section number to the kumino of that child of the first left section.
		/// Example: mador 3 gives child index 2. Index 0 or one past the list gives 0, which leaves
		/// the view at the start.
		/// </summary>
		private int getKuminoFromMadoRIndex(int mador)
        {
			int kumino = 0;
			WakaStory story = this.wwTextView.getStory();
			if (story.MadoList.Count == 0)
            {
				return kumino;
            }
			WakaMadoList mlst = story.MadoList[0].ChildList;
			if (mlst == null) return kumino;
			int idx = mador - 1;
			if (idx <= 0 || mlst.Count <= idx) return kumino;
			kumino = mlst[idx].kumino_;
			return kumino;
        }
		/// <summary>
		/// Needs the story loaded before the combos are filled, so the init calls follow
		/// viewHonbunFromXmlPath.
		/// </summary>
		private async Task viewHonbun(string xmlpath)
        {
			WakaKankyo knk = WakaKankyoUtil.get();

			this.Text = "(本文を作成しています)";
			// The highlighted copy is written to a temp path and replaces xmlpath for display
			// only.
			if (this.SelStt > 0)
			{
				string tmppath = WakaUtil.getTempPath();

				CreateHantenXmlCore core = new CreateHantenXmlCore();
				core.setupSearchText(this.SearchTexts);
				core.createKuminoXmlFromPath(
					this.SelStt,
					this.SelEnd,
					xmlpath,
					tmppath);
				xmlpath = tmppath;
			}
			await viewHonbunFromXmlPath(xmlpath, true);
			this.initLeftMado();
			this.initChosuMado();
			this.initMadoTitle();
			if (this.IsKaidai) this.btnKaidai.Text = "本文";
			else this.btnKaidai.Text = "解題";
			// The kaidai button stays disabled unless the collection record lists at least one
			// LinkId.
			this.btnKaidai.Enabled = false;

			KashuRepository repo = new KashuRepository(knk.FunctionUrl, knk.FunctionKey);
			var kashuDocument = await repo.FindKashu(AppType, FileName);
			if (kashuDocument != null && kashuDocument.LinkId != null && kashuDocument.LinkId.Count > 0)
			{
				btnKaidai.Enabled = true;
			}
			// Example: MadoR 10 becomes 9, then child index 8; MadoR 5 stays 5 and gives index 4.
			// The kumino found overwrites SelStt and becomes the scroll target.
			if (MadoR >= 1)
            {
				int mador = MadoR;
				if (mador >= 9) mador = mador - 1;
				SelStt = getKuminoFromMadoRIndex(mador);
			}
			if (SelStt > 0)
			{
				wwTextView.setScrollPosFromKumino(SelStt);
			}
		}

		/// <summary>
		/// Every instance shares one registry key, since all use the form Name "FormHonbun".
		/// </summary>
		private string RegName
        {
			get
            {
				return WTLogin.RegMain + "\\" + this.Name;
            }
        }


		/// <summary>
		/// Only the saved width and height are restored; the position is left to the system.
		/// </summary>
		private void FormHonbun_Load(object sender, EventArgs e)
		{
			System.Drawing.Rectangle rc = new Rectangle();
			bool ret = RegUtil.readRegBounds(RegName, "FormBounds", ref rc);
			if (ret == true)
			{
				this.Width = rc.Width;
				this.Height = rc.Height;
			}
		}

		private void FormHonbun_FormClosing(object sender, FormClosingEventArgs e)
		{
			// Bounds are saved only in the Normal state, so a maximized or minimized size is never
			// stored.
			if (this.WindowState == System.Windows.Forms.FormWindowState.Normal)
			{
				RegUtil.writeRegBounds(RegName, "FormBounds", this.Bounds);
			}
		}

		private void btnSanko_Click(object sender, EventArgs e)
        {
			System.Windows.Forms.MessageBox.Show("参考ボタン");
		}

		private void btnClose_Click(object sender, EventArgs e)
		{
			this.Close();
        }


		private void btnPrint_Click(object sender, EventArgs e)
		{
			string printFontName = WTLogin.HBN_FONTNAME;
			float fontSize = WTLogin.HBN_FONTSIZE_PRINT;
			float gyokan = WTLogin.PRT_GYOKANRATE;
			// Printing always uses two columns, with the print font, size and line spacing taken
			// from WTLogin.
			int dansu = 2;
			this.wwTextView.openPrintDialog(printFontName,
				fontSize,
				gyokan,
				dansu, 
				false, 0, WTLogin.TATEYOKO_KETA, 
				"(C)2017 (株)サンプル出版 All rights reserved",
				FileNameOnly);
		}

		/// <summary>
		/// Re-reads the collection record and fetches the records its LinkIds point to. A single
		/// link opens directly in this window's AppType; otherwise the links are offered in a menu
		/// under the button.
		/// </summary>
		private async void btnKaidai_Click(object sender, EventArgs e)
		{
			WakaKankyo knk = WakaKankyoUtil.get();
			KashuRepository repo = new KashuRepository(knk.FunctionUrl, knk.FunctionKey);

			System.Console.WriteLine("btnKaidai_Click FindKashu AppType={0} FileName={1} FileNameOnly={2} IsKaidai={3}", AppType, FileName, FileNameOnly, IsKaidai);
			var kashu = await repo.FindKashu(AppType, FileName);
			List<WakaKashuDocument> links = new List<WakaKashuDocument>();
			var linkedKashu = await repo.FindLinkKashu(kashu.LinkId.ToArray());
			if (linkedKashu.Count > 0)
            {
				links.AddRange(linkedKashu);
            }

			if (links != null)
			{
				if (links.Count() == 1)
				{
					await FormHonbun.openHonbunForm(links[0].GetFileNameWithJumpName(), this.AppType, FontSize);
				}
				else
				{
					this.showContextMenu(links);
				}
			}
		}

		/// <summary>
		/// ContextMenuを作成して表示する
		/// </summary>
		/// <param name="lnklst"></param>
		private void showContextMenu(List<WakaKashuDocument> lnklst)
		{
			if (lnkmenu_.MenuItems.Count > 0) lnkmenu_.MenuItems.Clear();
			foreach (WakaKashuDocument doc in lnklst)
			{
				var item = new System.Windows.Forms.MenuItem(doc.Title,
					new EventHandler(onOpenHonbunFromContextMenu));
				item.Tag = doc;
				lnkmenu_.MenuItems.Add(item);
			}
			// The menu opens just below the kaidai button's bottom edge.
			lnkmenu_.Show(this.btnKaidai, new System.Drawing.Point(0, this.btnKaidai.Height));
		}

		/// <summary>
		/// コンテキストメニューから、本文のリンク情報を開く
		/// </summary>
		/// <param name="s"></param>
		/// <param name="e"></param>
		protected async void onOpenHonbunFromContextMenu(object s, EventArgs e)
		{
			var item = ((MenuItem)s).Tag as WakaKashuDocument;
			// Each menu entry opens with the AppType stored on its own record rather than this
			// window's.
			WTLogin.AppType appType = WTLogin.GetAppType(item.AppType);
			await FormHonbun.openHonbunForm(item.GetFileNameWithJumpName(), appType, FontSize);
		}
		/// <summary>
		/// The scroll handler is detached while jumping so that an EventScrollUpdate raised by the
		/// jump does not re-run updateMadoCombo and updateChosuCombo and change the selection the
		/// user just made.
		/// </summary>
		private void cmbMadoLeft_SelectedIndexChanged(object sender, EventArgs e)
		{
			// 歌集・歌人記号
			wwTextView.EventScrollUpdate -= this.FormHonbun_ScrollUpdate;
			if (this.cmbMadoLeft.SelectedItem != null)
			{
				WakaMadoItem itm = (WakaMadoItem)this.cmbMadoLeft.SelectedItem;
				this.wwTextView.setScrollPosFromKumino(itm.kumino_);
			}
			// The right combo is rebuilt from kumino 0, so its first child is selected.
			this.updateRightMado(0);
			wwTextView.EventScrollUpdate += this.FormHonbun_ScrollUpdate;
		}

		private void cmbMadoRight_SelectedIndexChanged(object sender, EventArgs e)
		{
			// 歌集・歌人記号
			if (this.cmbMadoRight.SelectedItem != null)
			{
				wwTextView.EventScrollUpdate -= this.FormHonbun_ScrollUpdate;
				WakaMadoItem itm = (WakaMadoItem)this.cmbMadoRight.SelectedItem;
				this.wwTextView.setScrollPosFromKumino(itm.kumino_);
				wwTextView.EventScrollUpdate += this.FormHonbun_ScrollUpdate;
			}
		}

        private void btnCloseAll_Click(object sender, EventArgs e)
        {
			KSFormList.Instance.closeAllForms();
		}

        /// <summary>
        /// Each page button carries its move kind in Tag; any exception from movePage is shown to
        /// the user in a message box.
        /// </summary>
        private void btnMovePage_Click(object sender, EventArgs e)
		{
			try
			{ 
				Button btn = (Button)sender;
				this.movePage((string)btn.Tag);
			}
			catch (Exception exc)
            {
				MessageBox.Show(exc.Message);
            }
		}

		/// <summary>
		/// A null kind throws on purpose, and unknown kinds throw as well, so only the four Tag
		/// values set on the page buttons are handled.
		/// </summary>
		private void movePage(string value)
        {
			if (value == null)
            {
				throw new NullReferenceException("移動の種類がありません");
            }
			switch (value)
            {
				case "last":
					this.wwTextView.moveLast();
					break;
				case "next":
					this.wwTextView.moveNextPage();
					break;
				case "prev":
					this.wwTextView.movePrevPage();
					break;
				case "top":
					this.wwTextView.moveTop();
					break;
				default:
					throw new Exception("移動できません " + value);
            }
        }
		private void jumpFromChosu()
        {
			// ムーブ処理は、最初のChosuItemのKuminoにしておいて
			// 次を押した時はその次のChosuItemのKuminoに行く
			// 前を押した時はその前のChosuItemのKuminoに行く
			if (this.cmbChosu.SelectedItem != null)
			{
				WWChosuItem itm = (WWChosuItem)this.cmbChosu.SelectedItem;
				this.wwTextView.setScrollPosFromKumino(itm.kumino);
			}
		}
		private void cmbChosu_SelectedIndexChanged(object sender, EventArgs e)
		{
			// 丁数をコンボボックスで使ったとき
			this.jumpFromChosu();
		}

		/// <summary>
		/// Steps forward one chosu entry and wraps from the last to the first. With nothing
		/// selected it goes to index 0.
		/// </summary>
		private void btnChosuNext_Click(object sender, EventArgs e)
		{
			// 丁数を前へ
			if (cmbChosu.Items.Count == 0) return;
			int idx = 0;
			if (this.cmbChosu.SelectedIndex >= 0)
			{
				idx = this.cmbChosu.SelectedIndex + 1;
			}
			if (idx == this.cmbChosu.Items.Count) idx = 0;
			this.cmbChosu.SelectedIndex = idx;
			this.jumpFromChosu();
		}

		private void btnCopy_Click(object sender, EventArgs e)
		{
			wwTextView.copyText();
		}

        /// <summary>
        /// Steps back one entry; from index 0 it wraps to the last, so with three items 0 goes to
        /// 2. With nothing selected it goes to index 0.
        /// </summary>
        private void btnChosuBack_Click(object sender, EventArgs e)
		{
			// 丁数を戻す
			if (cmbChosu.Items.Count == 0) return;
			int idx = 0;
			if (this.cmbChosu.SelectedIndex >= 0)
			{
				idx = this.cmbChosu.SelectedIndex - 1;
			}
			if (idx < 0) idx = this.cmbChosu.Items.Count - 1;
			this.cmbChosu.SelectedIndex = idx;
			this.jumpFromChosu();
		}

        private void btnBackToList_Click(object sender, EventArgs e)
        {
			FormWakaMain.Instance.BringToFront();
        }

        /// <summary>
        /// Removing the window from KSFormList lets findForm open a fresh one later and frees a
        /// slot under the 25-window cap.
        /// </summary>
        private void FormHonbun_FormClosed(object sender, FormClosedEventArgs e)
        {
			KSFormList.Instance.removeForm(this);
        }

        private void btnDownload_Click(object sender, EventArgs e)
        {
			var dlgSave = new System.Windows.Forms.SaveFileDialog();
			//ファイルの保存ダイアログを表示
			dlgSave.Title = "ファイルを出力します";
			dlgSave.InitialDirectory = FileUtil.Desktop;
			dlgSave.Filter = "Text Files(*.txt)|*.txt";

			if (dlgSave.ShowDialog() == DialogResult.OK)
            {
				// Overwrites the chosen file with the view's DownloadText, using the StreamWriter
				// default encoding.
				System.IO.StreamWriter sw = new System.IO.StreamWriter(dlgSave.FileName, false);
				sw.Write(wwTextView.DownloadText);
				//閉じる
				sw.Close();
			}
        }

        private void btnCascade_Click(object sender, EventArgs e)
        {
			// 開いている画面を重ねて表示する
			KSFormList.Instance.cascade();
        }

        /// <summary>
        /// Clicking the text gives it keyboard focus.
        /// </summary>
        private void wwTextView_Click(object sender, EventArgs e)
        {
			wwTextView.Focus();
        }
    }
}
