using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Forms;
using waka.gui.lib.Component;
using waka.gui.lib.Controls;
using waka.gui.lib.Form;
using waka.gui.lib.Models;
using waka.lib.Models;
using wakalib.login.Models;
using wakamoji.lib.Forms;
using Xunit;

namespace waka.Tests
{
    // 参照・絞り込み・入力の補助・凡例（issue 7）。候補・件数・凡例は置き換えサーバー（stubs/data）の値
    public class LookupTests
    {
        /// <summary>
        /// Tab page indexes in tabControl1, used by every test that switches tabs.
        /// </summary>
        const int TAB_KASHU = 0, TAB_KU = 2, TAB_UTABAN = 4;

        /// <summary>
        /// Walks depth-first and yields a control before its children, so Single and First in Pick
        /// look through the whole subtree, including nested panels.
        /// </summary>
        static IEnumerable<T> All<T>(Control root) where T : Control
        {
            foreach (Control c in root.Controls)
            {
                // A match is still searched into, so a control of type T inside another T is found
                // too.
                if (c is T t) yield return t;
                foreach (T d in All<T>(c)) yield return d;
            }
        }

        // 句検索のタブを開き、すべて を選んで読みの欄と絞り込みの欄を空にしてから (欄番号, 読み) で埋める
        static KSSearchCommon Ku(FormWakaMain main, params (int box, string yomi)[] boxes)
        {
            Gui.Find<TabControl>(main, "tabControl1").SelectedIndex = TAB_KU;
            KSSearchCommon ku = Gui.Find<WakaSearchKuComp>(main, "SearchKuComp").Common;
            Collection(ku, "btnall");
            Gui.ClearBoxes(ku);
            foreach (var b in boxes)
                Box(ku, b.box).Text = b.yomi;
            return ku;
        }

        static KSTextInput Box(KSSearchCommon common, int no)
        {
            // Boxes are named edtYomi1, edtYomi2 and so on; no is the number in that name.
            return Gui.Find<KSTextInput>(common.YomiComp, "edtYomi" + no);
        }

        static void Collection(KSSearchCommon common, string name)
        {
            Gui.Find<RadioButton>(common.SearchButtonsComp, name).Checked = true;
        }

        static MenuItem Menu(KSTextInput box, string text)
        {
            // First throws if no item has exactly this text, so a renamed menu item fails here
            // instead of passing silently.
            return box.ContextMenu.MenuItems.Cast<MenuItem>().First(m => m.Text == text);
        }

        // 右クリックでメニューが開いた時と同じに、チェックと使える項目を更新する
        static void Popup(KSTextInput box)
        {
            // OnPopup is non-public on ContextMenu, so it is reached through reflection. If the
            // name ever stops resolving, GetMethod returns null and Invoke throws.
            typeof(ContextMenu).GetMethod("OnPopup", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(box.ContextMenu, new object[] { EventArgs.Empty });
        }

        static List<string> Titles(ComboBox cmb)
        {
            return cmb.Items.Cast<object>().Select(o => o.ToString()).ToList();
        }

        static Form Shown(string type)
        {
            // Matches the simple type name and only visible forms, so hidden forms still in
            // OpenForms are ignored. With two visible forms of one name, the first in OpenForms
            // order wins.
            return Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && f.GetType().Name == type);
        }

        // 参照の窓（型名 type）が候補を出したら、pick を選んで OK を押す（null なら取消す）。
        // 候補・OK が押せたか・件数の表示を返す。ShowDialog の中のメッセージループで動く
        static async Task<(List<string> items, bool ok, string count)> Pick(string type, string pick)
        {
            Form dlg = null;
            // Must be started before the click that opens the dialog; that click returns only
            // after the dialog closes, so this loop progresses only inside the dialog's message
            // loop.
            await Gui.Until(() => (dlg = Shown(type)) != null);
            ListBox lst = All<ListBox>(dlg).Single();
            Func<Label> count = () => All<Label>(dlg).FirstOrDefault(l => l.Text.EndsWith("件"));
            // An empty result shows only the "件" count label and no items, so waiting on items
            // alone would never end.
            await Gui.Until(() => lst.Items.Count > 0 || count() != null);
            List<string> items = lst.Items.Cast<object>().Select(o => o.ToString()).ToList();
            Button ok = All<Button>(dlg).Single(b => b.Text == "OK");
            // Read before anything is selected or clicked, so it reports the state the dialog
            // opened with.
            bool okEnabled = ok.Enabled;
            if (pick != null)
            {
                // IndexOf gives -1 for a name not in the list, which leaves nothing selected; OK
                // is still clicked.
                lst.SelectedIndex = items.IndexOf(pick);
                ok.PerformClick();
            }
            else
            {
                All<Button>(dlg).Single(b => b.Text == "キャンセル").PerformClick();
            }
            return (items, okEnabled, count()?.Text);
        }

