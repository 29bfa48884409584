using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using waka.gui.lib.Component;
using waka.gui.lib.Form;
using waka.gui.lib.Models;
using waka.lib.Models;
using wakalib.login.Models;
using Xunit;

namespace waka.Tests
{
    // 有料のタブ（連句検索・作者別句検索・出典別句検索）。有料の種別はテスト自身が設定し、閉じた後で通常に戻す
    public class PaidTabTests
    {
        // 有料の種別で自分のメイン画面を作って tabid を開き、job の後で閉じて（設定が書かれる）種別を戻す
        static void RunPaid(WTLogin.TABID tabid, Func<FormWakaMain, Form, Task> job)
        {
            // The login environment is fetched before the UI run so the finally block can put its
            // login type back.
            WakaKankyo knk = Gui.Login();
            Gui.Run(async () =>
            {
                // The paid type is set before FormWakaMain is constructed, so the window is built
                // with the paid tabs. With the ordinary type it has only five tabs.
                knk.LoginType = WTLogin.LOGINTYPE.LOGINTYPE_CHARGE;
                Form parent = new Form { ShowInTaskbar = false };
                FormWakaMain main = null;
                try
                {
                    main = new FormWakaMain();
                    await main.Show(parent, tabid, null);
                    await job(main, parent);
                }
                finally
                {
                    // The back-button test has already disposed the main window, so Close is
                    // skipped then. Otherwise closing here is what writes the Renku settings.
                    if (main != null && !main.IsDisposed) main.Close();
                    // This restores the program's own login type.
                    // OrdinaryLoginShowsFiveTabsAndNoPaidOne depends on it being wakarenga again.
                    knk.LoginType = waka.start.Program.LoginType;
                    // The parent is disposed last, after the main window that was shown over it
                    // has closed.
                    parent.Dispose();
                }
            });
        }

        /// <summary>
        /// The two rows are edtYomi1 and edtYomi6. kankaku must lie within updKankaku's
        /// Minimum..Maximum, because NumericUpDown.Value throws outside that range.
        /// </summary>
        static void SetReadings(Control frame, string row1, string row2, int kankaku)
        {
            Gui.Find<TextBox>(frame, "edtYomi1").Text = row1;
            Gui.Find<TextBox>(frame, "edtYomi6").Text = row2;
            Gui.Find<NumericUpDown>(frame, "updKankaku").Value = kankaku;
        }


        // 本文の窓が開くまで待って閉じる
        static async Task CloseHonbun(string fname)
        {
            // Waits until a text window for fname is visible. The loop then closes every
            // FormHonbun, not only that one. The list is copied first so closing a window cannot
            // disturb the enumeration.
            await Gui.Until(() => KSFormList.Instance.FormList.Any(f => f.FileName == fname && f.Visible));
            foreach (FormHonbun f in KSFormList.Instance.FormList.ToList()) f.Close();
        }

        [Fact]
        public void OrdinaryLoginShowsFiveTabsAndNoPaidOne()
        {
            // Precondition: the ordinary login type, with no paid tabs.
            Assert.Equal(WTLogin.LOGINTYPE.wakarenga, Gui.Login().LoginType);
            Gui.Run(async () =>
            {
                FormWakaMain main = await Gui.OpenMain();
                TabControl tabs = Gui.Find<TabControl>(main, "tabControl1");
                Assert.Equal(5, tabs.TabPages.Count);
                Assert.Empty(main.Controls.Find("RenkuComp", true));
                Assert.Empty(main.Controls.Find("SearchHitoComp", true));
                Assert.Empty(main.Controls.Find("SearchBookComp", true));
                await Gui.CloseMain(main);
            });
        }

