using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using waka.gui.lib.Component;
using waka.gui.lib.Controls;
using waka.gui.lib.Form;
using waka.gui.lib.Models;
using waka.lib.Models;
using Xunit;

namespace waka.Tests
{
    // 検索（issue 6）：句・語彙・歌集歌番号の検索、結果一覧、本文の反転、絞り込みと NOT、履歴。
    // 件数は置き換えサーバー（stubs/data）が計算する値
    public class SearchTests : IDisposable
    {
        /// <summary>
        /// Indexes of the search tabs inside tabControl1.
        /// </summary>
        const int TAB_KU = 2, TAB_GOI = 3, TAB_UTABAN = 4;

        // 検索は履歴ファイルに書き足すので、テストの前の中身に戻す
        readonly string histPath_ = WakaUtil.getShioriPath(SHIORITYPE.Hist);
        /// <summary>
        /// Null means no history file existed before the test.
        /// </summary>
        readonly byte[] hist_;

        /// <summary>
        /// xUnit makes a new instance for each test, so the file is saved before and restored after
        /// every test.
        /// </summary>
        public SearchTests()
        {
            hist_ = File.Exists(histPath_) ? File.ReadAllBytes(histPath_) : null;
        }

        public void Dispose()
        {
            // When there was no file before, one the test created is deleted.
            if (hist_ != null) File.WriteAllBytes(histPath_, hist_);
            else if (File.Exists(histPath_)) File.Delete(histPath_);
        }

        // タブを開き、読みの25欄・作者欄・絞り込み欄を空にしてから (欄番号, 読み) で埋める
        static KSSearchCommon Fill(FormWakaMain main, int tab, params (int box, string yomi)[] boxes)
        {
            Gui.Find<TabControl>(main, "tabControl1").SelectedIndex = tab;
            // Any tab other than TAB_KU is treated as the vocabulary tab, so only TAB_KU and
            // TAB_GOI may be passed.
            KSSearchCommon common = tab == TAB_KU ? Gui.Find<WakaSearchKuComp>(main, "SearchKuComp").Common
                                                  : Gui.Find<KSSearchGoiComp>(main, "SearchGoiComp").Common;
            // Boxes from the previous Fill would otherwise still count in the next search.
            Gui.ClearBoxes(common);
            foreach (var b in boxes)
                Gui.Find<KSTextInput>(common.YomiComp, "edtYomi" + b.box).Text = b.yomi;
            return common;
        }