        // 型名 type の窓が stop() までに開いたら取消して true を返す（開かないはずの窓の見張り）
        static async Task<bool> CancelIfShown(string type, Func<bool> stop)
        {
            while (!stop())
            {
                Form f = Shown(type);
                if (f != null)
                {
                    // Setting DialogResult on a form shown with ShowDialog closes it.
                    f.DialogResult = DialogResult.Cancel;
                    return true;
                }
                // Polls every 50 ms until stop() is true, so a dialog that opens late still gets
                // caught and cancelled.
                await Task.Delay(50);
            }
            return false;
        }

        // 1. 参照（J15）：読みの欄のメニューと参照ボタンから句を選ぶと、一致の形と位置を残して欄に入る。
        //    歌集・歌番号検索では歌集名を選ぶと名前と ID が入り、その歌集の歌数が出る
        [Fact]
        public void LookupFillsTheChosenValueIntoItsCaller()
        {
            Gui.Run(async () =>
            {
                FormWakaMain main = await Gui.OpenMain();
                try
                {
                    // The chosen word replaces only the reading and keeps the marks around it:
                    // "*はな2" with "はなのしたにて" becomes "*はなのしたにて2".
                    KSSearchCommon ku = Ku(main, (1, "*はな2"), (7, "はな"));
                    var menu = Pick("FormSansho", "はなのしたにて");
                    Menu(Box(ku, 1), "参照").PerformClick();
                    Assert.Equal(new[] { "はなのいろは", "はなのしたにて", "はなももみぢも" }, (await menu).items);
                    Assert.Equal("*はなのしたにて2", Box(ku, 1).Text);

                    Box(ku, 7).Select();
                    // The lookup button acts on the last reading box that had focus, so the focus
                    // change has to be seen before the click.
                    await Gui.Until(() => ku.SearchButtonsComp.SanshoYomiEdit == Box(ku, 7));
                    var button = Pick("FormSansho", "はなももみぢも");
                    ku.SearchButtonsComp.BtnSansho.PerformClick();
                    await button;
                    Assert.Equal("はなももみぢも", Box(ku, 7).Text);

                    Gui.Find<TabControl>(main, "tabControl1").SelectedIndex = TAB_UTABAN;
                    KSSearchUtaComp kota = Gui.Find<KSSearchUtaComp>(main, "SearchUtaKotaComp0");
                    var kashu = Pick("FormSansho", "新古今和歌集");
                    Gui.Find<Button>(kota, "btnSansho").PerformClick();
                    Assert.Equal(new[] { "古今和歌集", "新古今和歌集" }, (await kashu).items);
                    TextBox edtKashu = Gui.Find<TextBox>(kota, "edtKashu");
                    Assert.Equal("新古今和歌集", edtKashu.Text);
                    // Tag holds the collection's ID while Text holds its name.
                    Assert.Equal("3", edtKashu.Tag);
                    Assert.Equal("3", Gui.Find<TextBox>(kota, "edtTotalKashu").Text);
                    // Empties the search tab again so later tests start from blank boxes.
                    Ku(main);
                }
                finally
                {
                    await Gui.CloseMain(main);
                }
            });
        }