        // J24: 読みの件数は欄ごと、合計は行と行を連続する2句で満たす句。一覧表示で FormResult、句を選んで本文
        [Fact]
        public void RenkuSearchCountsEachBoxAndTheTotalListsTheHitsAndOpensTheText()
        {
            RunPaid(WTLogin.TABID.TAB_RENKU, async (main, parent) =>
            {
                // TAB_RENKU opens the sixth tab, index 5.
                Assert.Equal(5, Gui.Find<TabControl>(main, "tabControl1").SelectedIndex);
                WakaFrameRenku frame = Gui.Find<WakaFrameRenku>(main, "RenkuComp");
                SetReadings(frame, "ゆき", "うめ", 2);
                // With kankaku 2, the total is 2 verses in which the two rows meet within 2
                // consecutive verses, while each box alone counts 1.
                Assert.Equal(2, await Gui.StartSearch(frame.Common));
                Assert.Equal("1", Gui.Find<TextBox>(frame, "edtNum1").Text);
                Assert.Equal("1", Gui.Find<TextBox>(frame, "edtNum6").Text);

                FormResult res = FormResult.Instance;
                // A stale condition is put in the shared result window so the title check below
                // proves it was replaced.
                res.setSearchJokenText("前の検索");
                Gui.Find<Button>(frame, "btnViewList").PerformClick();
                ListBox lst = Gui.Find<ListBox>(res, "lstView");
                // The list fills after the window shows, so the test waits for both.
                await Gui.Until(() => res.Visible && lst.Items.Count == 2);
                Assert.Equal("検索結果 検索条件=ゆき AND うめ", res.Text);
                Assert.Equal(new[] { "雪ながら山もとかすむ夕べかな", "行く水遠く梅にほふ里" }, lst.Items.Cast<object>().Select(o => o.ToString()));
                lst.SelectedIndex = 1;
                Gui.Find<Button>(res, "btnViewHonbun").PerformClick();
                await CloseHonbun("minase");
                res.Close();
                // The Renku inputs are saved on close, so they are blanked here to avoid leaking
                // into the next run.
                SetReadings(frame, "", "", 1);   // 閉じる時に保存される入力を空に戻す
            });
        }

        // すべて以外の対象は合計も欄ごとの件数も app= で絞る。選べる対象は連歌大観とすべてだけ
        [Fact]
        public void RenkuRowsMeetWithinKankakuVersesAndOnlyRengaOrAllCanBeChosen()
        {
            RunPaid(WTLogin.TABID.TAB_RENKU, async (main, parent) =>
            {
                WakaFrameRenku frame = Gui.Find<WakaFrameRenku>(main, "RenkuComp");
                // "All" is the default target.
                Assert.True(Gui.Find<RadioButton>(frame, "btnall").Checked);
                SetReadings(frame, "ゆ", "", 1);
                // The total of 4 is cut to 2 once the target is limited to renga.
                Assert.Equal(4, await Gui.StartSearch(frame.Common));   // 水無瀬三吟の2句と芭蕉の2句
                Assert.Equal("4", Gui.Find<TextBox>(frame, "edtNum1").Text);
                // Of the five target buttons, only renga and all are enabled.
                Assert.Equal(new[] { false, false, false, true, true },
                    new[] { "btnkota", "btnkosi", "btnkshu", "btnrenga", "btnall" }.Select(n => Gui.Find<RadioButton>(frame, n).Enabled));
                Gui.Find<RadioButton>(frame, "btnrenga").Checked = true;
                Assert.Equal(2, await Gui.StartSearch(frame.Common));
                Assert.Equal("2", Gui.Find<TextBox>(frame, "edtNum1").Text);
                Gui.Find<RadioButton>(frame, "btnall").Checked = true;
                // The target and inputs are put back before the close saves them.
                SetReadings(frame, "", "", 1);
            });
        }

        // J25: 作者の索引から作者を選ぶとその句の一覧、句を選んで本文
        [Fact]
        public void AuthorTabListsTheHaikuOfTheChosenAuthorAndOpensTheText()
        {
            RunPaid(WTLogin.TABID.TAB_HITO, async (main, parent) =>
            {
                // TAB_HITO opens index 6.
                Assert.Equal(6, Gui.Find<TabControl>(main, "tabControl1").SelectedIndex);
                W2SearchHitoComp comp = Gui.Find<W2SearchHitoComp>(main, "SearchHitoComp");
                TreeView tree = Gui.Find<TreeView>(comp, "treeIndex");
                Assert.Equal(new[] { "松", "与" }, tree.Nodes.Cast<TreeNode>().Select(n => n.Text));
                // The index tree has three levels (initial / full name / short name). Selecting a
                // leaf fills lstHaiku at once.
                tree.SelectedNode = tree.Nodes[1].Nodes[0].Nodes[0];   // 与 / 与謝蕪村 / 蕪村
                ListBox lst = Gui.Find<ListBox>(comp, "lstHaiku");
                Assert.Equal(new[] { "蕪村句集　菜の花や月は東に日は西に", "蕪村句集　春の海終日のたりのたりかな", "蕪村句集　五月雨や大河を前に家二軒" },
                    lst.Items.Cast<object>().Select(o => o.ToString()));
                tree.SelectedNode = tree.Nodes[0].Nodes[0].Nodes[0];   // 松 / 松尾芭蕉 / 芭蕉
                // Choosing another author replaces the list rather than adding to it, and labelNum
                // shows the same count.
                Assert.Equal(4, lst.Items.Count);
                Assert.Equal("4件", Gui.Find<Label>(comp, "labelNum").Text);

                lst.SelectedIndex = 0;
                Gui.Find<Button>(comp, "btnViewHonbun").PerformClick();
                await CloseHonbun("basho");
            });
        }

