/*
 * Hosts the main search window: a tab control whose pages list works and commentaries and run
 * verse, vocabulary and poem-number searches, plus three extra search pages added only for
 * LOGINTYPE_CHARGE logins. Show stores the parent form, then init builds the per-collection
 * poem-number sub-tabs, adds the paid pages, initializes the components and reads saved settings;
 * only then is the requested tab selected and the form made visible. The search components raise
 * start, finish and empty-input events that drive the status strip, and their close events close
 * this form. On close, settings are written back and the parent is shown again, except in
 * narrowing mode, where the form is only hidden. ShiboriSearch and ShiboriIDList hand one
 * narrowing flag and one ID list to all search components, and Instance keeps a single live form.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Drawing;
using waka.lib.Models;
using wakalib.login.Models;
using static wakalib.login.Models.WTLogin;
using kjlib.lib.Models;
using static waka.lib.Models.Constant;
using waka.gui.lib.Component;
using waka.gui.lib.Models;

namespace waka.gui.lib.Form
{
	/// <summary>
	/// FormWakaMain の概要の説明です。
	/// </summary>
	public class FormWakaMain : System.Windows.Forms.Form
	{
		#region Tab index
		/// <summary>
		/// Assigned only in AddUtadaiComp. readReg, writeReg and initComp each check it for null
		/// before use.
		/// </summary>
		private KSSearchUtadaiComp SearchUtadaiComp;
		/// <summary>
		/// Set by Show. showParentForm calls Show and BringToFront on it outside narrowing mode, so
		/// it must be non-null by the time the form closes.
		/// </summary>
		System.Windows.Forms.Form parentForm_ = null;
		private bool bShiboriSearch_ = false;
		/// <summary>
		/// Narrowing mode. The flag goes to the verse, vocabulary and every poem-number component,
		/// and their NOT checkbox is enabled only while narrowing. Set it only after initUtaPage
		/// has run, because the loop walks utaComps_, which is null until then.
		/// </summary>
		public bool ShiboriSearch
		{
			get
			{
				return bShiboriSearch_;
			}
			set
			{
				bShiboriSearch_ = value;
				SearchGoiComp.Common.ShiboriSearch = value;
				SearchKuComp.Common.ShiboriSearch = value;
				foreach (var v in utaComps_)
					v.Common.ShiboriSearch = value;
				// Only the verse and vocabulary components have their NOT checkbox toggled. The
				// poem-number components receive the flag alone.
				SearchKuComp.Common.SearchButtonsComp.ChkNotSearch.Enabled = value;
				SearchGoiComp.Common.SearchButtonsComp.ChkNotSearch.Enabled = value;
			}
		}
		/// <summary>
		/// Stays null until the property setter runs.
		/// </summary>
		List<UtaIdItem> shiboriIDList_ = null;
		/// <summary>
		/// Hands one list instance to every search component. It must be non-null whenever
		/// ShiboriSearch is true, because updateTitle reads its Count.
		/// </summary>
		public List<UtaIdItem> ShiboriIDList
		{
			get
			{
				return shiboriIDList_;
			}
			set
			{
				shiboriIDList_ = value;
				SearchGoiComp.Common.ShiboriIDList = value;
				SearchKuComp.Common.ShiboriIDList = value;
				foreach (var v in utaComps_)
					v.Common.ShiboriIDList = value;
			}
		}
		/// <summary>
		/// Backing field for Instance.
		/// </summary>
		private static FormWakaMain _instance = null;
		/// <summary>
		/// Closing a modeless form disposes it, so a disposed instance is replaced with a new one.
		/// </summary>
		public static FormWakaMain Instance
		{
			get
			{
				if (_instance == null || _instance.IsDisposed)
					_instance = new FormWakaMain();
				return _instance;
			}
		}
		#endregion
		private System.Windows.Forms.TabPage tabPageRenku;
		private System.Windows.Forms.TabPage tabPageHito;
		private System.Windows.Forms.TabPage tabPageShutten;
		/// <summary>
		/// Paid-user tabs. They are appended after the five designer pages, so they sit at indices
		/// 5 to 7 and match entries 5 to 7 of getSearchMenuTable, which updateTitle relies on.
		/// Their Tags let setTabIndexFromTABID find them.
		/// </summary>
		private void addHaikuTab()
		{
			// These pages are created only here. For non-paid logins the three fields stay null
			// and tabControl1 keeps five pages.
			tabPageRenku = new System.Windows.Forms.TabPage();
			tabPageHito = new System.Windows.Forms.TabPage();
			tabPageShutten = new System.Windows.Forms.TabPage();
			//
			// tabPageRenku
			//
			tabPageRenku.Tag = TABID.TAB_RENKU;
			tabPageHito.Tag = TABID.TAB_HITO;
			tabPageShutten.Tag = TABID.TAB_BOOK;
			this.tabControl1.Controls.Add(this.tabPageRenku);
			this.tabControl1.Controls.Add(this.tabPageHito);
			this.tabControl1.Controls.Add(this.tabPageShutten);
			// RenkuComp has no Dock set in InitializeComponent, so it keeps its designer size of
			// 717 by 516 instead of filling the page like the other two components.
			this.tabPageRenku.Controls.Add(this.RenkuComp);
			this.tabPageRenku.Location = new System.Drawing.Point(4, 51);
			this.tabPageRenku.Name = "tabPageRenku";
			this.tabPageRenku.Size = new System.Drawing.Size(721, 507);
			// TabIndex is the keyboard focus order. The page's position in tabControl1 comes from
			// the Add order above.
			this.tabPageRenku.TabIndex = 5;
			this.tabPageRenku.Text = "連句検索(連歌・俳文)";
			this.tabPageRenku.UseVisualStyleBackColor = true;
			//
			// tabPageHito
			//
			this.tabPageHito.Controls.Add(this.SearchHitoComp);
			this.tabPageHito.Location = new System.Drawing.Point(4, 51);
			this.tabPageHito.Name = "tabPageHito";
			this.tabPageHito.Size = new System.Drawing.Size(721, 507);
			this.tabPageHito.TabIndex = 6;
			this.tabPageHito.Text = "作者別句検索(俳文)";
			this.tabPageHito.UseVisualStyleBackColor = true;
			//
			// tabPageShutten
			//
			this.tabPageShutten.Controls.Add(this.SearchBookComp);
			this.tabPageShutten.Location = new System.Drawing.Point(4, 51);
			this.tabPageShutten.Name = "tabPageShutten";
			this.tabPageShutten.Size = new System.Drawing.Size(721, 507);
			this.tabPageShutten.TabIndex = 7;
			this.tabPageShutten.Text = "出典別句検索(俳文)";
			this.tabPageShutten.UseVisualStyleBackColor = true;
		}
		/// <summary>
		/// Both arrays are filled by initUtaPage with nPages entries, and entry i of one belongs to
		/// entry i of the other.
		/// </summary>
		private KSSearchUtaComp[] utaComps_ = null;
		private System.Windows.Forms.TabPage[] utaTabPages_ = null;

		/// <summary>
		/// Any other search type maps to TAB_INVALID. No page carries that Tag, so selecting it only
		/// logs a missing tab.
		/// </summary>
		public static TABID getTabIDFromSearchType(SEARCHTYPE searchType)
		{
			// For example, SEARCHTYPE.goi gives TAB_GOI, which the constructor puts on tabPageGoi.
			switch (searchType)
			{
				case SEARCHTYPE.ku: return TABID.TAB_KU;
				case SEARCHTYPE.goi: return TABID.TAB_GOI;
				case SEARCHTYPE.utaban: return TABID.TAB_UTABAN;
			}
			return TABID.TAB_INVALID;
		}
        /// <summary>
        /// Created lazily by getFormSearch, never in the constructor.
        /// </summary>
        private FormSearchList frmSearch_ = null;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPageGoi;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem ファイルFToolStripMenuItem;
        private System.Windows.Forms.TabPage tabPageKaidai;
        private System.Windows.Forms.TabPage tabPageUtaban;
        private System.Windows.Forms.ToolStripMenuItem backMenuItem;
        private System.Windows.Forms.ToolStripMenuItem kashuListMenuItem;
        private System.Windows.Forms.ToolStripMenuItem kaidaiListMenuItem;
        private System.Windows.Forms.ToolStripMenuItem kuSearchMenuItem;
        private System.Windows.Forms.ToolStripMenuItem goiSearchMenuItem;
        private System.Windows.Forms.ToolStripMenuItem utabanSearchMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
		private System.Windows.Forms.TabPage tabPageKashu;
        private WakaKashuListComp ListCompKashu;
        private System.Windows.Forms.TabPage tabPageKu;
        private WakaSearchKuComp SearchKuComp;
        private WakaKashuListComp ListCompKaidai;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel StatusStripLabel;
        private KSSearchGoiComp SearchGoiComp;
		private KSUtaTabControl ksUtaTabControl1;
        private W2SearchHitoComp SearchHitoComp;
        private W2SearchBookComp SearchBookComp;
        private WakaFrameRenku RenkuComp;
		private System.Windows.Forms.TabPage tabUtadaiSearch;
 
		/// <summary>
		/// Builds one sub-tab per collection inside the poem-number tab. pageTitle and tblAppType
		/// are read by the same index, so both must hold nPages entries in the same order.
		/// </summary>
		private void initUtaPage()
		{
			// Must equal the length of both tables below, or the loop reads past their end.
			int nPages = 4;
			string[] pageTitle = new string[] { "国歌大観", "私家集大成", "歌書集成", "連歌大観" };
			AppType[] tblAppType = new AppType[]
			{
				AppType.kota,// 国歌大観
				AppType.kosi,// 私家集大観
				AppType.kshu,// 歌書集成
				AppType.renga,// 連歌大観
			};
			WakaKankyo kankyo = WakaKankyoUtil.get();
			kankyo.addLog("formwaka","inituta pages=" + nPages.ToString());
			utaTabPages_ = new System.Windows.Forms.TabPage[nPages];
			utaComps_ = new KSSearchUtaComp[nPages];
			for (int i = 0; i < nPages; i++)
			{
				utaTabPages_[i] = new System.Windows.Forms.TabPage();
				System.Windows.Forms.TabPage tp = utaTabPages_[i];
				utaComps_[i] = new KSSearchUtaComp();
				KSSearchUtaComp c = utaComps_[i];
				// Pages are added in loop order, so sub-tab i shows pageTitle[i] and hosts the
				// component for tblAppType[i].
				this.ksUtaTabControl1.Controls.Add(tp);
				tp.Controls.Add(c);
				tp.Location = new System.Drawing.Point(4, 29);
				tp.Margin = new System.Windows.Forms.Padding(0);
				tp.Name = "tabPageUta" + i.ToString();
				tp.Size = new System.Drawing.Size(713, 496);
				tp.TabIndex = 0;
				tp.Text = pageTitle[i];
				tp.UseVisualStyleBackColor = true;
				tp.Visible = false;

				// This first assignment runs before the component's events are wired in the loop
				// below.
				c.AppType = tblAppType[i];
				c.Dock = System.Windows.Forms.DockStyle.Fill;
				c.Font = new System.Drawing.Font("ＭＳ 明朝", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
				c.Location = new System.Drawing.Point(0, 0);
				c.Margin = new System.Windows.Forms.Padding(0);
				c.Name = "SearchUtaKotaComp" + i.ToString();
				c.Size = new System.Drawing.Size(713, 496);
				c.TabIndex = 0;
				// Starts each poem-number component with a total of zero.
				c.TotalEdit = 0;
			}
			// Handlers are attached in a separate pass after all pages exist, so each component
			// raises events into this form only once fully placed.
			foreach (var comp in utaComps_)
			{
				comp.Common.MessageStartedSearch += new OnMessageStartedSearch(this.FormMain_MessageStartedSearch);
				comp.Common.MessageFinishedSearch+=new OnMessageFinishedSearch(this.FormMain_MessageFinishedSearch);
				// Assigning the property to itself runs its setter a second time, now after the
				// handlers above are attached. Deleting it as a no-op skips that second run.
				comp.AppType = comp.AppType; // set kash LinkListBox
				// Every poem-number component shares the one close handler that closes this form.
				comp.eventCloseForm += new OnCloseForm(this.FormMain_CloseForm);
			}
			kankyo.addLog("formwaka","inituta z");
		}

		private void FormMain_Load(object sender, EventArgs e)
		{
			// Replaces the designer texts on form load. For example, the commentary tab's "
			// 解題・解説一覧 " becomes "解題一覧".
			tabPageKashu.Text = "作品一覧";
			tabPageKaidai.Text = "解題一覧";
			tabPageUtaban.Text = "歌集・歌番号検索";
		}
		/// <summary>
		/// initUtaPage must run before the init loop below, which walks utaComps_. SearchUtadaiComp
		/// stays null unless AddUtadaiComp has run, hence its null checks.
		/// </summary>
		public async Task initComp()
		{
			WakaKankyo knk = WakaKankyoUtil.get();
			// 選択した歌集に対して歌を検索する機能
			initUtaPage();
			// The paid pages must exist before the paid components are initialized below and
			// before Show selects a tab.
			if (knk.LoginType == LOGINTYPE.LOGINTYPE_CHARGE)
				addHaikuTab();
	
			// Each search component receives the login type so it can adapt to the login.
			SearchGoiComp.init(knk.LoginType);
			if (SearchUtadaiComp != null)
				SearchUtadaiComp.init(knk.LoginType);
			SearchKuComp.init(knk.LoginType);
			foreach (var comp in utaComps_)
				comp.init(knk.LoginType);
			ListCompKashu.ListType = HonbunType.kashu;
			ListCompKaidai.ListType = HonbunType.kaidai;
			// The two list loads run one after the other, not in parallel, and initComp finishes
			// only when both are done.
			await ListCompKashu.init();
			await ListCompKaidai.init();
			// Each paid component gets init with the login type first and then the parameterless
			// init.
			if (knk.LoginType == LOGINTYPE.LOGINTYPE_CHARGE)
			{
				RenkuComp.init(knk.LoginType );
				SearchHitoComp.init(knk.LoginType);
				SearchBookComp.init(knk.LoginType);
				SearchHitoComp.init();
				SearchBookComp.init();
			}
		}
		/// <summary>
		/// readReg runs first so the restored component state is in place before the title and menu
		/// checks are recomputed from the current SelectedIndex.
		/// </summary>
		public void initReg()
		{
			readReg();
			updateTitle();
			updateMenuCheck();
		}
		/// <summary>
		/// Components must be initialized before settings are read, because readReg reaches into
		/// components that initComp prepares.
		/// </summary>
		private async Task init()
		{
			WakaKankyo knk = WakaKankyoUtil.get();
			knk.addLog("frm_waka", "wakaload type=" + knk.LoginType.ToString());
			await initComp();
			initReg();
		}
        /// <summary>
        /// The paid tabs are added during init, so the tab is selected only afterwards. A paid-only
        /// TABID requested earlier would not be found.
        /// </summary>
        public async Task Show(System.Windows.Forms.Form parent, TABID tabid,IniGroup predata)
        {
			// Stored first so that showParentForm can return to this form's parent even if a later
			// step fails.
			parentForm_ = parent;
            await init();
			// Selecting a tab raises SelectedIndexChanged, which updates the menu checks and may
			// reassign or close the search-list window.
			setTabIndexFromTABID(tabid);
            // 現在のフォームを表示する
            this.Visible = true;
			// Preset data is applied after the tab is selected and the form is visible, and only
			// when a caller supplies it.
			if (predata != null)
			{
				setPreData(tabid,predata);
			}
        }

		/// <summary>
		/// Only the verse and vocabulary tabs take preset reading data. Other tab IDs ignore it.
		/// </summary>
		private void setPreData(TABID tabid, IniGroup predata)
		{
			switch (tabid)
			{
				case TABID.TAB_KU:
					SearchKuComp.Common.YomiComp.YomiLstLst.setValueFromIniGroup(predata);
					break;
				case TABID.TAB_GOI:
					SearchGoiComp.Common.YomiComp.YomiLstLst.setValueFromIniGroup(predata);
					break;
			}
		}

		/// <summary>
		/// When true, showParentForm returns at once, so nothing is saved and the parent is not
		/// shown.
		/// </summary>
		private bool bExit_ = false;

		/// <summary>
		/// Container created by InitializeComponent and disposed in Dispose.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// The five designer pages get their TABID tags here, and the paid tabs get theirs in
		/// addHaikuTab. Event wiring for the paid components is likewise limited to paid logins.
		/// </summary>
		public FormWakaMain()
		{
			// Must run first, because every line below uses controls that it creates.
			InitializeComponent();
			this.tabPageKashu.Tag = TABID.TAB_KASHU;
			this.tabPageKaidai.Tag = TABID.TAB_KAIDAI;
			this.tabPageUtaban.Tag = TABID.TAB_UTABAN;
			this.tabPageKu.Tag = TABID.TAB_KU;
			this.tabPageGoi.Tag = TABID.TAB_GOI;

			this.tabPageGoi.Enabled = true;
			// The verse and vocabulary components share one set of handlers for status messages
			// and closing.
			this.SearchKuComp.Common.EventYomiEmpty += new OnEventYomiEmpty(this.FormMain_EventYomiEmpty);
			this.SearchKuComp.Common.MessageStartedSearch += new OnMessageStartedSearch(this.FormMain_MessageStartedSearch);
			this.SearchKuComp.Common.MessageFinishedSearch += new OnMessageFinishedSearch(this.FormMain_MessageFinishedSearch);
			this.SearchKuComp.Common.SearchButtonsComp.eventCloseForm += new OnCloseForm(this.FormMain_CloseForm);
			this.SearchGoiComp.Common.EventYomiEmpty += new OnEventYomiEmpty(this.FormMain_EventYomiEmpty);
			this.SearchGoiComp.Common.MessageStartedSearch += new OnMessageStartedSearch(this.FormMain_MessageStartedSearch);
			this.SearchGoiComp.Common.MessageFinishedSearch += new OnMessageFinishedSearch(this.FormMain_MessageFinishedSearch);
			this.SearchGoiComp.Common.SearchButtonsComp.eventCloseForm += new OnCloseForm(this.FormMain_CloseForm);

			this.ListCompKashu.eventCloseForm += new OnCloseForm(this.FormMain_CloseForm);
			this.ListCompKaidai.eventCloseForm += new OnCloseForm(this.FormMain_CloseForm);

			// メニュー項目のタグにインデックスをセット
			for (int i = 0; i < MenuTbl.Length; i++)
			{
				MenuTbl[i].Tag = i;
				MenuTbl[i].Click += new System.EventHandler(this.tabMenuItem_Click);
			}
			WakaKankyo kankyo = WakaKankyoUtil.get();
			// The paid components are created for every login, but their handlers are attached
			// only when the login type is read as LOGINTYPE_CHARGE at construction time.
			if (kankyo.LoginType == LOGINTYPE.LOGINTYPE_CHARGE)
			{
				this.SearchHitoComp.eventCloseForm += new OnCloseForm(this.FormMain_CloseForm);
				this.SearchBookComp.eventCloseForm += new OnCloseForm(this.FormMain_CloseForm);
				this.RenkuComp.Common.MessageStartedSearch += new OnMessageStartedSearch(this.FormMain_MessageStartedSearch);
				this.RenkuComp.Common.MessageFinishedSearch += new OnMessageFinishedSearch(this.FormMain_MessageFinishedSearch);
				this.RenkuComp.Common.SearchButtonsComp.eventCloseForm += new OnCloseForm(this.FormMain_CloseForm);
			}
		}

		private void AddUtadaiComp()
		{
			// 
			// SearchUtadaiComp
			// 
			this.SearchUtadaiComp = new KSSearchUtadaiComp();
			KSSearchUtadaiComp c = SearchUtadaiComp;
			c.Dock = System.Windows.Forms.DockStyle.Fill;
			c.Font = new System.Drawing.Font("ＭＳ Ｐ明朝", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			c.Margin = new System.Windows.Forms.Padding(0);
			c.Name = "SearchUtadaiComp";
			c.Common.EventYomiEmpty += new OnEventYomiEmpty(this.FormMain_EventYomiEmpty);
			c.Common.MessageStartedSearch += new OnMessageStartedSearch(this.FormMain_MessageStartedSearch);
			c.Common.MessageFinishedSearch += new OnMessageFinishedSearch(this.FormMain_MessageFinishedSearch);
			c.Common.SearchButtonsComp.eventCloseForm += new OnCloseForm(this.FormMain_CloseForm);
			this.tabUtadaiSearch.Controls.Add(c);
			this.tabUtadaiSearch.Visible = true;
		}

		/// <summary>
		/// Builds a new array on every access, but always over the same five items. Their order
		/// must match the first five tab pages, because each item's Tag is used as the tab index.
		/// </summary>
		ToolStripMenuItem[] MenuTbl{ get{return new ToolStripMenuItem[]{kashuListMenuItem,kaidaiListMenuItem,kuSearchMenuItem,goiSearchMenuItem,utabanSearchMenuItem}; }}

		/// <summary>
		/// Selects the first page whose Tag equals tabid. A page with a null Tag makes the unboxing
		/// cast throw. That exception is caught and printed, and the selection stays as it was.
		/// </summary>
		public void setTabIndexFromTABID(TABID tabid)
		{
			// Any exception during the scan, such as an unboxing failure, ends up in the catch
			// below.
			try
			{
				WakaKankyo knk = WakaKankyoUtil.get();
				knk.addLog("frm_waka", "settabindex tab.count=" + tabControl1.TabPages.Count.ToString() + " tabid=" + tabid.ToString());
				bool bFound = false;
				for (int i = 0; i < tabControl1.TabPages.Count; i++)
				{
					var ctl = tabControl1.TabPages[i];
					// The null-conditional keeps the log line from throwing on a null Tag, while
					// the cast on the next line does not have that guard.
					knk.addLog("frm_waka", "settabindex #" + i.ToString() + " page.tag=" + ctl.Tag?.ToString());
					if ((TABID)ctl.Tag == tabid)
					{
						tabControl1.SelectedIndex = i;
						bFound = true;
						break;
					}
				}
				// With a non-paid login there are five pages, so asking for TAB_RENKU checks all
				// five, finds no match and logs this error.
				if (!bFound)
				{
					knk.addLog(
						"frm_waka",
						"settabindex ERR TABがない tabid" + tabid.ToString()
					);
				}
			}
			catch (Exception ex)
			{
				// Written to the console, not to the application log used above.
				Console.WriteLine("formwakamain settab err tabid={0} msg={1}", tabid, ex.Message);
			}
		}

		/// <summary>
		/// Base for every settings key. Subkeys are appended to it, so verse-search settings go
		/// under RegMain plus \SearckKU.
		/// </summary>
		private string RegMain { get { return WTLogin.RegMain + @"\FORMMAIN"; } }
		private void FormMain_CloseForm(object sender, EventArgs e)
		{
			// Closing raises FormClosed, which leads to showParentForm.
			this.Close();
		}

		//Message event handler

		// result 取得開始時
		private void FormMain_MessageStartedSearch(object sender, System.EventArgs e)
		{
			// Shown in the status strip when any connected component starts fetching.
			StatusStripLabel.Text = "データを取得しています";
			// Update paints the strip at once instead of waiting for the message loop, so the text
			// appears even if the UI thread stays busy afterwards.
			statusStrip1.Update();
		}
		//Result プログレスバー
		private void FormMain_MessageProgressChanged(object sender, System.EventArgs e)
		{
			statusStrip1.Update();
		}
		// 再検索でデータを取得した時
		private void FormMain_MessageFinishedSearch(object sender, System.EventArgs e)
		{
			// Only the text changes here. ForeColor stays as last set, for example red after
			// FormMain_EventYomiEmpty.
			StatusStripLabel.Text = "データの取得を完了しました";
		}
		// 読みの設定が空だった
		private void FormMain_EventYomiEmpty(object sender, System.EventArgs e)
		{
			StatusStripLabel.Text = "検索項目を入力してください";
			StatusStripLabel.ForeColor = System.Drawing.Color.Red;
		}

		private void backMenuItem_Click(object sender, EventArgs e)
		{
			// Goes through the same FormClosed path as any other close.
			Close();
		}
		
		/// <summary>
		/// Skipped in narrowing mode, so a narrowing session neither loads nor, in writeReg, saves
		/// tab settings. The Renku key is used only for paid logins.
		/// </summary>
		private void readReg()
		{
			// Reads the current flag, so the check must see the mode already set before initReg
			// runs.
			if (ShiboriSearch)
				return;
			// 作品一覧のコンポーネント
			ListCompKashu.readReg(RegMain);
			ListCompKaidai.readReg(RegMain);
			SearchKuComp.readReg(RegMain + @"\SearckKU");//句検索
			SearchGoiComp.readReg(RegMain + @"\SearckGOI");//語彙検索
			if (SearchUtadaiComp != null)
			{
				SearchUtadaiComp.readReg(RegMain + @"\SearckUTADAI");//歌題検索
			}
			WakaKankyo knk = WakaKankyoUtil.get();
			// Only paid logins get RenkuComp handlers and pages, so only they load its settings.
			if (knk.LoginType == LOGINTYPE.LOGINTYPE_CHARGE)
			{
				RenkuComp.readReg(RegMain + @"\Renku");//連歌検索
			}
		}
		// コンポーネントを閉じる時にレジストリに読み込んだ時の設定値を保存する
		private void writeReg()
		{
			// Mirrors readReg: the same components and conditions, but saving instead of loading.
			if (ShiboriSearch)
				return;
			// 作品一覧のコンポーネント
			ListCompKashu.writeReg(RegMain);
			ListCompKaidai.writeReg(RegMain);
			SearchKuComp.writeReg(RegMain + @"\SearckKU");//句検索
			// Windows registry key names are case-insensitive, so this writes the same key that
			// readReg opens as SearckGOI.
			SearchGoiComp.writeReg(RegMain + @"\SearckGoi");//語彙検索
			if (SearchUtadaiComp != null)
			{
				SearchUtadaiComp.writeReg(RegMain + @"\SearckUTADAI");//歌題検索
			}
			WakaKankyo knk = WakaKankyoUtil.get();
			if (knk.LoginType == LOGINTYPE.LOGINTYPE_CHARGE)
			{
				RenkuComp.writeReg(RegMain + @"\Renku");//連歌検索
			}
		}

		/// <summary>
		/// One entry of the title table, pairing a tab index with its menu title.
		/// </summary>
		struct SearchMenuItem
		{
			public SearchMenuItem(int i, string t) { index = i; title = t; }
			public int index;
			public string title;
		};
		/// <summary>
		/// Each index equals a tab position in tabControl1. Entries 5 to 7 exist as tabs only for
		/// paid users.
		/// </summary>
		private List<SearchMenuItem> getSearchMenuTable()
		{
			// Rebuilt on each call. The order of entries does not matter, since lookups match on
			// index.
			List<SearchMenuItem> tbl = new List<SearchMenuItem>();
			tbl.Add(new SearchMenuItem(0, "作品一覧"));
			tbl.Add(new SearchMenuItem(1, "解題一覧"));
			tbl.Add(new SearchMenuItem(2, "句検索"));
			tbl.Add(new SearchMenuItem(3, "語彙検索"));
			tbl.Add(new SearchMenuItem(4, "歌集・歌番号検索(和歌)"));
			tbl.Add(new SearchMenuItem(5, "連句検索(連歌・俳文)"));
			tbl.Add(new SearchMenuItem(6, "作者別句検索(俳文)"));
			tbl.Add(new SearchMenuItem(7, "出典別句検索(俳文)"));
			return tbl;
		}

		/// <summary>
		/// Throws when no entry matches, for example when SelectedIndex is -1 because no tab is
		/// selected.
		/// </summary>
		private string getSearchMenuTitle(int index)
		{
			// Linear scan. For index 3 it returns 語彙検索.
			foreach (var v in getSearchMenuTable())
				if (v.index == index)
					return v.title;
			throw new Exception(string.Format("インデックスがありません(getMenuTtle)\nIndex={0}", index));
		}

		private void updateTitle()
		{
			// With 120 IDs in narrowing mode, the title ends in 絞り込み(120件の検索結果に対して).
			this.Text = KSAppUtil.getTitle(getSearchMenuTitle(tabControl1.SelectedIndex));
			if (ShiboriSearch)
				this.Text += "絞り込み(" + ShiboriIDList.Count.ToString() + "件の検索結果に対して)";
		}
		/// <summary>
		/// Only the first five tabs have menu items, so nothing is checked on tabs 5 to 7.
		/// </summary>
		private void updateMenuCheck()
		{
			// MenuTbl builds a new five-item array on every access, including each use inside this
			// loop.
			for (int i = 0; i < MenuTbl.Length; i++)
			{
				bool bChecked = false;
				if (tabControl1.SelectedIndex == i)
				{
					bChecked = true;
				}
				MenuTbl[i].Checked = bChecked;
			}
		}
		private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
		{
			updateMenuCheck();
			// Only the two list tabs feed the search-list window. Switching to any other tab
			// closes that window if it is showing.
			switch (tabControl1.SelectedIndex)
			{
				case 0:
					getFormSearch().LinkListBox = ListCompKashu.GetCurrentListBox();
					break;
				case 1:
					getFormSearch().LinkListBox = ListCompKaidai.GetCurrentListBox();
					break;
				default:
					// getFormSearch creates the window if none exists, even when the code only
					// needs to test Visible.
					if (getFormSearch().Visible)
					{
						getFormSearch().Close();
					}
					break;
			}
		}

		private FormSearchList getFormSearch()
		{
			// Only a null check decides whether to create a new window.
			if (frmSearch_ == null)
				frmSearch_ = new FormSearchList();
			return frmSearch_;
		}
		private void ListCompKashu_Load(object sender, EventArgs e)
		{
		}

		private void tabMenuItem_Click(object sender, EventArgs e)
		{
			// Tag holds the boxed tab index set in the constructor.
			tabControl1.SelectedIndex = (int)((ToolStripMenuItem)sender).Tag;
		}

		private void FormWakaMain_FormClosed(object sender, FormClosedEventArgs e)
		{
			// Runs after every close, whether from a menu item, a component's close event or the
			// window frame.
			showParentForm();
		}

		/// <summary>
		/// In narrowing mode the form is only hidden, and settings are not saved. Otherwise the
		/// lists are deselected before writeReg, and control returns to the parent given to Show,
		/// so Show must have been called first.
		/// </summary>
		private void showParentForm()
		{
			if (bExit_)
				return;
			if (ShiboriSearch)
			{
				// Hiding keeps the form undisposed, so Instance returns this same form next time.
				this.Hide();
			}
			else
			{
				// Both lists are cleared before their settings are saved by writeReg.
				ListCompKashu.DeselectAllList();
				ListCompKaidai.DeselectAllList();
				writeReg();
				// Any value still in parentForm_ is used, so Show must have been called on this
				// instance first.
				parentForm_.Show();
				parentForm_.BringToFront();
			}
		}

		/// <summary>
		/// リソースを解放します。
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// components is disposed only on an explicit dispose, not when called from a
			// finalizer.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			// The base Form disposes the child controls.
			base.Dispose(disposing);
		}

		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormWakaMain));
			this.tabControl1 = new System.Windows.Forms.TabControl();
			this.tabPageKashu = new System.Windows.Forms.TabPage();
			this.tabPageKaidai = new System.Windows.Forms.TabPage();
			this.tabPageKu = new System.Windows.Forms.TabPage();
			this.tabPageGoi = new System.Windows.Forms.TabPage();
			this.tabPageUtaban = new System.Windows.Forms.TabPage();
			this.tabUtadaiSearch = new System.Windows.Forms.TabPage();
			this.menuStrip1 = new System.Windows.Forms.MenuStrip();
			this.ファイルFToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.kashuListMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.kaidaiListMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.kuSearchMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.goiSearchMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.utabanSearchMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.backMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.statusStrip1 = new System.Windows.Forms.StatusStrip();
			this.StatusStripLabel = new System.Windows.Forms.ToolStripStatusLabel();
			this.ListCompKashu = new WakaKashuListComp();
			this.ListCompKaidai = new WakaKashuListComp();
			this.SearchKuComp = new WakaSearchKuComp();
			this.SearchGoiComp = new KSSearchGoiComp();
			this.ksUtaTabControl1 = new KSUtaTabControl(this.components);
			this.RenkuComp = new WakaFrameRenku();
			this.SearchHitoComp = new W2SearchHitoComp();
			this.SearchBookComp = new W2SearchBookComp();
			this.tabControl1.SuspendLayout();
			this.tabPageKashu.SuspendLayout();
			this.tabPageKaidai.SuspendLayout();
			this.tabPageKu.SuspendLayout();
			this.tabPageGoi.SuspendLayout();
			this.tabPageUtaban.SuspendLayout();
			this.menuStrip1.SuspendLayout();
			this.statusStrip1.SuspendLayout();
			this.SuspendLayout();
			// 
			// tabControl1
			// 
			this.tabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.tabControl1.Appearance = System.Windows.Forms.TabAppearance.FlatButtons;
			this.tabControl1.Controls.Add(this.tabPageKashu);
			this.tabControl1.Controls.Add(this.tabPageKaidai);
			this.tabControl1.Controls.Add(this.tabPageKu);
			this.tabControl1.Controls.Add(this.tabPageGoi);
			this.tabControl1.Controls.Add(this.tabPageUtaban);
			this.tabControl1.Font = new System.Drawing.Font("ＭＳ Ｐ明朝", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.tabControl1.Location = new System.Drawing.Point(0, 23);
			this.tabControl1.Margin = new System.Windows.Forms.Padding(0);
			this.tabControl1.Multiline = true;
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.SelectedIndex = 0;
			this.tabControl1.Size = new System.Drawing.Size(729, 578);
			this.tabControl1.TabIndex = 0;
			this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged);
			// 
			// tabPageKashu
			// 
			this.tabPageKashu.Controls.Add(this.ListCompKashu);
			this.tabPageKashu.Location = new System.Drawing.Point(4, 26);
			this.tabPageKashu.Name = "tabPageKashu";
			this.tabPageKashu.Size = new System.Drawing.Size(721, 548);
			this.tabPageKashu.TabIndex = 3;
			this.tabPageKashu.Text = "作品一覧";
			this.tabPageKashu.UseVisualStyleBackColor = true;
			// 
			// tabPageKaidai
			// 
			this.tabPageKaidai.Controls.Add(this.ListCompKaidai);
			this.tabPageKaidai.Location = new System.Drawing.Point(4, 26);
			this.tabPageKaidai.Name = "tabPageKaidai";
			this.tabPageKaidai.Size = new System.Drawing.Size(721, 546);
			this.tabPageKaidai.TabIndex = 4;
			this.tabPageKaidai.Text = " 解題・解説一覧 ";
			this.tabPageKaidai.UseVisualStyleBackColor = true;
			// 
			// tabPageKu
			// 
			this.tabPageKu.Controls.Add(this.SearchKuComp);
			this.tabPageKu.Location = new System.Drawing.Point(4, 26);
			this.tabPageKu.Name = "tabPageKu";
			this.tabPageKu.Padding = new System.Windows.Forms.Padding(1);
			this.tabPageKu.Size = new System.Drawing.Size(721, 546);
			this.tabPageKu.TabIndex = 0;
			this.tabPageKu.Text = "　句検索　";
			this.tabPageKu.UseVisualStyleBackColor = true;
			// 
			// tabPageGoi
			// 
			this.tabPageGoi.Controls.Add(this.SearchGoiComp);
			this.tabPageGoi.Location = new System.Drawing.Point(4, 26);
			this.tabPageGoi.Margin = new System.Windows.Forms.Padding(0);
			this.tabPageGoi.Name = "tabPageGoi";
			this.tabPageGoi.Size = new System.Drawing.Size(721, 546);
			this.tabPageGoi.TabIndex = 1;
			this.tabPageGoi.Text = "語彙検索";
			this.tabPageGoi.UseVisualStyleBackColor = true;
			// 
			// tabPageUtaban
			// 
			this.tabPageUtaban.Controls.Add(this.ksUtaTabControl1);
			this.tabPageUtaban.Location = new System.Drawing.Point(4, 26);
			this.tabPageUtaban.Margin = new System.Windows.Forms.Padding(0);
			this.tabPageUtaban.Name = "tabPageUtaban";
			this.tabPageUtaban.Size = new System.Drawing.Size(721, 546);
			this.tabPageUtaban.TabIndex = 2;
			this.tabPageUtaban.Text = "歌集・歌番号検索(和歌)";
			this.tabPageUtaban.UseVisualStyleBackColor = true;
			// 
			// ksUtaTabControl1
			// 
			this.ksUtaTabControl1.Appearance = System.Windows.Forms.TabAppearance.Buttons;
			this.ksUtaTabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ksUtaTabControl1.Font = new System.Drawing.Font("ＭＳ Ｐ明朝", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.ksUtaTabControl1.Location = new System.Drawing.Point(0, 0);
			this.ksUtaTabControl1.Margin = new System.Windows.Forms.Padding(0);
			this.ksUtaTabControl1.Name = "ksUtaTabControl1";
			this.ksUtaTabControl1.SelectedIndex = 0;
			this.ksUtaTabControl1.Size = new System.Drawing.Size(721, 546);
			this.ksUtaTabControl1.TabIndex = 0;
			// 
			// tabUtadaiSearch
			// 
			this.tabUtadaiSearch.Location = new System.Drawing.Point(4, 33);
			this.tabUtadaiSearch.Name = "tabUtadaiSearch";
			this.tabUtadaiSearch.Size = new System.Drawing.Size(721, 528);
			this.tabUtadaiSearch.TabIndex = 5;
			this.tabUtadaiSearch.Text = "歌題・歌枕・用語検索";
			this.tabUtadaiSearch.UseVisualStyleBackColor = true;
			// 
			// menuStrip1
			// 
			this.menuStrip1.ImageScalingSize = new System.Drawing.Size(24, 24);
			this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ファイルFToolStripMenuItem});
			this.menuStrip1.Location = new System.Drawing.Point(0, 0);
			this.menuStrip1.Name = "menuStrip1";
			this.menuStrip1.Size = new System.Drawing.Size(722, 24);
			this.menuStrip1.TabIndex = 1;
			this.menuStrip1.Text = "menuStrip1";
			// 
			// ファイルFToolStripMenuItem
			// 
			this.ファイルFToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.kashuListMenuItem,
            this.kaidaiListMenuItem,
            this.kuSearchMenuItem,
            this.goiSearchMenuItem,
            this.utabanSearchMenuItem,
            this.toolStripSeparator1,
            this.backMenuItem});
			this.ファイルFToolStripMenuItem.Font = new System.Drawing.Font("ＭＳ Ｐ明朝", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.ファイルFToolStripMenuItem.Name = "ファイルFToolStripMenuItem";
			this.ファイルFToolStripMenuItem.Size = new System.Drawing.Size(62, 20);
			this.ファイルFToolStripMenuItem.Text = "メイン(&M)";
			// 
			// kashuListMenuItem
			// 
			this.kashuListMenuItem.Name = "kashuListMenuItem";
			this.kashuListMenuItem.Size = new System.Drawing.Size(130, 22);
			this.kashuListMenuItem.Text = "歌集一覧";
			// 
			// kaidaiListMenuItem
			// 
			this.kaidaiListMenuItem.Name = "kaidaiListMenuItem";
			this.kaidaiListMenuItem.Size = new System.Drawing.Size(130, 22);
			this.kaidaiListMenuItem.Text = "解題一覧";
			// 
			// kuSearchMenuItem
			// 
			this.kuSearchMenuItem.Name = "kuSearchMenuItem";
			this.kuSearchMenuItem.Size = new System.Drawing.Size(130, 22);
			this.kuSearchMenuItem.Text = "句検索";
			// 
			// goiSearchMenuItem
			// 
			this.goiSearchMenuItem.Name = "goiSearchMenuItem";
			this.goiSearchMenuItem.Size = new System.Drawing.Size(130, 22);
			this.goiSearchMenuItem.Text = "語彙検索";
			// 
			// utabanSearchMenuItem
			// 
			this.utabanSearchMenuItem.Name = "utabanSearchMenuItem";
			this.utabanSearchMenuItem.Size = new System.Drawing.Size(130, 22);
			this.utabanSearchMenuItem.Text = "歌番号検索";
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new System.Drawing.Size(127, 6);
			// 
			// backMenuItem
			// 
			this.backMenuItem.Name = "backMenuItem";
			this.backMenuItem.Size = new System.Drawing.Size(130, 22);
			this.backMenuItem.Text = "戻る(&B)";
			this.backMenuItem.Click += new System.EventHandler(this.backMenuItem_Click);
			// 
			// statusStrip1
			// 
			this.statusStrip1.GripMargin = new System.Windows.Forms.Padding(0);
			this.statusStrip1.ImageScalingSize = new System.Drawing.Size(24, 24);
			this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.StatusStripLabel});
			this.statusStrip1.Location = new System.Drawing.Point(0, 601);
			this.statusStrip1.Name = "statusStrip1";
			this.statusStrip1.Size = new System.Drawing.Size(722, 22);
			this.statusStrip1.TabIndex = 2;
			this.statusStrip1.Text = "statusStrip1";
			// 
			// StatusStripLabel
			// 
			this.StatusStripLabel.Name = "StatusStripLabel";
			this.StatusStripLabel.Size = new System.Drawing.Size(0, 17);
			// 
			// ListCompKashu
			// 
			this.ListCompKashu.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ListCompKashu.Font = new System.Drawing.Font("ＭＳ Ｐ明朝", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.ListCompKashu.Location = new System.Drawing.Point(0, 0);
			this.ListCompKashu.Margin = new System.Windows.Forms.Padding(0);
			this.ListCompKashu.Name = "ListCompKashu";
			this.ListCompKashu.Size = new System.Drawing.Size(721, 548);
			this.ListCompKashu.TabIndex = 0;
			this.ListCompKashu.Load += new System.EventHandler(this.ListCompKashu_Load);
			// 
			// ListCompKaidai
			// 
			this.ListCompKaidai.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ListCompKaidai.Font = new System.Drawing.Font("ＭＳ Ｐ明朝", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.ListCompKaidai.ListType = waka.lib.Models.Constant.HonbunType.kaidai;
			this.ListCompKaidai.Location = new System.Drawing.Point(0, 0);
			this.ListCompKaidai.Margin = new System.Windows.Forms.Padding(0);
			this.ListCompKaidai.Name = "ListCompKaidai";
			this.ListCompKaidai.Size = new System.Drawing.Size(721, 546);
			this.ListCompKaidai.TabIndex = 0;
			// 
			// SearchKuComp
			// 
			this.SearchKuComp.Dock = System.Windows.Forms.DockStyle.Fill;
			this.SearchKuComp.Font = new System.Drawing.Font("ＭＳ Ｐ明朝", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.SearchKuComp.Location = new System.Drawing.Point(1, 1);
			this.SearchKuComp.Margin = new System.Windows.Forms.Padding(0);
			this.SearchKuComp.Name = "SearchKuComp";
			this.SearchKuComp.Size = new System.Drawing.Size(719, 544);
			this.SearchKuComp.TabIndex = 0;
			// 
			// SearchGoiComp
			// 
			this.SearchGoiComp.Dock = System.Windows.Forms.DockStyle.Fill;
			this.SearchGoiComp.Font = new System.Drawing.Font("ＭＳ Ｐ明朝", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.SearchGoiComp.Location = new System.Drawing.Point(0, 0);
			this.SearchGoiComp.Margin = new System.Windows.Forms.Padding(0);
			this.SearchGoiComp.Name = "SearchGoiComp";
			this.SearchGoiComp.Size = new System.Drawing.Size(721, 546);
			this.SearchGoiComp.TabIndex = 0;
			// 
			// RenkuComp
			// 
			this.RenkuComp.Font = new System.Drawing.Font("ＭＳ 明朝", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.RenkuComp.Location = new System.Drawing.Point(0, 0);
			this.RenkuComp.Name = "RenkuComp";
			this.RenkuComp.Size = new System.Drawing.Size(717, 516);
			this.RenkuComp.TabIndex = 0;
			// 
			// SearchHitoComp
			// 
			this.SearchHitoComp.Dock = System.Windows.Forms.DockStyle.Fill;
			this.SearchHitoComp.Font = new System.Drawing.Font("ＭＳ Ｐ明朝", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.SearchHitoComp.Location = new System.Drawing.Point(0, 0);
			this.SearchHitoComp.Name = "SearchHitoComp";
			this.SearchHitoComp.Size = new System.Drawing.Size(721, 507);
			this.SearchHitoComp.TabIndex = 0;
			// 
			// SearchBookComp
			// 
			this.SearchBookComp.Dock = System.Windows.Forms.DockStyle.Fill;
			this.SearchBookComp.Font = new System.Drawing.Font("ＭＳ Ｐ明朝", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.SearchBookComp.Location = new System.Drawing.Point(0, 0);
			this.SearchBookComp.Name = "SearchBookComp";
			this.SearchBookComp.Size = new System.Drawing.Size(721, 507);
			this.SearchBookComp.TabIndex = 0;
			// 
			// FormWakaMain
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(722, 623);
			this.Controls.Add(this.statusStrip1);
			this.Controls.Add(this.tabControl1);
			this.Controls.Add(this.menuStrip1);
			this.Font = new System.Drawing.Font("ＭＳ Ｐ明朝", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MinimumSize = new System.Drawing.Size(738, 643);
			this.Name = "FormWakaMain";
			this.Text = "Form1";
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FormWakaMain_FormClosed);
			this.Load += new System.EventHandler(this.FormMain_Load);
			this.tabControl1.ResumeLayout(false);
			this.tabPageKashu.ResumeLayout(false);
			this.tabPageKaidai.ResumeLayout(false);
			this.tabPageKu.ResumeLayout(false);
			this.tabPageGoi.ResumeLayout(false);
			this.tabPageUtaban.ResumeLayout(false);
			this.menuStrip1.ResumeLayout(false);
			this.menuStrip1.PerformLayout();
			this.statusStrip1.ResumeLayout(false);
			this.statusStrip1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

	}
}