        // 2. 絞り込み（J16）：欄の種類は選んだ歌集のもの。参照で選んだ作品名（新古今和歌集は含まない）が検索の条件に
        //    なって合計が減り、タブの設定として保存され、次に開いて歌集を選んだ時に戻る
        [Fact]
        public void FilterRowNarrowsTheSearchAndIsRestoredWithTheTab()
        {
            Gui.Run(async () =>
            {
                FormWakaMain main = await Gui.OpenMain();
                try
                {
                    KSSearchCommon ku = Ku(main, (1, "はな"));
                    Collection(ku, "btnkota");
                    Assert.Equal(2, await Gui.StartSearch(ku));
                    KSShiboriComboBox cmb = Gui.Find<KSShiboriComboBox>(ku.ShiboriComp, "cmbShibori1");
                    Assert.Equal(new[] { "作品名", "時代", "作品種別" }, Titles(cmb));
                    TextBox row4 = Gui.Find<TextBox>(ku.ShiboriComp, "edtShibori4");
                    // Row 4 must lie fully inside its parent's client area, not be cut off at the
                    // bottom.
                    Assert.True(row4.Bottom <= row4.Parent.ClientSize.Height, "4行目が枠の中に見える");

                    var kashu = Pick("FormSansho", "古今和歌集");
                    Gui.Find<Button>(ku.ShiboriComp, "btnSansho1").PerformClick();
                    Assert.Equal(new[] { "古今和歌集", "新古今和歌集" }, (await kashu).items);
                    // Only the row picked through the lookup is sent; the rows left empty add
                    // nothing to the query.
                    Assert.Equal("kashu=古今和歌集", ku.ShiboriComp.ToStringPHP());
                    Assert.Equal(1, await Gui.StartSearch(ku));

                    // 開き直すと欄に戻り、歌集を選び直しても残る
                    await Gui.CloseMain(main);
                    main = await Gui.OpenMain();
                    Gui.Find<TabControl>(main, "tabControl1").SelectedIndex = TAB_KU;
                    ku = Gui.Find<WakaSearchKuComp>(main, "SearchKuComp").Common;
                    // Choosing all and then kota goes through a change of collection, which is
                    // when the saved filter row is put back.
                    Collection(ku, "btnall");
                    Collection(ku, "btnkota");
                    Assert.Equal("古今和歌集", Gui.Find<TextBox>(ku.ShiboriComp, "edtShibori1").Text);
                    Assert.Equal(1, await Gui.StartSearch(ku));
                }
                finally
                {
                    Ku(main);
                    await Gui.CloseMain(main);
                }
            });
        }

        // 2. 俳文学大系の作者の欄は作者のパッドから選び（FormSanshoHaiku）、分類は ID で条件になる
        [Fact]
        public void HaikuFilterRowsPickAuthorFromPadAndSendTheIdOfAKind()
        {
            Gui.Run(async () =>
            {
                // The filter rows are built here without the main window, so the login is done
                // directly.
                Gui.Login();
                Form host = new Form();
                try
                {
                    KSShiboriComp shibori = new KSShiboriComp();
                    host.Controls.Add(shibori);
                    shibori.init(SEARCHTYPE.HAN_KANA);
                    // The row titles come from this app and search-type pair. Only koku with
                    // HAN_KANA offers 作者.
                    shibori.UpdateList(new List<WTLogin.AppType> { WTLogin.AppType.koku }, SEARCHTYPE.HAN_KANA);
                    host.Show();

                    // setValue returns false when the title is not offered for the current
                    // collection.
                    Assert.True(Gui.Find<KSShiboriComboBox>(shibori, "cmbShibori1").setValue("作者"));
                    // The text typed in the field is what the author pad is opened with; the full
                    // name picked from the pad replaces it.
                    Gui.Find<TextBox>(shibori, "edtShibori1").Text = "芭蕉";
                    var author = Pick("FormSanshoHaiku", "松尾芭蕉");
                    Gui.Find<Button>(shibori, "btnSansho1").PerformClick();
                    Assert.Equal(new[] { "松尾芭蕉" }, (await author).items);

                    Assert.True(Gui.Find<KSShiboriComboBox>(shibori, "cmbShibori2").setValue("分類"));
                    var kind = Pick("FormSansho", "春");
                    Gui.Find<Button>(shibori, "btnSansho2").PerformClick();
                    Assert.Equal(new[] { "春", "夏", "秋", "冬" }, (await kind).items);
                    Assert.Equal("春", Gui.Find<TextBox>(shibori, "edtShibori2").Text);
                    // The kind is sent by ID (春 gives 1), while the author is sent by the name
                    // picked from the pad.
                    Assert.Equal("kokuBunruiId=1&kokuSakushaId=松尾芭蕉", shibori.ToStringPHP());
                    // クリアした欄は参照の ID も送らない
                    Gui.Find<Button>(shibori, "btnClear2").PerformClick();
                    Assert.Equal("kokuSakushaId=松尾芭蕉", shibori.ToStringPHP());

                    // 欄の種類を替えて戻すと、その種類の値が戻る
                    KSShiboriComboBox cmb1 = Gui.Find<KSShiboriComboBox>(shibori, "cmbShibori1");
                    TextBox edt1 = Gui.Find<TextBox>(shibori, "edtShibori1");
                    cmb1.setValue("時代");
                    edt1.Text = "江戸";
                    cmb1.setValue("作者");
                    Assert.Equal("松尾芭蕉", edt1.Text);
                    cmb1.setValue("時代");
                    Assert.Equal("江戸", edt1.Text);

                    // 保存した条件（履歴・しおり）から欄の種類と値が戻る
                    var grp = new kjlib.lib.Models.IniGroup("h", 0);
                    // The snapshot is taken while row 1 is 時代 with 江戸. The changes to 室町 and 作者
                    // below must both be undone by the restore.
                    shibori.getIniGroupFromComp(ref grp);
                    edt1.Text = "室町";
                    cmb1.setValue("作者");
                    shibori.setValueFromIniGroup(grp);
                    Assert.Equal("時代", cmb1.Text);
                    Assert.Equal("江戸", edt1.Text);
                }
                finally
                {
                    host.Close();
                }
            });
        }

