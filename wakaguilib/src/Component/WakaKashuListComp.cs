/*
 * A WinForms user control that shows one tab per source collection plus an "all" tab, fills each
 * tab's list from a KashuRepository when the tab is shown, and opens the selected items' text with
 * FormHonbun. init must be called once after construction: it builds the tabs, loads the selected
 * tab, and wires the tab, sort-order and font events. The tab caption is the shared key. TabTable
 * gives the page name, AppTypeTable gives the AppType stored in the page's Tag, and ListBoxTable
 * gives the list box name. A filled list is reused until a sort change clears every list. In HAIKU
 * mode the haiku tab holds four tree views instead of a list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using wakalib.login.Models;
using static wakalib.login.Models.WTLogin;
using static waka.lib.Models.Constant;
using wakalib.login;
using waka.lib.Models;
using waka.lib.Documents;
using waka.gui.lib.Form;
using System.Threading.Tasks;
using waka.lib.Repositories;
using waka.gui.lib.Models;
namespace waka.gui.lib.Component
{
    public class WakaKashuListComp : UserControl
    {
        public WakaKashuListComp()
        {
            InitializeComponent();
        }

        // ------------------------------------------------------
        // 操作

        // 初期化
        public async Task init()
        {
            // Tabs are added in a fixed order: the ordinary collections first, then the haiku tab
            // (only for SEIHIN logins), then the "すべて" tab last. The first load happens before the
            // haiku and all tabs exist, so it fills whichever ordinary tab is selected at that
            // point.
            WakaKankyo knk = WakaKankyoUtil.get();            
            // The same menu object is shown for the whole control. menuPopupEvent rebuilds its
            // items each time it opens, based on the list row under the mouse.
            this.ContextMenu = menu_;
            menu_.Popup += new System.EventHandler(this.menuPopupEvent);

            InitTabNormal(this.GetTabTable(TabTableType.全部俳句以外), true);
            await UpdateKashuListCurrentTabControl(false);
            if (knk.LoginType == LOGINTYPE.SEIHIN)
            {
                InitTabHaiku(this.GetTabTable(TabTableType.俳句のみ));
            }
            InitTabNormal(this.GetTabTable(TabTableType.全部のみ), true);
            setViewFontName();
            // Dispose removes this subscription again. An equal delegate built from the same
            // method removes it.
            WakaKankyoUtil.get().EventFontChange += new OnFontChange(EventFontChange);

            // Both radio buttons share one handler. A single click raises CheckedChanged on both
            // buttons, and the handler ignores the one being unchecked.
            rdoOrderKansu.CheckedChanged += new EventHandler(rdoOrderKansu_CheckedChanged);
            rdoOrderYear.CheckedChanged += new EventHandler(rdoOrderKansu_CheckedChanged);
            // This handler loads the newly shown tab's list. It runs in addition to
            // tabControl1_SelectedIndexChanged, which the designer wires.
            tabControl1.SelectedIndexChanged += this.WakaKashuCompSelectedIndexChanged;
        }

        /// <summary>
        /// async void, so exceptions from the load are not returned to the caller. Loading is
        /// skipped if the list already has items.
        /// </summary>
        private async void WakaKashuCompSelectedIndexChanged(object sender, EventArgs e)
        {
            await this.UpdateKashuListCurrentTabControl(false);
        }
        /// <summary>
        /// 普通表示するリストボックスを作成する。
        /// </summary>
        /// <param name="tabTable">TAB名 => TABNAME</param>
        /// <param name="isListBoxCreate"></param>
        private void InitTabNormal(Dictionary<string, string> tabTable, bool isListBoxCreate = true)
        {
            foreach (var pair in tabTable)
            {
                TabPage tabPage1 = new TabPage();
                tabPage1.Location = new System.Drawing.Point(4, 26);
                tabPage1.Margin = new System.Windows.Forms.Padding(0);
                tabPage1.Name = pair.Value;
                tabPage1.Size = new System.Drawing.Size(536, 406);
                tabPage1.Text = pair.Key;
                tabPage1.UseVisualStyleBackColor = true;
                tabPage1.Tag = AppTypeTable[pair.Key];
                tabControl1.Controls.Add(tabPage1);
                tabPage1.TabIndex = 0;
                if (isListBoxCreate)
                {
                    ListBox lstBox = new ListBox();
                    lstBox.CausesValidation = false;
                    lstBox.Dock = System.Windows.Forms.DockStyle.Fill;
                    // Only the size of this font lasts. setViewFontName later replaces the face
                    // with the configured font name and keeps 11.25.
                    lstBox.Font = new System.Drawing.Font("ＭＳ 明朝", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
                    lstBox.FormattingEnabled = true;
                    lstBox.ItemHeight = 15;
                    lstBox.Location = new System.Drawing.Point(0, 0);
                    lstBox.Margin = new System.Windows.Forms.Padding(0);
                    // This name must match ListBoxTable, because GetCurrentListBox,
                    // setViewFontName and DeselectAllList find the list by it.
                    lstBox.Name = ListBoxTable[pair.Key];
                    lstBox.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
                    lstBox.Size = new System.Drawing.Size(536, 394);
                    lstBox.TabIndex = 15;
                    lstBox.DoubleClick += new System.EventHandler(this.lstKashu_DoubleClick);
                    tabPage1.Controls.Add(lstBox);
                }
            }
        }

        private enum TabTableType
        {
            全部以外,
            全部俳句以外,
            俳句のみ,
            全部のみ,
            全部,
        }

        /// <summary>
        /// Filters the static TabTable by caption. For example, 全部俳句以外 keeps 国歌大観, 私家集大成, 歌書集成 and
        /// 連歌大観, while 俳句のみ and 全部のみ each yield a single entry. Any other value returns the shared
        /// static dictionary itself, not a copy.
        /// </summary>
        private Dictionary<string, string> GetTabTable(TabTableType tableType)
        {
            if (tableType == TabTableType.全部以外)
            {
                return TabTable
                    .Where(m => m.Key != "すべて")
                    .ToDictionary(p => p.Key, p => p.Value);
            }
            else if (tableType == TabTableType.全部俳句以外)
            {
                return TabTable
                    .Where(m => m.Key != "すべて" && m.Key != "俳文学大系")
                    .ToDictionary(p => p.Key, p => p.Value);

            }
            else if (tableType == TabTableType.俳句のみ)
            {
                return TabTable
                    .Where(m => m.Key == "俳文学大系")
                    .ToDictionary(p => p.Key, p => p.Value);                

            }
            else if (tableType == TabTableType.全部のみ)
            {
                return TabTable
                    .Where(m => m.Key == "すべて")
                    .ToDictionary(p => p.Key, p => p.Value);
            }
            else 
            {
                return TabTable;
            }            
        }

        /// <summary>
        /// Set by ReadHaikuTree so the trees are filled only once per control.
        /// </summary>
        private bool _isHaikuTreeRead = false;
        /// <summary>
        /// One tree list per haiku tree tab, added in tab order by ReadHaikuTree.
        /// </summary>
        private List<W2HaikuTreeList> haikuTreeLists_ = new List<W2HaikuTreeList>();
        /// <summary>
        /// Prefix of the tree view names. Index 0 to 3 is appended, giving treeHaiku0 to
        /// treeHaiku3.
        /// </summary>
        private const string NAME_HAIKUTREE = "treeHaiku";
        private string[] TabTitleTable = new string[] { "国歌大観", "私家集大成", "歌書集成", "連歌大観" };


        // 普通に項目を作成します。


        /// <summary>
        /// 春夏秋冬タブを作成する。
        /// </summary>
        private void InitTabHaiku(Dictionary<string, string> tabTable)
        {
            // ListType must be set before init, because it decides here whether the haiku tab gets
            // a list or trees. For a value other than NORMAL or HAIKU, no haiku page is created at
            // all.
            if (ListType == HonbunType.NORMAL)
            {
                // まずプロパティ：リストアイテム種類を参照し
                //「全文」の場合は通常と同じにしてしまう。
                InitTabNormal(tabTable, true);
                return;
            }
            if (ListType == HonbunType.HAIKU)
            {
                // 俳句等の場合はこちらをつくります。
                InitTabNormal(tabTable, false);
                InitTabControlKashu();
                AddTabHaikuTree();
                return;
            }
        }

        /// <summary>
        /// Expects the page named TabPageHaiku to exist already, which InitTabNormal creates. The
        /// nested tab control named tabHaiku is what AddTabHaikuTree and getCurrentHaikuTreeView
        /// look up.
        /// </summary>
        private void InitTabControlKashu()
        {
            TabPage haikuPage = this.tabControl1.TabPages["TabPageHaiku"];
            TabControl tabcontrol = new TabControl();
            tabcontrol.Alignment = TabAlignment.Bottom;
            tabcontrol.Dock = DockStyle.Fill;
            tabcontrol.Location = new System.Drawing.Point(3, 3);
            tabcontrol.Margin = new Padding(0);
            tabcontrol.Multiline = true;
            tabcontrol.Name = "tabHaiku";
            tabcontrol.Padding = new System.Drawing.Point(0, 0);
            tabcontrol.SelectedIndex = 0;
            tabcontrol.Size = new System.Drawing.Size(530, 400);
            tabcontrol.TabIndex = 0;
            haikuPage.Controls.Add(tabcontrol);

        }
        /// <summary>
        /// Runs when the haiku tab is shown in HAIKU mode. The flag is set before the loop, so a
        /// read that throws part way is not retried.
        /// </summary>
        void ReadHaikuTree()
        {
            if (_isHaikuTreeRead == true)
            {

            }
            else
            {
                _isHaikuTreeRead = true;
                string[] baseFile = new string[] { "TREETOSH","TREEYOMI", "TREEYEAR", "TREEJANR" };
                // Tab number n pairs baseFile[n], lowercased, with the tree view treeHaiku{n}.
                // Those views must already exist from AddTabHaikuTree, otherwise indexing the
                // empty Find result throws.
                for (int tabno = 0; tabno < 4; tabno++)
                {
                    W2HaikuUtil haiku = new W2HaikuUtil(WakaKankyoUtil.get().Log);
                    W2HaikuTreeList treeList = new W2HaikuTreeList();
                    haikuTreeLists_.Add(treeList);
                    haiku.CreateHaikuTreeFromShiboriType(baseFile[tabno].ToLower(), true, ref treeList);
                    string nameTree = string.Format("{0}{1}", NAME_HAIKUTREE, tabno);
                    TreeView treeView = (TreeView)(this.Controls.Find(nameTree, true))[0];
                    haiku.viewTreeFromHaikuTreeList(treeList, treeView);
                }
            }
        }

        private async void treeViewHaiku_DoubleClick(object sender, EventArgs e)
        {
            await this.viewHonbunSelectedItemFromHaikuTree();
        }

        /// <summary>
        /// Adds four tree pages to the nested tabHaiku control, one per ordering in TextTable.
        /// Their indexes 0 to 3 match both the tree names and the order of baseFile in
        /// ReadHaikuTree.
        /// </summary>
        private void AddTabHaikuTree()
        {
            TabPage haikuPage = this.tabControl1.TabPages["TabPageHaiku"];
            string[] TextTable = new string[] { "書籍巻数順","五十音順", "成立年順", "分類別" };
            for (int cnt = 0; cnt < 4; cnt++)
            {
                TabPage tabPage = new TabPage();
                tabPage.Dock = System.Windows.Forms.DockStyle.Fill;
                tabPage.Name = string.Format("tabPageHaiku{0}", cnt);
                tabPage.Text = TextTable[cnt];
                TreeView treeView = new TreeView();
                treeView.Dock = System.Windows.Forms.DockStyle.Fill;
                treeView.Location = new System.Drawing.Point(0, 0);
                treeView.Name = string.Format("{0}{1}",NAME_HAIKUTREE ,cnt);
                treeView.Size = new System.Drawing.Size(502, 392);
                treeView.TabIndex = 0;
                treeView.DoubleClick += new System.EventHandler(this.treeViewHaiku_DoubleClick);
                tabPage.Controls.Add(treeView);

                Control haikuTabs = haikuPage.Controls["tabHaiku"];
                haikuTabs.Controls.Add(tabPage);
            }

        }

        // フォント変更イベント発生時に受け取る
        private void EventFontChange(Object sender, System.EventArgs e)
        {
            setViewFontName();
        }

        /// <summary>
        /// すべてコントロール配下のリストボックスのフォントに
        /// 設定を反映します。
        /// </summary>
        private void setViewFontName()
        {
            foreach (var lstBoxItem in ListBoxTable)
            {
                Control[] findctls = this.Controls.Find(lstBoxItem.Value, true);
                if (findctls.Length > 0)
                {
                    ListBox listBox = findctls[0] as ListBox;
                    // Only the face name comes from the settings; each list keeps its current
                    // point size.
                    listBox.Font = new System.Drawing.Font(WakaKankyoUtil.get().FontName, listBox.Font.Size);
                }
            }
        }

        private HonbunType listType_;

        /// <summary>
        /// リストアイテムの種類区分
        /// </summary>
        [
            Category("拡張プロパティ"),
            Description("リストの種類"),
            DefaultValue(HonbunType.HAIKU)
        ]
        public HonbunType ListType
        {
            get
            {
                return listType_;
            }
            set
            {
                listType_ = value;
            }
        }
        public void readReg(string regmain)
        {
        }
        public void writeReg(string regmain)
        {
        }
        public event OnCloseForm eventCloseForm;

        //--------------------------------------------------------
        private ContextMenu ConMenu
        {
            get
            {
                return menu_;
            }
            set
            {
                menu_ = value;
            }
        }

        System.Windows.Forms.ContextMenu menu_ = new System.Windows.Forms.ContextMenu();

        /// <summary>
        /// The menu is cleared and given one item: the document's Title2, or Title when Title2 is
        /// empty. If the mouse is not over a row (IndexFromPoint returns -1) or no list is shown,
        /// the previous items stay.
        /// </summary>
        private void menuPopupEvent(System.Object sender, System.EventArgs e)
        {

            try
            {
                var listbox = this.GetCurrentListBox();
                if (listbox == null) return;

                System.Drawing.Point p = System.Windows.Forms.Control.MousePosition;
                p = listbox.PointToClient(p);
                int iPos = listbox.IndexFromPoint(p);
                if (iPos >= 0)
                {
                    // Items are assumed to be WakaKashuDocument, because ReadKashuList is the only
                    // code that fills the lists.
                    WakaKashuDocument doc = (WakaKashuDocument)listbox.Items[iPos];
                    if (menu_.MenuItems.Count > 0)
                    {
                        menu_.MenuItems.Clear();
                    }
                    if (string.IsNullOrEmpty(doc.Title2) == false)
                    {
                        menu_.MenuItems.Add(doc.Title2);
                    }
                    else
                    {
                        menu_.MenuItems.Add(doc.Title);
                    }
                }
            }
            finally
            {
            }
        }

        /// <summary>
        /// Clears the selection in every list this control has created, not only in the visible
        /// one.
        /// </summary>
        public void DeselectAllList()
        {
            foreach (var lstBoxItem in ListBoxTable)
            {
                Control[] findctls = this.Controls.Find(lstBoxItem.Value, true);
                if (findctls.Length > 0)
                {
                    ListBox lstBox = findctls[0] as ListBox;
                    WakaListBoxUtil.deselectAll(lstBox);
                }
            }
        }
        /// <summary>
        /// Returns null when the current tab has a list. A tree is used only on the haiku tab in
        /// HAIKU mode, where no list box exists. It picks the tree whose number equals the selected
        /// index of the nested tabHaiku control.
        /// </summary>
        private TreeView getCurrentHaikuTreeView()
        {
            var ls = GetCurrentListBox();
            if (ls != null) return null;
            
            TabPage tabPage = this.tabControl1.TabPages["tabPageHaiku"];
            TabControl tb = tabPage.Controls["tabHaiku"] as TabControl;
            string nameTree = string.Format("{0}{1}", NAME_HAIKUTREE, tb.SelectedIndex);
            return (TreeView)(this.Controls.Find(nameTree, true))[0];
        }

        /// <summary>
        /// Looks up the list by the selected tab's caption. It returns null when the caption has no
        /// entry or the tab has no list of that name, for example the haiku tab in HAIKU mode.
        /// </summary>
        public ListBox GetCurrentListBox()
        {
            if (ListBoxTable.ContainsKey(tabControl1.SelectedTab.Text))
            {
                string findStr = ListBoxTable[tabControl1.SelectedTab.Text];
                Control[] findctls = tabControl1.SelectedTab.Controls.Find(findStr, true);
                if (findctls.Length > 0)
                {
                    return findctls[0] as ListBox;
                }
            }
            return null;
        }

        /// <summary>
        /// Tab caption to TabPage name. InitTabControlKashu, AddTabHaikuTree and getHaikuTabIndex
        /// look up the haiku page by its name.
        /// </summary>
        private static Dictionary<string, string> TabTable =
                    new Dictionary<string, string>()
                        {
                            {"国歌大観"     , "TabPageKuni"    },
                            {"私家集大成"   , "TabPageShika"   },
                            {"歌書集成"     , "TabPageKasho"   },
                            {"連歌大観"     , "TabPageRenga"   },
                            {"俳文学大系"   , "TabPageHaiku"   },
                            {"すべて"       , "TabPageAll"     }
                        };

        /// <summary>
        /// Tab caption to AppType, stored in each page's Tag. CreateAppTypes expands AppType.all
        /// into the four non-haiku types.
        /// </summary>
        private static Dictionary<string, AppType> AppTypeTable =
                    new Dictionary<string, AppType>()
                        {
                            {"国歌大観"     , AppType.kota    },
                            {"私家集大成"   , AppType.kosi    },
                            {"歌書集成"     , AppType.kshu    },
                            {"連歌大観"     , AppType.renga    },
                            {"俳文学大系"   , AppType.koku    },
                            {"すべて"       , AppType.all      }

                        };
        /// <summary>
        /// Tab caption to list box name. Every list lookup in this control goes through this table.
        /// </summary>
        private static Dictionary<string, string> ListBoxTable =
                    new Dictionary<string, string>()
                        {
                            {"国歌大観"     , "ListBoxKuni"    },
                            {"私家集大成"   , "ListBoxShika"   },
                            {"歌書集成"     , "ListBoxKasho"   },
                            {"連歌大観"     , "ListBoxRenga"   },
                            {"俳文学大系"   , "ListBoxHaiku"   },
                            {"すべて"       , "ListBoxAll"     }
                        };

        /// <summary>
        /// A non-empty list is kept as is unless isForce is true. The list is cleared before the
        /// await, so old items are not shown while loading, and cleared again after it. The order
        /// of the repository's Documents is kept as returned.
        /// </summary>
        private async Task ReadKashuList(ListBox lstbox, AppType[] appTypes, OrderType order, bool isForce)
        {
            if (lstbox.Items.Count > 0 && isForce == false)
            {
                // Do Nothing;
                return;
            }
            lstbox.Items.Clear();
            WakaKankyo knk = WakaKankyoUtil.get();
            var repo = new KashuRepository(knk.FunctionUrl, knk.FunctionKey);

            KashuMetaInfo kashuMeta = await repo.ReadKashuList(appTypes, ListType, order);
            var kashuList = kashuMeta.Documents.ToList();
            lstbox.Items.Clear();
            foreach ( var item in kashuList)
            {
                lstbox.Items.Add(item);
            }

        }

        public async Task UpdateKashuListCurrentTabControl(bool isForce)
        {
            // In HAIKU mode the haiku tab only fills its trees once and never queries the
            // repository.
            if (ListType == HonbunType.HAIKU && tabControl1.SelectedTab.Text == "俳文学大系")
            {
                this.ReadHaikuTree();
                return;
            }
            // The sort order follows the radio buttons: year when rdoOrderYear is checked,
            // otherwise file id.
            OrderType order = OrderType.fileid;
            if (this.rdoOrderYear.Checked)
            {
                order = OrderType.year;
            }
            // The Tag is set from AppTypeTable when the page is created.
            AppType appType = (AppType)tabControl1.SelectedTab.Tag;
            AppType[] appTypes = this.CreateAppTypes(appType);


            await this.ReadKashuList(GetCurrentListBox(), appTypes, order, isForce);
        }

        /// <summary>
        /// Example: the "すべて" tab's Tag is AppType.all, which becomes {kota, kosi, kshu, renga},
        /// without koku. Any other type gives a one-element array.
        /// </summary>
        private AppType[] CreateAppTypes(AppType appType)
        {
            if (appType == AppType.all)
            {
                return new AppType[] { AppType.kota, AppType.kosi, AppType.kshu , AppType.renga };
            }
            else
            {
                return new AppType[] { appType };
            }
        }

        /// <summary>
        /// With a list on the current tab, all selected items open. Otherwise the selected haiku
        /// tree node opens.
        /// </summary>
        private async void btnViewHonbun_Click(object sender, EventArgs e)
        {
            var lstbox = GetCurrentListBox();
            if (lstbox != null)
            {
                await viewHonbunSelectedItem();
                return;
            }
                await this.viewHonbunSelectedItemFromHaikuTree();
        }

        private async void lstKashu_DoubleClick(object sender, EventArgs e)
        {
            await viewHonbunSelectedItem();
        }
        private async Task viewHonbunSelectedItemFromHaikuTree()
        {
            TreeView treevw =  this.getCurrentHaikuTreeView();
            // With no node selected, haikuItem is null and the lifted comparison yields false, so nothing
            // opens. Nodes whose id is empty are also skipped.
            W2HaikuItem haikuItem = (W2HaikuItem)treevw.SelectedNode?.Tag;
            if (haikuItem?.id.Length > 0)
            {
                await FormHonbun.openHonbunForm(haikuItem.id, haikuItem.mador, WTLogin.AppType.koku, WakaKankyoUtil.get().FontSize);

            }
        }

        private async Task viewHonbunSelectedItem()
        {
            ListBox lstbox = GetCurrentListBox();
            if (lstbox == null) return;
            // Opens one form per selected item, one after another. The selection is copied first,
            // so changing it while a form loads does not stop the loop.
            foreach ( var sel in new System.Collections.ArrayList(lstbox.SelectedItems))
            {
                WakaKashuDocument item = (WakaKashuDocument)sel;
                await FormHonbun.openHonbunForm(item.FileName, WTLogin.GetAppType(item.AppType), WakaKankyoUtil.get().FontSize);
            }
        }
        /// <summary>
        /// Does nothing when the current tab has no list.
        /// </summary>
        private void btnCopy_Click(object sender, EventArgs e)
        {
            ListBox listBox = this.GetCurrentListBox();
            if (listBox != null)
            {
                WakaUtil.copyToClipboard(listBox);
            }
        }

        /// <summary>
        /// The host must subscribe to eventCloseForm, because the event is invoked directly.
        /// </summary>
        private void btnBack_Click(object sender, EventArgs e)
        {
            this.eventCloseForm(this, new EventArgs());
        }

        /// <summary>
        /// Only the newly checked button passes the guard, so the lists are reloaded once per
        /// change. The current tab is then force-reloaded in the new order.
        /// </summary>
        private async void rdoOrderKansu_CheckedChanged(object sender, EventArgs e)
        {
            if (((RadioButton)sender).Checked == false) return;
            // The other lists are emptied so that they load in the new order when next shown.
            foreach (TabPage page in tabControl1.TabPages)
            {
                foreach (ListBox lst in page.Controls.OfType<ListBox>())
                    lst.Items.Clear();
            }
            await this.UpdateKashuListCurrentTabControl(true);
        }

        private void button6_Click(object sender, EventArgs e)
        {

        }
        FormSearchList frmSearch_;
        /// <summary>
        /// Creates the search form on first use and reuses the same instance afterwards.
        /// </summary>
        private FormSearchList getFormSearch()
        {
            if (frmSearch_ == null)
                frmSearch_ = new FormSearchList();
            return frmSearch_;
        }
        private void btnSearchList_Click(object sender, EventArgs e)
        {
            var listBox = this.GetCurrentListBox();
            // The search form gets the current list, or null on a tab without one.
            getFormSearch().showWithList(listBox, this.ParentForm);
        }


        private int getHaikuTabIndex()
        {
            WakaKankyo knk = WakaKankyoUtil.get();
            if (knk.LoginType == LOGINTYPE.SEIHIN)
            {
                // For SEIHIN logins this returns the haiku tab's index, -1 when no haiku tab was
                // made. Otherwise it returns -1, so no tab matches and the sort group stays enabled.
                return tabControl1.TabPages.IndexOfKey("TabPageHaiku");
            }
            else return -1;

        }
        /// <summary>
        /// While the search form is visible it follows the newly selected tab's list. The sort
        /// group is disabled on the haiku tab, because its order does not apply there.
        /// </summary>
        private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (getFormSearch().Visible)
            {
                getFormSearch().LinkListBox = GetCurrentListBox();
            }
            int htabIndex = getHaikuTabIndex();
            if (tabControl1.SelectedIndex == htabIndex)
            {
                grpJunjo.Enabled = false;
            }
            else
            {
                grpJunjo.Enabled = true;
            }
        }

        private void btnDeselect_Click(object sender, EventArgs e)
        {
            WakaListBoxUtil.deselectAll(GetCurrentListBox());
        }

        private void btnHanrei_Click(object sender, EventArgs e)
        {
            FormHanrei.Instance.showHonbun();
        }

        /// <summary>
        /// Prints the item texts of the current list.
        /// </summary>
        private void btnPrint_Click(object sender, EventArgs e)
        {
        WakaKankyo knk= WakaKankyoUtil.get();
            WakaPrintListCore printCore = new WakaPrintListCore("日本文学Web図書館", "(C)2017 (株)サンプル出版 All rights reserved");
            printCore.startProcess(getTargetText());
        }

        /// <summary>
        /// Returns each item's ToString in list order. It returns null, not an empty list, when the
        /// current tab has no list.
        /// </summary>
        List<string> getTargetText()
        {
            List<string> ary = new List<string>();
            ListBox listBox = this.GetCurrentListBox();
            if (listBox == null) return null;
            for ( int lno =0;lno < listBox.Items.Count;lno ++)
            {
                ary.Add(listBox.Items[lno].ToString());
            }
            return ary;
        }

        /// <summary>
        /// Container for the tool tip. Dispose disposes it and unsubscribes the font event.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Button btnBack;
        private System.Windows.Forms.Button btnSearchList;
        private System.Windows.Forms.Button btnPrint;
        private System.Windows.Forms.Button btnCopy;
        private System.Windows.Forms.Button btnDeselect;
        private System.Windows.Forms.Button btnViewHonbun;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.GroupBox grpJunjo;
        private System.Windows.Forms.RadioButton rdoOrderYear;
        private System.Windows.Forms.RadioButton rdoOrderKansu;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.Button btnHanrei;

        /// <summary>
        /// The font event is removed only when disposing and when components exists, which
        /// InitializeComponent always creates.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
                WakaKankyoUtil.get().EventFontChange -= new OnFontChange(EventFontChange);
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: the tab control fills the left side, the action buttons are anchored
        /// top-right, and the sort radio buttons sit in grpJunjo with rdoOrderKansu checked at
        /// start, so the first load uses file id order.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.btnBack = new System.Windows.Forms.Button();
            this.btnSearchList = new System.Windows.Forms.Button();
            this.btnPrint = new System.Windows.Forms.Button();
            this.btnCopy = new System.Windows.Forms.Button();
            this.btnDeselect = new System.Windows.Forms.Button();
            this.btnViewHonbun = new System.Windows.Forms.Button();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.grpJunjo = new System.Windows.Forms.GroupBox();
            this.rdoOrderYear = new System.Windows.Forms.RadioButton();
            this.rdoOrderKansu = new System.Windows.Forms.RadioButton();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.btnHanrei = new System.Windows.Forms.Button();
            this.grpJunjo.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnBack
            // 
            this.btnBack.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnBack.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnBack.Location = new System.Drawing.Point(549, 274);
            this.btnBack.Name = "btnBack";
            this.btnBack.Size = new System.Drawing.Size(88, 28);
            this.btnBack.TabIndex = 21;
            this.btnBack.Text = "戻る";
            this.toolTip1.SetToolTip(this.btnBack, "前の画面に戻ります");
            this.btnBack.UseVisualStyleBackColor = true;
            this.btnBack.Click += new System.EventHandler(this.btnBack_Click);
            // 
            // btnSearchList
            // 
            this.btnSearchList.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSearchList.Location = new System.Drawing.Point(549, 173);
            this.btnSearchList.Margin = new System.Windows.Forms.Padding(0);
            this.btnSearchList.Name = "btnSearchList";
            this.btnSearchList.Size = new System.Drawing.Size(88, 28);
            this.btnSearchList.TabIndex = 19;
            this.btnSearchList.Text = "一覧検索";
            this.toolTip1.SetToolTip(this.btnSearchList, "一覧の検索をおこないます");
            this.btnSearchList.UseVisualStyleBackColor = true;
            this.btnSearchList.Click += new System.EventHandler(this.btnSearchList_Click);
            // 
            // btnPrint
            // 
            this.btnPrint.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnPrint.Location = new System.Drawing.Point(549, 144);
            this.btnPrint.Name = "btnPrint";
            this.btnPrint.Size = new System.Drawing.Size(88, 28);
            this.btnPrint.TabIndex = 20;
            this.btnPrint.Text = "印刷";
            this.toolTip1.SetToolTip(this.btnPrint, "一覧の印刷をします");
            this.btnPrint.UseVisualStyleBackColor = true;
            this.btnPrint.Click += new System.EventHandler(this.btnPrint_Click);
            // 
            // btnCopy
            // 
            this.btnCopy.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCopy.Location = new System.Drawing.Point(549, 115);
            this.btnCopy.Name = "btnCopy";
            this.btnCopy.Size = new System.Drawing.Size(88, 28);
            this.btnCopy.TabIndex = 15;
            this.btnCopy.Text = "コピー";
            this.toolTip1.SetToolTip(this.btnCopy, "選択された項目をコピーします");
            this.btnCopy.UseVisualStyleBackColor = true;
            this.btnCopy.Click += new System.EventHandler(this.btnCopy_Click);
            // 
            // btnDeselect
            // 
            this.btnDeselect.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnDeselect.Location = new System.Drawing.Point(549, 86);
            this.btnDeselect.Name = "btnDeselect";
            this.btnDeselect.Size = new System.Drawing.Size(88, 28);
            this.btnDeselect.TabIndex = 16;
            this.btnDeselect.Text = "選択解除";
            this.toolTip1.SetToolTip(this.btnDeselect, "選択を解除します");
            this.btnDeselect.UseVisualStyleBackColor = true;
            this.btnDeselect.Click += new System.EventHandler(this.btnDeselect_Click);
            // 
            // btnViewHonbun
            // 
            this.btnViewHonbun.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnViewHonbun.Location = new System.Drawing.Point(549, 57);
            this.btnViewHonbun.Name = "btnViewHonbun";
            this.btnViewHonbun.Size = new System.Drawing.Size(88, 28);
            this.btnViewHonbun.TabIndex = 17;
            this.btnViewHonbun.Text = "本文表示";
            this.toolTip1.SetToolTip(this.btnViewHonbun, "選択された項目の本文を表示します（複数可）");
            this.btnViewHonbun.UseVisualStyleBackColor = true;
            this.btnViewHonbun.Click += new System.EventHandler(this.btnViewHonbun_Click);
            // 
            // tabControl1
            // 
            this.tabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControl1.Appearance = System.Windows.Forms.TabAppearance.Buttons;
            this.tabControl1.Font = new System.Drawing.Font("ＭＳ Ｐ明朝", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.tabControl1.Location = new System.Drawing.Point(3, 4);
            this.tabControl1.Margin = new System.Windows.Forms.Padding(0);
            this.tabControl1.Multiline = true;
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(544, 436);
            this.tabControl1.TabIndex = 22;
            this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged);
            // 
            // grpJunjo
            // 
            this.grpJunjo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.grpJunjo.Controls.Add(this.rdoOrderYear);
            this.grpJunjo.Controls.Add(this.rdoOrderKansu);
            this.grpJunjo.Font = new System.Drawing.Font("ＭＳ Ｐ明朝", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.grpJunjo.Location = new System.Drawing.Point(355, -4);
            this.grpJunjo.Name = "grpJunjo";
            this.grpJunjo.Size = new System.Drawing.Size(215, 32);
            this.grpJunjo.TabIndex = 16;
            this.grpJunjo.TabStop = false;
            this.toolTip1.SetToolTip(this.grpJunjo, "一覧の並び替えをおこないます");
            // 
            // rdoOrderYear
            // 
            this.rdoOrderYear.AutoSize = true;
            this.rdoOrderYear.Location = new System.Drawing.Point(101, 11);
            this.rdoOrderYear.Name = "rdoOrderYear";
            this.rdoOrderYear.Size = new System.Drawing.Size(83, 16);
            this.rdoOrderYear.TabIndex = 25;
            this.rdoOrderYear.TabStop = true;
            this.rdoOrderYear.Text = "集成立年順";
            this.rdoOrderYear.UseVisualStyleBackColor = true;
            // 
            // rdoOrderKansu
            // 
            this.rdoOrderKansu.AutoSize = true;
            this.rdoOrderKansu.Checked = true;
            this.rdoOrderKansu.Location = new System.Drawing.Point(12, 11);
            this.rdoOrderKansu.Name = "rdoOrderKansu";
            this.rdoOrderKansu.Size = new System.Drawing.Size(71, 16);
            this.rdoOrderKansu.TabIndex = 24;
            this.rdoOrderKansu.TabStop = true;
            this.rdoOrderKansu.Text = "集巻数順";
            this.rdoOrderKansu.UseVisualStyleBackColor = true;
            // 
            // btnHanrei
            // 
            this.btnHanrei.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnHanrei.Location = new System.Drawing.Point(549, 202);
            this.btnHanrei.Name = "btnHanrei";
            this.btnHanrei.Size = new System.Drawing.Size(88, 28);
            this.btnHanrei.TabIndex = 19;
            this.btnHanrei.Text = "序・凡例";
            this.btnHanrei.UseVisualStyleBackColor = true;
            this.btnHanrei.Click += new System.EventHandler(this.btnHanrei_Click);
            // 
            // WakaKashuListComp
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.grpJunjo);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.btnBack);
            this.Controls.Add(this.btnHanrei);
            this.Controls.Add(this.btnSearchList);
            this.Controls.Add(this.btnPrint);
            this.Controls.Add(this.btnCopy);
            this.Controls.Add(this.btnDeselect);
            this.Controls.Add(this.btnViewHonbun);
            this.Font = new System.Drawing.Font("ＭＳ Ｐ明朝", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "WakaKashuListComp";
            this.Size = new System.Drawing.Size(643, 440);
            this.grpJunjo.ResumeLayout(false);
            this.grpJunjo.PerformLayout();
            this.ResumeLayout(false);

        }
    }
}