        // 開いた窓（結果、本文、ダイアログ）を閉じてからメイン画面を閉じる。失敗した時にも次のテストに残さない
        static async Task Close(FormWakaMain main)
        {
            // Only visible windows are closed, and the list is copied before closing. The shared
            // result window, which just hides on close, is not reopened.
            foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f != main && f.Visible).ToList())
                f.Close();
            await Gui.CloseMain(main);
        }

        // 歌集・歌番号検索の国歌大観のタブで、歌集（名前と ID）と歌番号から数える
        static KSSearchUtaComp Utaban(FormWakaMain main, string kashu, string id, params string[] bango)
        {
            Gui.Find<TabControl>(main, "tabControl1").SelectedIndex = TAB_UTABAN;
            KSSearchUtaComp kota = Gui.Find<KSSearchUtaComp>(main, "SearchUtaKotaComp0");
            Gui.Find<TextBox>(kota, "edtKashu").Text = kashu;
            // The collection id is read from Tag, as if it had been chosen with the reference
            // button; the name alone does not select the collection.
            Gui.Find<TextBox>(kota, "edtKashu").Tag = id;
            for (int i = 1; i <= 10; i++)
                Gui.Find<TextBox>(kota, "edtUtaban" + i).Text = i <= bango.Length ? bango[i - 1] : "";
            Gui.Find<Button>(kota, "btnSearch").PerformClick();
            return kota;
        }

        static string Num(KSSearchCommon common, int box)
        {
            return Gui.Find<KSTextInput>(common.YomiComp, "edtNum" + box).Text;
        }

        static void Choose(Control root, string name)
        {
            ((RadioButton)root.Controls.Find(name, true).First()).Checked = true;
        }

        static string Status(FormWakaMain main)
        {
            return Gui.Find<StatusStrip>(main, "statusStrip1").Items["StatusStripLabel"].Text;
        }

        // 一覧表示を押し、行が読まれた FormResult を返す。frm は共有の窓、null なら新しく開く窓（絞り込み）
        static async Task<FormResult> View(Control buttons, FormResult frm)
        {
            // The windows already open are recorded so that a newly opened narrowing window can be
            // told apart.
            var old = Application.OpenForms.OfType<FormResult>().ToList();
            // The title is cleared so the wait below cannot match the title of an earlier search.
            if (frm != null) frm.Text = "";
            Gui.Find<Button>(buttons, "btnViewList").PerformClick();
            Func<FormResult> shown = () => frm ?? Application.OpenForms.OfType<FormResult>().FirstOrDefault(f => !old.Contains(f));
            await Gui.Until(() => shown() != null && shown().Visible && shown().Text.StartsWith("検索結果"));
            return shown();
        }

        static List<string> Rows(FormResult frm)
        {
            // Rows are read as WTContent text, not as the list's display strings.
            return Gui.Find<KSListBox>(frm, "lstView").Items.Cast<WTContent>().Select(c => c.Text).ToList();
        }

        // J9 句検索：欄ごとの件数と合計。行の中は OR、行と行は AND、'-' は除く
        [Fact]
        public void KuSearchCountsEachBoxAndTheTotal()
        {
            Gui.Run(async () =>
            {
                FormWakaMain main = await Gui.OpenMain();
                try
                {
                    // Each box is counted alone (8 and 7), and the total 2 holds only the verses
                    // matching both rows.
                    KSSearchCommon ku = Fill(main, TAB_KU, (1, "はる"), (6, "*けり$"));
                    Assert.Equal(2, await Gui.StartSearch(ku));
                    Assert.Equal("8", Num(ku, 1));
                    Assert.Equal("7", Num(ku, 6));
                    Assert.True(Gui.Find<Button>(ku.SearchButtonsComp, "btnViewList").Enabled);
                    Assert.Equal("データの取得を完了しました", Status(main));

                    Fill(main, TAB_KU, (1, "ほととぎす"));
                    Assert.Equal(0, await Gui.StartSearch(ku));
                    Assert.Equal("0", Num(ku, 1));
                    // With zero hits the list button is disabled.
                    Assert.False(Gui.Find<Button>(ku.SearchButtonsComp, "btnViewList").Enabled);

                    // The '-' in box 2 marks words to exclude. With box counts 4, 2 and 1, the
                    // total is 3.
                    Fill(main, TAB_KU, (1, "あきのゆふぐれ$"), (2, "-こころなき"), (3, "ふるいけ"));
                    Assert.Equal(3, await Gui.StartSearch(ku));
                    Assert.Equal("4", Num(ku, 1));
                    Assert.Equal("2", Num(ku, 2));
                    Assert.Equal("1", Num(ku, 3));
                }
                finally
                {
                    await Close(main);
                }
            });
        }

        // J9 検索対象1（歌集）・検索対象2（本文のみ/解題のみ）・国歌大観の作者欄で合計が絞られる
        [Fact]
        public void KuSearchChoicesNarrowTheTotal()
        {
            Gui.Run(async () =>
            {
                FormWakaMain main = await Gui.OpenMain();
                try
                {
                    KSSearchCommon ku = Fill(main, TAB_KU, (1, "*けり$"));
                    Assert.Equal(7, await Gui.StartSearch(ku));
                    // btnkosi narrows the 7 hits to 2. The options are set back to all before the
                    // next check.
                    Choose(ku.SearchButtonsComp, "btnkosi");
                    Assert.Equal(2, await Gui.StartSearch(ku));
                    Choose(ku.SearchButtonsComp, "btnall");
                    Choose(ku.SearchButtonsComp, "rdoKashuOnly");
                    Assert.Equal(7, await Gui.StartSearch(ku));
                    Choose(ku.SearchButtonsComp, "rdoKaidaiOnly");
                    // Limited to the kaidai, the reading matches nothing.
                    Assert.Equal(0, await Gui.StartSearch(ku));
                    Choose(ku.SearchButtonsComp, "rdoKashuAll");

                    // 作者欄は国歌大観だけを選んだ時に使える
                    TextBox hito = Gui.Find<TextBox>(ku.SearchKotaHito, "edtHito");
                    // The author box is enabled only while btnkota alone is chosen.
                    Assert.False(ku.SearchKotaHito.Enabled);
                    Choose(ku.SearchButtonsComp, "btnkota");
                    Assert.True(ku.SearchKotaHito.Enabled);
                    // Fill empties the author box as well, so the author has to be typed again
                    // after each Fill.
                    Fill(main, TAB_KU, (1, "はな"));
                    Assert.Equal(2, await Gui.StartSearch(ku));
                    hito.Text = "小野小町";
                    Assert.Equal(1, await Gui.StartSearch(ku));
                    Fill(main, TAB_KU);
                    hito.Text = "小野小町";
                    // With no readings, the author by itself counts that author's 2 poems.
                    Assert.Equal(2, await Gui.StartSearch(ku));
                    Choose(ku.SearchButtonsComp, "btnall");
                }
                finally
                {
                    await Close(main);
                }
            });
        }

        // J10 語彙検索：合計も出る。歌集の選択で使えるオプションが変わり、waka=・bochu= で絞られる
        [Fact]
        public void GoiSearchComputesTheTotalWithItsOptions()
        {
            Gui.Run(async () =>
            {
                FormWakaMain main = await Gui.OpenMain();
                // The option panel is fetched before try so the finally can reset its radio
                // buttons.
                KSSearchCommon goi = Fill(main, TAB_GOI, (1, "!*春"));
                Control opt = goi.SearchGoiOptComp;
                try
                {
                    Assert.Equal(12, await Gui.StartSearch(goi));
                    Assert.Equal("12", Num(goi, 1));
                    Assert.True(Gui.Find<Button>(goi.SearchButtonsComp, "btnViewList").Enabled);
                    Fill(main, TAB_GOI, (1, "ほととぎす"));
                    Assert.Equal(0, await Gui.StartSearch(goi));
                    Fill(main, TAB_GOI, (1, "!*春"), (2, "-!*花"));
                    // NOT on 花 in box 2 removes 1 of the 12 hits, leaving 11.
                    Assert.Equal(11, await Gui.StartSearch(goi));

                    Choose(goi.SearchButtonsComp, "btnkota");
                    Assert.True(Gui.Find<CheckBox>(opt, "chkRangeKotaJo").Enabled);
                    Assert.False(Gui.Find<CheckBox>(opt, "chkRangeKosiJo").Enabled);
                    Fill(main, TAB_GOI, (1, "!*春"));
                    Assert.Equal(7, await Gui.StartSearch(goi));
                    // 一つ外すと全共通も外れ、残りの欄だけが waka= で送られる
                    Gui.Find<CheckBox>(opt, "chkRangeKotaJo").Checked = false;
                    // Unchecking one range also unchecks "all", and rechecking it below sets "all"
                    // again.
                    Assert.False(Gui.Find<CheckBox>(opt, "chkRangeAll").Checked);
                    Assert.Equal(4, await Gui.StartSearch(goi));
                    Gui.Find<CheckBox>(opt, "chkRangeKotaJo").Checked = true;
                    Assert.True(Gui.Find<CheckBox>(opt, "chkRangeAll").Checked);

                    // 私家集の傍書・注：含む / 含まない（その欄は枠の中に見える）
                    Choose(goi.SearchButtonsComp, "btnkosi");
                    Assert.False(Gui.Find<CheckBox>(opt, "chkRangeKotaJo").Enabled);
                    // The Kosi bousho group must fit inside the option panel so it can be seen.
                    Assert.True(Gui.Find<GroupBox>(opt, "grpKosiBousho").Bottom <= opt.Height);
                    Fill(main, TAB_GOI, (1, "!*紅"));
                    Assert.Equal(2, await Gui.StartSearch(goi));
                    Choose(opt, "rdoKosiBoushoOther");
                    Assert.Equal(1, await Gui.StartSearch(goi));
                }
                finally
                {
                    // The options are set back to include-all and all collections before the
                    // window closes.
                    Choose(opt, "rdoKosiBoushoAll");
                    Choose(goi.SearchButtonsComp, "btnall");
                    await Close(main);
                }
            });
        }

        // J11 歌集・歌番号検索：各サブタブで、参照で選んだ歌集（Tag の id）と歌番号から歌を数える
        [Fact]
        public void UtabanSearchCountsPoemsByCollectionAndNumbers()
        {
            Gui.Run(async () =>
            {
                FormWakaMain main = await Gui.OpenMain();
                try
                {
                    Gui.Find<TabControl>(main, "tabControl1").SelectedIndex = TAB_UTABAN;
                    // Each entry is (collection name, id, poem count) for sub-tab i, whose
                    // component is SearchUtaKotaComp{i}.
                    var subs = new[] { ("古今和歌集", "1", 5), ("業平集", "11", 3), ("俊頼髄脳", "21", 2), ("水無瀬三吟百韻", "31", 4) };
                    for (int i = 0; i < subs.Length; i++)
                    {
                        Gui.Find<TabControl>(main, "ksUtaTabControl1").SelectedIndex = i;
                        KSSearchUtaComp uta = Gui.Find<KSSearchUtaComp>(main, "SearchUtaKotaComp" + i);
                        Gui.Find<TextBox>(uta, "edtKashu").Text = subs[i].Item1;
                        Gui.Find<TextBox>(uta, "edtKashu").Tag = subs[i].Item2;
                        Gui.Find<Button>(uta, "btnSearch").PerformClick();
                        Assert.Equal(subs[i].Item3, uta.TotalEdit);
                        Assert.True(Gui.Find<Button>(uta, "btnViewList").Enabled);
                    }

                    Gui.Find<TabControl>(main, "ksUtaTabControl1").SelectedIndex = 0;
                    // The blank second number is skipped, so 113 and 53 give 2 poems.
                    KSSearchUtaComp kota = Utaban(main, "古今和歌集", "1", "113", "", "53");
                    Assert.Equal(2, kota.TotalEdit);
                    FormResult frm = await View(kota, FormResult.Instance);
                    Assert.Equal(new[] { "世の中にたえて桜のなかりせば春の心はのどけからまし", "花の色はうつりにけりないたづらにわが身世にふるながめせしまに" }, Rows(frm));
                    frm.Close();

                    // A number not in the collection gives 0, which disables the list button.
                    Utaban(main, "古今和歌集", "1", "9999");
                    Assert.Equal(0, kota.TotalEdit);
                    Assert.False(Gui.Find<Button>(kota, "btnViewList").Enabled);
                }
                finally
                {
                    await Close(main);
                }
            });
        }

        // J12 結果一覧：一覧表示で当たりの行が出る。並び替え、選択とコピー、選択解除、簡易/詳細表示
        [Fact]
        public void ResultWindowListsSortsAndCopiesTheHits()
        {
            Gui.Run(async () =>
            {
                FormWakaMain main = await Gui.OpenMain();
                try
                {
                    KSSearchCommon ku = Fill(main, TAB_KU, (1, "はな"));
                    Assert.Equal(5, await Gui.StartSearch(ku));
                    FormResult frm = await View(ku.SearchButtonsComp, FormResult.Instance);
                    KSListBox lst = Gui.Find<KSListBox>(frm, "lstView");
                    Assert.Equal("検索結果 検索条件=はな", frm.Text);
                    Assert.Equal("5", Gui.Find<TextBox>(frm, "edtNum").Text);
                    // Default order by utaid. Sorting by first verse is unavailable for these
                    // results.
                    Assert.Equal(new[] { "1011", "1106", "2102", "3004", "3102" }, lst.Items.Cast<WTContent>().Select(c => c["utaid"]));
                    Assert.Equal("見渡せば花も紅葉もなかりけり浦の苫屋の秋の夕暮", Rows(frm)[1]);
                    Assert.False(Gui.Find<RadioButton>(frm, "rdoSortHatuku").Enabled);

                    Choose(frm, "rdoSortYear");
                    Assert.Equal(new[] { "1011", "3004", "2102", "1106", "3102" }, lst.Items.Cast<WTContent>().Select(c => c["utaid"]));
                    Choose(frm, "rdoSortKansu");
                    Assert.Equal("1011", ((WTContent)lst.Items[0])["utaid"]);

                    lst.SetSelected(0, true);
                    lst.SetSelected(1, true);
                    // edtSel counts the selected rows.
                    Assert.Equal("2", Gui.Find<TextBox>(frm, "edtSel").Text);
                    Gui.Find<Button>(frm, "btnCopy").PerformClick();
                    // Each copied row ends with a newline, the last one included.
                    Assert.Equal(Rows(frm)[0] + Environment.NewLine + Rows(frm)[1] + Environment.NewLine, Clipboard.GetText());
                    Gui.Find<Button>(frm, "btnDeselect").PerformClick();
                    Assert.Empty(lst.SelectedItems);
                    Assert.Equal("0", Gui.Find<TextBox>(frm, "edtSel").Text);

                    Button view = Gui.Find<Button>(frm, "btnViewChange");
                    view.PerformClick();
                    Assert.Equal("詳細表示", view.Text);
                    view.PerformClick();
                    Assert.Equal("簡易表示", view.Text);
                    frm.Close();
                    // The shared result window only hides when the user closes it.
                    Assert.False(frm.Visible);
                    // アプリの終了・シャットダウンの閉じるは取り消さない（利用者の閉じるだけが隠す）
                    var exit = new FormClosingEventArgs(CloseReason.ApplicationExitCall, false);
                    // OnFormClosing is protected, so it is called through reflection to simulate
                    // an application-exit close, which must not be cancelled.
                    typeof(Form).GetMethod("OnFormClosing", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(frm, new object[] { exit });
                    Assert.False(exit.Cancel);
                }
                finally
                {
                    await Close(main);
                }
            });
        }

        // J13 当たりを開く：本文表示で本文の窓が開き、当たりの行が反転、語彙の検索語が赤字になる
        [Fact]
        public void OpeningAHitMarksItsLinesAndTheSearchWords()
        {
            Gui.Run(async () =>
            {
                FormWakaMain main = await Gui.OpenMain();
                try
                {
                    KSSearchCommon goi = Fill(main, TAB_GOI, (1, "!*苫屋"));
                    Assert.Equal(2, await Gui.StartSearch(goi));
                    FormResult frm = await View(goi.SearchButtonsComp, FormResult.Instance);
                    // The search word is kept without its "!*" prefix: "!*苫屋" becomes "苫屋".
                    Assert.Equal(new List<string> { "苫屋" }, frm.SearchTexts);
                    KSListBox lst = Gui.Find<KSListBox>(frm, "lstView");
                    lst.SetSelected(0, true);
                    // The count before the click lets the wait detect the new text window, taken
                    // as the last in the list.
                    int before = KSFormList.Instance.FormList.Count;
                    Gui.Find<Button>(frm, "btnViewHonbun").PerformClick();
                    await Gui.Until(() => KSFormList.Instance.FormList.Count > before);
                    FormHonbun hbn = KSFormList.Instance.FormList.Last();
                    WakaTextView view = Gui.Find<WakaTextView>(hbn, "wwTextView");
                    // The text is loaded after the window opens, so the test waits for paragraphs
                    // before reading marks.
                    await Gui.Until(() => view.getStory()?.Paras.Count > 0);
                    Assert.Equal("shinkokin", hbn.FileName);
                    var texts = view.getStory().Paras.SelectMany(p => p.TagTexts).ToList();
                    // The reversed text must include the hit's line but not 心なき.
                    string hanten = string.Concat(texts.Where(t => (t.TagFlag & WakaStoryReader.TAG_HANTEN) != 0).Select(t => t.Text));
                    Assert.Contains("苫屋", hanten);
                    Assert.DoesNotContain("心なき", hanten);
                    Assert.Equal(new[] { "苫屋" }, texts.Where(t => (t.TagFlag & WakaStoryReader.TAG_AKAJI) != 0).Select(t => t.Text));
                    hbn.Close();
                    frm.Close();

                    // 次の歌集・歌番号検索の結果は、語彙の条件も赤字の語も持ち越さない
                    frm = await View(Utaban(main, "古今和歌集", "1", "53"), FormResult.Instance);
                    Assert.Equal("検索結果 検索条件=", frm.Text);
                    // A search by collection and number leaves no search words, so nothing is
                    // marked red.
                    Assert.Null(frm.SearchTexts);
                    frm.Close();
                }
                finally
                {
                    await Close(main);
                }
            });
        }

        // J14 絞り込み：結果から開く新しいメイン画面は結果の中だけを検索し、NOT は当たりを除く
        [Fact]
        public void NarrowingSearchesWithinTheResult()
        {
            Gui.Run(async () =>
            {
                FormWakaMain main = await Gui.OpenMain();
                FormWakaMain sub = null;
                FormResult res = null;
                try
                {
                    KSSearchCommon ku = Fill(main, TAB_KU, (1, "はな"));
                    Assert.Equal(5, await Gui.StartSearch(ku));
                    FormResult frm = await View(ku.SearchButtonsComp, FormResult.Instance);
                    // NOT is unavailable in the main window and enabled only in the narrowing
                    // window.
                    Assert.False(ku.SearchButtonsComp.ChkNotSearch.Enabled);
                    Gui.Find<Button>(frm, "btnSearchShibori").PerformClick();
                    await Gui.Until(() => (sub = Application.OpenForms.OfType<FormWakaMain>().FirstOrDefault(f => f != main && f.Visible)) != null);
                    Assert.EndsWith("絞り込み(5件の検索結果に対して)", sub.Text);
                    Assert.Equal(TAB_KU, Gui.Find<TabControl>(sub, "tabControl1").SelectedIndex);

                    KSSearchCommon inner = Fill(sub, TAB_KU, (1, "*けり$"));
                    Assert.True(inner.SearchButtonsComp.ChkNotSearch.Enabled);
                    Assert.Equal(2, await Gui.StartSearch(inner));
                    inner.SearchButtonsComp.ChkNotSearch.Checked = true;
                    // NOT turns the 2 hits inside the 5 results into the other 3 (5 - 2 = 3).
                    Assert.Equal(3, await Gui.StartSearch(inner));
                    // Passing null waits for a new result window; narrowing does not use the
                    // shared instance.
                    res = await View(inner.SearchButtonsComp, null);
                    Assert.NotSame(FormResult.Instance, res);
                    Assert.Equal(new[] { "1011", "2102", "3004" }, Gui.Find<KSListBox>(res, "lstView").Items.Cast<WTContent>().Select(c => c["utaid"]));
                    frm.Close();

                    // 歌集・歌番号検索も結果の中だけを数える（古今和歌集の5首のうち結果にあるのは1首）
                    Assert.Equal(1, Utaban(sub, "古今和歌集", "1").TotalEdit);
                }
                finally
                {
                    // The narrowing windows are disposed before the main window is closed.
                    res?.Dispose();
                    sub?.Dispose();
                    await Close(main);
                }
            });
        }

        // NOT 絞り込み：どれにも当たらない語の NOT は結果を全部残し、全部に当たる語の NOT は 0 件
        [Fact]
        public void NotNarrowingKeepsWhatTheWordsMiss()
        {
            Gui.Run(async () =>
            {
                FormWakaMain main = await Gui.OpenMain();
                FormWakaMain sub = null;
                try
                {
                    KSSearchCommon ku = Fill(main, TAB_KU, (1, "みわたせば"));
                    Assert.Equal(2, await Gui.StartSearch(ku));
                    FormResult frm = await View(ku.SearchButtonsComp, FormResult.Instance);
                    Gui.Find<Button>(frm, "btnSearchShibori").PerformClick();
                    await Gui.Until(() => (sub = Application.OpenForms.OfType<FormWakaMain>().FirstOrDefault(f => f != main && f.Visible)) != null);
                    frm.Close();

                    KSSearchCommon inner = Fill(sub, TAB_KU, (1, "ほととぎす"));
                    inner.SearchButtonsComp.ChkNotSearch.Checked = true;
                    // A word that matches none of the 2 results keeps both, and a word that
                    // matches both leaves 0.
                    Assert.Equal(2, await Gui.StartSearch(inner));
                    Fill(sub, TAB_KU, (1, "*ゆふぐれ$"));
                    Assert.Equal(0, await Gui.StartSearch(inner));
                }
                finally
                {
                    sub?.Dispose();
                    await Close(main);
                }
            });
        }

        // 読みの書き方：清濁は区別しない
        [Fact]
        public void ReadingSyntaxSelectsTheHits()
        {
            Gui.Run(async () =>
            {
                FormWakaMain main = await Gui.OpenMain();
                try
                {
                    // Voiced and unvoiced kana match alike, so this reading still finds 1.
                    KSSearchCommon ku = Fill(main, TAB_KU, (1, "かはつ"));
                    Assert.Equal(1, await Gui.StartSearch(ku));
                    Assert.Equal("1", Num(ku, 1));
                }
                finally
                {
                    await Close(main);
                }
            });
        }

        // J17 履歴：検索ごとに履歴ファイルへ書き足し、履歴ボタンの一覧（同じ種類だけ、新しい順）で選ぶと欄が埋まる
        [Fact]
        public void HistoryFileRoundTripRefillsTheBoxes()
        {
            Gui.Run(async () =>
            {
                WakaKankyo knk = Gui.Login();
                // The user's history setting is kept and restored in the finally.
                bool save = knk.SaveHistory;
                FormWakaMain main = await Gui.OpenMain();
                try
                {
                    knk.SaveHistory = true;
                    // The file starts empty, so only this test's three searches are in it.
                    if (File.Exists(histPath_)) File.Delete(histPath_);
                    KSSearchCommon ku = Fill(main, TAB_KU, (1, "ほととぎす"));
                    await Gui.StartSearch(ku);
                    Fill(main, TAB_KU, (1, "はな"), (6, "*けり$"));
                    await Gui.StartSearch(ku);
                    KSSearchCommon goi = Fill(main, TAB_GOI, (1, "!*春"));
                    await Gui.StartSearch(goi);

                    Fill(main, TAB_KU);
                    List<string> items = null;
                    // The handler is registered before the click so it is in place when the
                    // history window appears.
                    Task pick = Gui.WhenShown("FormShiori", f =>
                    {
                        ListBox lst = f.Controls.OfType<ListBox>().Single();
                        items = lst.Items.Cast<object>().Select(o => o.ToString()).ToList();
                        f.Controls.OfType<Button>().Single(b => b.Text == "呼出し").PerformClick();
                    });
                    Gui.Find<Button>(ku.SearchButtonsComp, "btnHist").PerformClick();
                    await pick;
                    // The vocabulary search is left out, since only the same kind is listed, and
                    // the newest entry comes first.
                    Assert.Equal(2, items.Count);
                    // Boxes of one entry are joined with " / ".
                    Assert.EndsWith("はな / *けり$", items[0]);
                    Assert.EndsWith("ほととぎす", items[1]);
                    Assert.Equal("はな", Gui.Find<KSTextInput>(ku.YomiComp, "edtYomi1").Text);
                    Assert.Equal("*けり$", Gui.Find<KSTextInput>(ku.YomiComp, "edtYomi6").Text);

                    // 歌集・歌番号の履歴ボタンは（履歴を書かないので）空の一覧を開く
                    Gui.Find<TabControl>(main, "tabControl1").SelectedIndex = TAB_UTABAN;
                    // -1 shows whether the handler ran at all.
                    int count = -1;
                    Task empty = Gui.WhenShown("FormShiori", f =>
                    {
                        count = f.Controls.OfType<ListBox>().Single().Items.Count;
                        f.Close();
                    });
                    Gui.Find<Button>(Gui.Find<KSSearchUtaComp>(main, "SearchUtaKotaComp0"), "btnHist").PerformClick();
                    await empty;
                    Assert.Equal(0, count);
                }
                finally
                {
                    knk.SaveHistory = save;
                    await Close(main);
                }
            });
        }

        // J9 条件クリアは確認のあとで欄を空にする
        [Fact]
        public void ClearAsksThenEmptiesTheBoxes()
        {
            Gui.Run(async () =>
            {
                FormWakaMain main = await Gui.OpenMain();
                try
                {
                    KSSearchCommon ku = Fill(main, TAB_KU, (1, "はな"), (7, "*けり$"));
                    Assert.Equal(2, await Gui.StartSearch(ku));
                    Button clear = Gui.Find<Button>(ku.SearchButtonsComp, "btnClear");

                    // Cancel at the confirmation must leave the boxes untouched.
                    Task no = Gui.WhenShown("MessageBoxForm", f => f.DialogResult = DialogResult.Cancel);
                    clear.PerformClick();
                    await no;
                    Assert.Equal("はな", Gui.Find<KSTextInput>(ku.YomiComp, "edtYomi1").Text);

                    Task yes = Gui.WhenShown("MessageBoxForm", f => f.DialogResult = DialogResult.OK);
                    clear.PerformClick();
                    await yes;
                    Assert.True(ku.YomiComp.isEmpty());
                    Assert.Equal("", Num(ku, 1));
                }
                finally
                {
                    await Close(main);
                }
            });
        }

        // J12 結果の印刷：印刷ダイアログで OK を押すと、当たりの5行がプリンター（cups-pdf、~/PDF）に1頁の PDF で出る
        [Fact]
        public void ResultWindowPrintsTheHits()
        {
            Gui.Run(async () =>
            {
                FormWakaMain main = await Gui.OpenMain();
                try
                {
                    KSSearchCommon ku = Fill(main, TAB_KU, (1, "はな"));
                    Assert.Equal(5, await Gui.StartSearch(ku));
                    FormResult frm = await View(ku.SearchButtonsComp, FormResult.Instance);
                    // The five hits fit on one printed page.
                    Assert.Equal(1, await Gui.PrintedPages(() => Gui.Find<Button>(frm, "btnPrint").PerformClick()));
                }
                finally
                {
                    await Close(main);
                }
            });
        }
    }
}