        // 3. 入力の補助（J18）：一致の形の切替、文字パッドは開いた欄に入れる、無効の欄は検索に使わない、最近の入力
        [Fact]
        public void InputAidsChangeMatchTypeInsertFromPadDisableBoxesAndOfferRecentEntries()
        {
            Gui.Run(async () =>
            {
                FormWakaMain main = await Gui.OpenMain();
                KSSearchCommon ku = null;
                try
                {
                    ku = Ku(main, (1, "はな"));
                    KSTextInput box = Box(ku, 1);
                    // Applied in this order, each starting from the previous text. Partial adds a
                    // leading *, backward adds a trailing $, exact drops the *, and forward drops
                    // the $.
                    var types = new[] { ("部分一致", "*はな"), ("後方一致", "*はな$"), ("完全一致", "はな$"), ("前方一致", "はな") };
                    foreach (var (item, text) in types)
                    {
                        Menu(box, item).PerformClick();
                        Assert.Equal(text, box.Text);
                        Popup(box);
                        // Exactly one match type is checked after each change.
                        Assert.Equal(new[] { item }, types.Select(t => Menu(box, t.Item1)).Where(m => m.Checked).Select(m => m.Text));
                    }
                    // 読みの残らない入力（モードの印だけ、数字だけ）では、どの形にもチェックが付かない
                    foreach (string text in new[] { "!", "12" })
                    {
                        box.Text = text;
                        Popup(box);
                        Assert.DoesNotContain(types.Select(t => Menu(box, t.Item1)), m => m.Checked);
                    }

                    box.Text = "";
                    Menu(box, "文字パッド").PerformClick();
                    // Single throws if no pad or more than one pad is visible at this point.
                    FormMojiPad pad = Application.OpenForms.OfType<FormMojiPad>().Single(f => f.Visible);
                    Assert.Equal("在", All<Button>(pad).First().Text);
                    All<Button>(pad).First(b => b.Text == "西").PerformClick();
                    All<Button>(pad).First(b => b.Text == "行").PerformClick();
                    Assert.Equal("西行", box.Text);
                    Menu(Box(ku, 2), "文字パッド").PerformClick();
                    // The second box gets its own pad; what it types must go only to box 2, which
                    // the next two asserts check.
                    FormMojiPad pad2 = Application.OpenForms.OfType<FormMojiPad>().Single(f => f.Visible && f != pad);
                    All<Button>(pad2).First(b => b.Text == "藤").PerformClick();
                    Assert.Equal("藤", Box(ku, 2).Text);
                    Assert.Equal("西行", box.Text);
                    pad.Close();
                    pad2.Close();

                    Ku(main, (1, "はな"), (6, "はる"));
                    Menu(box, "無効にする").PerformClick();
                    Assert.False(box.InputEnabled);
                    Assert.Equal("有効にする", Menu(box, "有効にする").Text);
                    // With box 1 disabled, only box 6 ("はる") takes part in the search. Box 1's own
                    // hit count stays empty.
                    Assert.Equal(8, await Gui.StartSearch(ku));
                    Assert.Equal("", Gui.Find<KSTextInput>(ku.YomiComp, "edtNum1").Text);
                    Menu(box, "有効にする").PerformClick();
                    Assert.True(box.InputEnabled);
                    Assert.Equal(1, await Gui.StartSearch(ku));

                    KSTextInput box3 = Box(ku, 3);
                    // Recent entries come after the last separator in the menu; "はる" is there
                    // because it was searched from box 6 above.
                    int recent = box3.ContextMenu.MenuItems.Cast<MenuItem>().ToList().FindLastIndex(m => m.Text == "-") + 1;
                    Assert.Equal("はる", box3.ContextMenu.MenuItems[recent].Text);
                    box3.ContextMenu.MenuItems[recent].PerformClick();
                    Assert.Equal("はる", box3.Text);
                }
                finally
                {
                    // Re-enables box 1 whatever step failed, before the main window is closed.
                    if (ku != null) Box(ku, 1).InputEnabled = true;
                    await Gui.CloseMain(main);
                }
            });
        }