        // J26: 出典の索引から出典を選ぶとその句の一覧、句を選んで本文
        [Fact]
        public void SourceTabListsTheHaikuOfTheChosenSourceAndOpensTheText()
        {
            RunPaid(WTLogin.TABID.TAB_BOOK, async (main, parent) =>
            {
                // TAB_BOOK opens index 7.
                Assert.Equal(7, Gui.Find<TabControl>(main, "tabControl1").SelectedIndex);
                W2SearchBookComp comp = Gui.Find<W2SearchBookComp>(main, "SearchBookComp");
                TreeView tree = Gui.Find<TreeView>(comp, "treeIndex");
                TreeNode basho = tree.Nodes[0].Nodes[0];   // 芭 / 芭蕉句集
                Assert.Equal(new[] { "春の日", "おくのほそ道", "笈日記" }, basho.Nodes.Cast<TreeNode>().Select(n => n.Text));
                // Index 1 is おくのほそ道, which holds two haiku.
                tree.SelectedNode = basho.Nodes[1];
                ListBox lst = Gui.Find<ListBox>(comp, "lstHaiku");
                Assert.Equal(new[] { "芭蕉句集　夏草や兵どもが夢の跡", "芭蕉句集　閑さや岩にしみ入る蝉の声" }, lst.Items.Cast<object>().Select(o => o.ToString()));

                lst.SelectedIndex = 1;
                Gui.Find<Button>(comp, "btnViewHonbun").PerformClick();
                await CloseHonbun("basho");
            });
        }

        // 有料のタブは 5〜7 番目。タブの戻るはメイン画面を閉じて親に戻る
        [Fact]
        public void PaidTabsSitAtFiveToSevenAndTheirBackButtonCloseTheMainWindow()
        {
            RunPaid(WTLogin.TABID.TAB_KASHU, async (main, parent) =>
            {
                TabControl tabs = Gui.Find<TabControl>(main, "tabControl1");
                // The paid tabs are the last three, after the five ordinary ones, whatever tab was
                // opened.
                Assert.Equal(new[] { "連句検索(連歌・俳文)", "作者別句検索(俳文)", "出典別句検索(俳文)" },
                    tabs.TabPages.Cast<TabPage>().Skip(5).Select(p => p.Text));
                Control c = Gui.Find<Control>(main, "SearchHitoComp");
                // The component's parent is its TabPage. Selecting it makes the back button live
                // on the visible tab.
                tabs.SelectedTab = (TabPage)c.Parent;
                Gui.Find<Button>(c, "btnBack").PerformClick();
                // Back disposes the main window and shows the parent again. RunPaid's finally then
                // skips Close.
                await Gui.Until(() => main.IsDisposed && parent.Visible);
            });
        }

        // 連句検索の入力と条件は閉じる時に保存され、次に開いた時に戻る
        [Fact]
        public void RenkuSettingsAreSavedOnCloseAndRestoredOnOpen()
        {
            // The values found at first open are kept so the second run can write them back.
            string yomi = null;
            decimal kankaku = 0;
            RunPaid(WTLogin.TABID.TAB_RENKU, async (main, parent) =>
            {
                WakaFrameRenku frame = Gui.Find<WakaFrameRenku>(main, "RenkuComp");
                yomi = Gui.Find<TextBox>(frame, "edtYomi1").Text;
                kankaku = Gui.Find<NumericUpDown>(frame, "updKankaku").Value;
                // Row 2 is left as it was; only row 1 and kankaku are changed to check the round
                // trip.
                SetReadings(frame, "ふるいけ", Gui.Find<TextBox>(frame, "edtYomi6").Text, 3);
                await Task.CompletedTask;
            });
            RunPaid(WTLogin.TABID.TAB_RENKU, async (main, parent) =>
            {
                WakaFrameRenku frame = Gui.Find<WakaFrameRenku>(main, "RenkuComp");
                Assert.Equal("ふるいけ", Gui.Find<TextBox>(frame, "edtYomi1").Text);
                Assert.Equal(3, Gui.Find<NumericUpDown>(frame, "updKankaku").Value);
                // Closing this second window saves these restored values, leaving the settings as
                // they were before the test.
                SetReadings(frame, yomi, Gui.Find<TextBox>(frame, "edtYomi6").Text, (int)kankaku);
                await Task.CompletedTask;
            });
        }
    }
}