        // 4. 凡例（J19）：序・凡例のボタンは凡例の窓を出し、選んだ集の凡例をサーバーから読んで表示する
        [Fact]
        public void HanreiButtonsShowTheLegendFromTheServer()
        {
            Gui.Run(async () =>
            {
                FormWakaMain main = await Gui.OpenMain();
                FormHanrei hanrei = null;
                try
                {
                    Gui.Find<TabControl>(main, "tabControl1").SelectedIndex = TAB_KASHU;
                    Gui.Find<Button>(Gui.Find<WakaKashuListComp>(main, "ListCompKashu"), "btnHanrei").PerformClick();
                    // One shared legend window; the asserts below check that the other two buttons
                    // reuse it rather than opening another.
                    hanrei = FormHanrei.Instance;
                    WakaTextView view = Gui.Find<WakaTextView>(hanrei, "wwTextView");
                    Func<string> text = () => view.Story?.ToString() ?? "";
                    // The legend text arrives from the server after the window opens, so the
                    // asserts wait for its heading.
                    await Gui.Until(() => text().Contains("国歌大観 凡例"));
                    Assert.True(hanrei.Visible);
                    Assert.Contains("句の検索は清音に直した読みで行ふ。", text());
                    Assert.StartsWith("序・凡例 国歌大観", hanrei.Text);

                    // Switching the collection in the window reloads the legend for that
                    // collection.
                    All<ComboBox>(hanrei).Single().SelectedIndex = 1;
                    await Gui.Until(() => text().Contains("私家集大成 凡例"));

                    Gui.Find<TabControl>(main, "tabControl1").SelectedIndex = TAB_KU;
                    Gui.Find<Button>(Gui.Find<WakaSearchKuComp>(main, "SearchKuComp").Common.SearchButtonsComp, "btnHanrei").PerformClick();
                    Gui.Find<TabControl>(main, "tabControl1").SelectedIndex = TAB_UTABAN;
                    Gui.Find<Button>(Gui.Find<KSSearchUtaComp>(main, "SearchUtaKotaComp0"), "btnHanrei").PerformClick();
                    Assert.Same(hanrei, FormHanrei.Instance);
                    Assert.True(hanrei.Visible);
                    Gui.Find<TabControl>(main, "tabControl1").SelectedIndex = TAB_KASHU;
                }
                finally
                {
                    hanrei?.Close();
                    await Gui.CloseMain(main);
                }
            });
        }

        // 欄の種類の表：歌集ごと（すべては単独で勝ち、複数は最初の歌集の順の共通部分）、作者・出典・肩書は HAN_KANA だけ
        [Fact]
        public void EachCollectionOffersItsFilters()
        {
            var table = new (WTLogin.AppType[] apps, SEARCHTYPE type, string[] titles)[]
            {
                (new[] { WTLogin.AppType.kota }, SEARCHTYPE.ku, new[] { "作品名", "時代", "作品種別" }),
                (new[] { WTLogin.AppType.kosi }, SEARCHTYPE.ku, new[] { "歌人", "作品名", "時代" }),
                (new[] { WTLogin.AppType.kshu }, SEARCHTYPE.ku, new[] { "作品名", "時代", "作品種別" }),
                (new[] { WTLogin.AppType.renga }, SEARCHTYPE.goi, new[] { "作品名", "時代", "作品種別" }),
                (new[] { WTLogin.AppType.koku }, SEARCHTYPE.ku, new[] { "作品名", "分類", "時代" }),
                (new[] { WTLogin.AppType.koku }, SEARCHTYPE.HAN_KANA, new[] { "作品名", "分類", "作者", "出典", "肩書", "時代" }),
                (new[] { WTLogin.AppType.all }, SEARCHTYPE.ku, new[] { "作品名", "時代" }),
                (new[] { WTLogin.AppType.kosi, WTLogin.AppType.kota }, SEARCHTYPE.ku, new[] { "作品名", "時代" }),
                (new[] { WTLogin.AppType.kosi, WTLogin.AppType.all }, SEARCHTYPE.ku, new[] { "作品名", "時代" }),
            };
            Gui.Run(() =>
            {
                using (var cmb = new KSShiboriComboBox())
                {
                    foreach (var row in table)
                    {
                        // The same combo is reused for every row, so initList must replace the
                        // list, not add to it.
                        cmb.initList(row.apps.ToList(), row.type);
                        Assert.Equal(row.titles, Titles(cmb));
                        // Every initList leaves the first title selected.
                        Assert.Equal(0, cmb.SelectedIndex);
                    }
                }
            });
        }

        // 絞り込みが全部を除くと合計は 0 で、一覧表示は押せない
        [Fact]
        public void FilterThatRemovesEveryHitGivesNoResult()
        {
            Gui.Run(async () =>
            {
                FormWakaMain main = await Gui.OpenMain();
                try
                {
                    KSSearchCommon ku = Ku(main, (1, "はな"));
                    Collection(ku, "btnkota");
                    Assert.True(Gui.Find<KSShiboriComboBox>(ku.ShiboriComp, "cmbShibori2").setValue("時代"));
                    Gui.Find<TextBox>(ku.ShiboriComp, "edtShibori2").Text = "江戸";
                    Assert.Equal("jidai=江戸", ku.ShiboriComp.ToStringPHP());
                    Assert.Equal(0, await Gui.StartSearch(ku));
                    // The box count is the reading hits before filtering (2), while the total
                    // after the filter is 0.
                    Assert.Equal("2", Gui.Find<KSTextInput>(ku.YomiComp, "edtNum1").Text);
                    Assert.False(Gui.Find<Button>(ku.SearchButtonsComp, "btnViewList").Enabled);
                }
                finally
                {
                    // Row 2 is emptied here so the 江戸 filter, which removes every hit, is not left
                    // behind for the next test.
                    Gui.Find<TextBox>(Gui.Find<WakaSearchKuComp>(main, "SearchKuComp").Common.ShiboriComp, "edtShibori2").Text = "";
                    Ku(main);
                    await Gui.CloseMain(main);
                }
            });
        }

        // 候補のない参照：読みの欄では窓を開かずに欄もそのまま。絞り込みの参照では 0件 で OK が押せない
        [Fact]
        public void LookupWithoutCandidatesChangesNothing()
        {
            Gui.Run(async () =>
            {
                FormWakaMain main = await Gui.OpenMain();
                try
                {
                    KSSearchCommon ku = Ku(main, (1, "ぬぬぬ"));
                    bool done = false;
                    // Started before the click. When no window opens, the click returns at once
                    // and done ends the guard.
                    var guard = CancelIfShown("FormSansho", () => done);
                    Menu(Box(ku, 1), "参照").PerformClick();
                    done = true;
                    Assert.False(await guard);
                    Assert.Equal("ぬぬぬ", Box(ku, 1).Text);

                    TextBox edt = Gui.Find<TextBox>(ku.ShiboriComp, "edtShibori1");
                    edt.Text = "万葉";
                    // null cancels the dialog, so the field must keep the typed text.
                    var none = Pick("FormSansho", null);
                    Gui.Find<Button>(ku.ShiboriComp, "btnSansho1").PerformClick();
                    var res = await none;
                    Assert.Empty(res.items);
                    Assert.False(res.ok);
                    Assert.Equal("0件", res.count);
                    Assert.Equal("万葉", edt.Text);
                }
                finally
                {
                    Ku(main);
                    await Gui.CloseMain(main);
                }
            });
        }
    }
}
