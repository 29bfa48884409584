using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Forms;
using waka.gui.lib.Component;
using waka.gui.lib.Controls;
using waka.gui.lib.Form;
using waka.gui.lib.Models;
using waka.lib.Models;
using waka.lib.Repositories;
using wakalib.login.Models;
using Xunit;

namespace waka.Tests
{
    // 作品一覧・解題一覧と本文表示（issue 5）：置き換えサーバー（localhost:7071）のデータで、起動と同じにメイン画面から
    public class WorksTextTests
    {
        // 一覧コンポーネントの副タブを選び、その一覧が読まれるまで待つ
        private static async Task<ListBox> selectTab(WakaKashuListComp comp, string tab)
        {
            TabControl tc = Gui.Find<TabControl>(comp, "tabControl1");
            tc.SelectedTab = tc.TabPages.Cast<TabPage>().First(p => p.Text == tab);
            // Read after the tab changes, because which list box is current follows the selected
            // sub-tab.
            ListBox lst = comp.GetCurrentListBox();
            // A list that stays empty never meets this wait.
            await Gui.Until(() => lst.Items.Count > 0);
            return lst;
        }

        private static string[] titles(ListBox lst)
        {
            return lst.Items.Cast<object>().Select(o => o.ToString()).ToArray();
        }

        private static FormHonbun honbun(string fname, WTLogin.AppType app = WTLogin.AppType.kota)
        {
            return KSFormList.Instance.findForm(fname, app);
        }

        // 本文の組版が済み、窓・丁数のコンボが埋まる（最後に窓の見出しが付く）まで待つ
        private static async Task<FormHonbun> whenComposed(string fname, WTLogin.AppType app = WTLogin.AppType.kota)
        {
            // The form is looked up again on every poll, since it may not be in KSFormList yet
            // when polling starts.
            await Gui.Until(() => honbun(fname, app) != null && Gui.Find<Label>(honbun(fname, app), "lblMado1").Text == "◆表題・巻名等");
            return honbun(fname, app);
        }

        // 一覧で title を選び「本文表示」を押す
        private static async Task<FormHonbun> openFromList(WakaKashuListComp comp, string tab, string title, string fname,
            WTLogin.AppType app = WTLogin.AppType.kota)
        {
            ListBox lst = await selectTab(comp, tab);
            // The list can hold several selections, so old ones are cleared first. A title not in
            // the list gives -1 and leaves nothing selected.
            lst.ClearSelected();
            lst.SelectedIndex = Array.IndexOf(titles(lst), title);
            Gui.Find<Button>(comp, "btnViewHonbun").PerformClick();
            return await whenComposed(fname, app);
        }

        private static void closeAllTexts()
        {
            KSFormList.Instance.closeAllForms();
        }

        // 起動と同じにメイン画面を開いて job を動かし、最後に本文の窓とメイン画面を閉じる
        private static void withMain(Func<FormWakaMain, Task> job)
        {
            Gui.Run(async () =>
            {
                FormWakaMain main = await Gui.OpenMain();
                try
                {
                    await job(main);
                }
                finally
                {
                    // Text windows close before the main window. Main may already be disposed if
                    // the job closed it itself, as the Back menu test does.
                    closeAllTexts();
                    if (!main.IsDisposed) await Gui.CloseMain(main);
                }
            });
        }

        // 画面の protected な OnXxx を呼び、利用者の操作と同じイベントを起こす
        private static void raise(Control c, string method, EventArgs e)
        {
            Type t = c.GetType();
            MethodInfo m = null;
            // DeclaredOnly finds only methods declared on t itself, so the loop climbs base types
            // until one declares the method, such as OnMouseMove on Control.
            while (m == null && t != null)
            {
                m = t.GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly);
                t = t.BaseType;
            }
            m.Invoke(c, new object[] { e });
        }

        // 開いたフォーム（モーダルを含む）が見えるまで待つ
        private static async Task<Form> whenOpen(Func<Form, bool> match)
        {
            Form f = null;
            // Only visible forms count. A form closed by hiding stays in OpenForms, as the search
            // list does.
            await Gui.Until(() => (f = Application.OpenForms.Cast<Form>().FirstOrDefault(o => o.Visible && match(o))) != null);
            return f;
        }

        // ダイアログが開くのを待ち、look で中を見て（操作して）から、まだ開いていれば閉じる（モーダルの間も UI スレッドで動く）
        private static async Task closeWhenOpen(Func<Form, bool> match, Action<Form> look)
        {
            Form f = await whenOpen(match);
            try
            {
                look(f);
            }
            finally
            {
                // look may already have closed it, for example by pressing Save.
                if (f.Visible) f.Close();
            }
        }

        private static bool isMono(Form f, string type)
        {
            // Matches by full type name including the nested part, e.g. "System.Windows.Forms." +
            // "MessageBox+MessageBoxForm".
            return f.GetType().FullName == "System.Windows.Forms." + type;
        }

        // 本文の上でマウスを動かし、手のカーソル（図版・参照リンク）になる位置を右から探す
        private static Point findHand(WakaTextView view, float yPtFrom, float yPtTo)
        {
            for (float ypt = yPtFrom; ypt <= yPtTo; ypt += 4)
            {
                // Points become pixels at 96 per 72, plus a 25 pixel offset: ypt 50 gives 25 +
                // 66.6, so y is 91.
                int y = (int)(25 + ypt * 96 / 72);
                // Scans from the right edge in 3 pixel steps, so the rightmost link on the row
                // wins.
                for (int x = view.Width - 1; x >= 0; x -= 3)
                {
                    // Reset before each move so that a Hand left by an earlier position can't
                    // count.
                    Cursor.Current = Cursors.Default;
                    raise(view, "OnMouseMove", new MouseEventArgs(MouseButtons.None, 0, x, y, 0));
                    if (Cursor.Current == Cursors.Hand) return new Point(x, y);
                }
            }
            // If no position in the range shows the hand cursor, the test fails.
            throw new Exception("リンクがない");
        }

        private static void click(WakaTextView view, Point p)
        {
            // Down then up at the same point, as a real click.
            raise(view, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, p.X, p.Y, 0));
            raise(view, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, p.X, p.Y, 0));
        }

        // 1. 作品一覧：副タブごとにその集の作品、集成立年順で並べ替え（ほかの副タブも次に開くとその順）
        [Fact]
        public void WorksListShowsEachCollectionAndSortsByYear()
        {
            withMain(async main =>
            {
                var comp = Gui.Find<WakaKashuListComp>(main, "ListCompKashu");
                Assert.Equal(new[] { "国歌大観", "私家集大成", "歌書集成", "連歌大観", "すべて" },
                    Gui.Find<TabControl>(comp, "tabControl1").TabPages.Cast<TabPage>().Select(p => p.Text));
                Assert.Equal(new[] { "業平集", "山家集" }, titles(await selectTab(comp, "私家集大成")));
                Assert.Equal(new[] { "俊頼髄脳", "近代秀歌" }, titles(await selectTab(comp, "歌書集成")));
                Assert.Equal(new[] { "水無瀬三吟百韻", "湯山三吟百韻" }, titles(await selectTab(comp, "連歌大観")));
                ListBox all = await selectTab(comp, "すべて");
                Assert.Equal(new[] { "古今和歌集", "新古今和歌集", "業平集", "山家集", "俊頼髄脳", "近代秀歌", "水無瀬三吟百韻", "湯山三吟百韻" }, titles(all));

                await selectTab(comp, "国歌大観");
                // Year order is set while on 国歌大観, and すべて picks it up when it is opened next.
                Gui.Find<RadioButton>(comp, "rdoOrderYear").Checked = true;
                all = await selectTab(comp, "すべて");
                Assert.Equal(new[] { "業平集", "古今和歌集", "俊頼髄脳", "山家集", "新古今和歌集", "近代秀歌", "水無瀬三吟百韻", "湯山三吟百韻" }, titles(all));
                // Puts volume order back and waits for すべて to reload in it, so later steps see the
                // default order.
                Gui.Find<RadioButton>(comp, "rdoOrderKansu").Checked = true;
                await Gui.Until(() => all.Items.Count > 0 && all.Items[0].ToString() == "古今和歌集");
            });
        }

        // 1. 俳文学大系の木の副タブ（SEIHIN の種別はテストが設定して戻す）では並び順を選べず、すべて では選べる
        [Fact]
        public void HaikuTreeTabDisablesTheSortOrder()
        {
            WakaKankyo knk = Gui.Login();
            Gui.Run(async () =>
            {
                // The login type is switched for this test and restored in finally, so a failed
                // assertion can't leave it on SEIHIN.
                knk.LoginType = WTLogin.LOGINTYPE.SEIHIN;
                Form host = new Form();
                try
                {
                    // Built on its own host form instead of the main window, with the haiku list
                    // type.
                    var comp = new WakaKashuListComp { ListType = Constant.HonbunType.HAIKU };
                    host.Controls.Add(comp);
                    host.Show();
                    await comp.init();
                    TabControl tc = Gui.Find<TabControl>(comp, "tabControl1");
                    GroupBox junjo = Gui.Find<GroupBox>(comp, "grpJunjo");
                    tc.SelectedTab = tc.TabPages["TabPageHaiku"];
                    Assert.False(junjo.Enabled);
                    tc.SelectedTab = tc.TabPages["TabPageAll"];
                    Assert.True(junjo.Enabled);
                    // Waits for the list to load before the host is closed.
                    await Gui.Until(() => comp.GetCurrentListBox().Items.Count > 0);
                }
                finally
                {
                    knk.LoginType = waka.start.Program.LoginType;
                    host.Close();
                }
            });
        }

        // 2. 解題一覧：同じ副タブに解題の項目
        [Fact]
        public void CommentaryListShowsTheCommentaries()
        {
            withMain(async main =>
            {
                // Switches to the second tab first, where the commentary list lives.
                Gui.Find<TabControl>(main, "tabControl1").SelectedIndex = 1;
                var comp = Gui.Find<WakaKashuListComp>(main, "ListCompKaidai");
                Assert.Equal(new[] { "古今和歌集 解題", "新古今和歌集 解題" }, titles(await selectTab(comp, "国歌大観")));
                Assert.Equal(new[] { "水無瀬三吟百韻 解題", "湯山三吟百韻 解題" }, titles(await selectTab(comp, "連歌大観")));
            });
        }

        // 3. 本文表示：縦書きの本文、ページ送り、窓コンボ、丁数ジャンプ
        [Fact]
        public void OpenTextFromListAndMoveThroughIt()
        {
            withMain(async main =>
            {
                var comp = Gui.Find<WakaKashuListComp>(main, "ListCompKashu");
                FormHonbun f = await openFromList(comp, "国歌大観", "古今和歌集", "kokin");
                Assert.Equal("国歌大観 古今和歌集 -日本文学Web図書館(2026.2)-", f.Text);
                var view = Gui.Find<WakaTextView>(f, "wwTextView");
                // The text arrives after the window is composed, so it is awaited separately.
                await Gui.Until(() => view.DownloadText?.Contains("年の内に春はきにけり") == true);
                var left = Gui.Find<ComboBox>(f, "cmbMadoLeft");
                Assert.Equal(new[] { "春歌上", "春歌下", "秋歌上" }, left.Items.Cast<object>().Select(o => o.ToString()));
                var right = Gui.Find<ComboBox>(f, "cmbMadoRight");
                Assert.Equal(new[] { "一 年の内に", "二 袖ひちて", "五三 世の中に" }, right.Items.Cast<object>().Select(o => o.ToString()));

                var hs = Gui.Find<HScrollBar>(f, "hScrollBar");
                Assert.Equal(0, hs.Value);
                Gui.Find<Button>(f, "btnNext").PerformClick();
                Assert.True(hs.Value > 0);
                Gui.Find<Button>(f, "btnTop").PerformClick();
                Assert.Equal(0, hs.Value);

                // Left moves one line forward (0 to 1), and Home goes back to the start.
                raise(view, "OnPreviewKeyDown", new PreviewKeyDownEventArgs(Keys.Left));
                Assert.Equal(1, hs.Value);
                raise(view, "OnPreviewKeyDown", new PreviewKeyDownEventArgs(Keys.Home));
                Assert.Equal(0, hs.Value);

                // 窓：秋歌上（行番16、16段目）を選ぶと、その3行前からを出し、部立名等はその子になる
                left.SelectedIndex = 2;
                // Setting SelectedIndex in code raises no SelectionChangeCommitted, so the user's
                // commit is raised by hand.
                raise(left, "OnSelectionChangeCommitted", EventArgs.Empty);
                // Row 16 is index 15, and starting 3 rows earlier gives 12.
                Assert.Equal(15 - 3, hs.Value);
                Assert.Equal(new[] { "一六九 秋来ぬと" }, right.Items.Cast<object>().Select(o => o.ToString()));

                // 丁数：一オ（行番2）・一ウ（11）・二オ（17）。< で次へ、> で前へ、先頭から前へは末尾に回る
                var chosu = Gui.Find<ComboBox>(f, "cmbChosu");
                Assert.Equal(new[] { "一オ", "一ウ", "二オ" }, chosu.Items.Cast<object>().Select(o => o.ToString()));
                chosu.SelectedIndex = 1;
                raise(chosu, "OnSelectionChangeCommitted", EventArgs.Empty);
                // 一ウ is row 11, which is index 10, so 10 - 3 = 7. 二オ below gives 16 - 3 = 13.
                Assert.Equal(10 - 3, hs.Value);
                Gui.Find<Button>(f, "btnChosuNext").PerformClick();
                Assert.Equal("二オ", chosu.SelectedItem.ToString());
                Assert.Equal(16 - 3, hs.Value);
                Gui.Find<Button>(f, "btnChosuBack").PerformClick();
                // Three backs from 二オ go to 一ウ, then 一オ, then wrap to the last item, 二オ.
                Gui.Find<Button>(f, "btnChosuBack").PerformClick();
                Gui.Find<Button>(f, "btnChosuBack").PerformClick();
                Assert.Equal("二オ", chosu.SelectedItem.ToString());
            });
        }

        // 4. 解題ボタン：リンクが一つなら解題を開き、解題では「本文」。二つ以上ならメニューから選ぶ
        [Fact]
        public void CommentaryButtonOpensTheLinkedTextOrAMenu()
        {
            withMain(async main =>
            {
                var comp = Gui.Find<WakaKashuListComp>(main, "ListCompKashu");
                FormHonbun kokin = await openFromList(comp, "国歌大観", "古今和歌集", "kokin");
                Button btn = Gui.Find<Button>(kokin, "btnKaidai");
                await Gui.Until(() => btn.Enabled);
                Assert.Equal("解題", btn.Text);
                btn.PerformClick();
                FormHonbun kaidai = await whenComposed("kokink");
                Assert.Equal("本文", Gui.Find<Button>(kaidai, "btnKaidai").Text);
                Assert.Contains("古今和歌集 解題", kaidai.Text);

                // 山家集 is a kosi text, and under any other app type its form would never be found.
                FormHonbun sanka = await openFromList(comp, "私家集大成", "山家集", "sankashu", WTLogin.AppType.kosi);
                btn = Gui.Find<Button>(sanka, "btnKaidai");
                await Gui.Until(() => btn.Enabled);
                btn.PerformClick();
                // The link menu is a private field, read by reflection so its items can be checked
                // and clicked.
                var menu = (ContextMenu)typeof(FormHonbun).GetField("lnkmenu_", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(sanka);
                await Gui.Until(() => menu.MenuItems.Count > 0);
                Assert.Equal(new[] { "山家集 解題", "新古今和歌集" }, menu.MenuItems.Cast<MenuItem>().Select(m => m.Text));
                menu.MenuItems[1].PerformClick();
                FormHonbun shin = await whenComposed("shinkokin");
                Assert.Contains("新古今和歌集", shin.Text);
            });
        }

        // 5. 図版：図版の行を押すとサーバーから画像を取り、FormImage に出す
        [Fact]
        public void FigureLineShowsTheImageFromTheServer()
        {
            withMain(async main =>
            {
                FormHonbun f = await openFromList(Gui.Find<WakaKashuListComp>(main, "ListCompKashu"), "国歌大観", "古今和歌集", "kokin");
                var left = Gui.Find<ComboBox>(f, "cmbMadoLeft");
                left.SelectedIndex = 1;
                raise(left, "OnSelectionChangeCommitted", EventArgs.Empty);
                var view = Gui.Find<WakaTextView>(f, "wwTextView");
                Point p = findHand(view, 50, 50);
                Size size = Size.Empty;
                string text = null;
                // Waiting starts before the click, since the click can open the image window
                // modally and return only after it closes.
                Task dialog = closeWhenOpen(o => o is FormImage, img =>
                {
                    size = img.Controls.OfType<PictureBox>().First().Image.Size;
                    text = img.Text;
                });
                click(view, p);
                await dialog;
                Assert.Equal(new Size(300, 200), size);
                Assert.Equal("図版 kokin_zu1", text);
            });
        }

        // 6. 外字：本文の外字画像を設定の GaijiURL（置き換えサーバー）から取る
        [Fact]
        public void GlyphImagesComeFromTheConfiguredHost()
        {
            withMain(async main =>
            {
                string glyph = Path.Combine(Path.GetDirectoryName(typeof(FormHonbun).Assembly.Location), "gaiji", "kokin_g01.png");
                // Deletes any cached copy so the glyph file has to be fetched again from the
                // server.
                if (File.Exists(glyph)) File.Delete(glyph);
                Assert.Equal("http://localhost:7071", WakaKankyoUtil.get().GaijiURL);
                await openFromList(Gui.Find<WakaKashuListComp>(main, "ListCompKashu"), "国歌大観", "古今和歌集", "kokin");
                using (Image img = Image.FromFile(glyph))
                    Assert.Equal(new Size(64, 64), img.Size);

                // サーバーにない外字は例外になり、取ってある外字のファイルはそのまま
                var repo = new WakaRepository { MainUrl = WakaKankyoUtil.get().GaijiURL, ImageDir = "webtosho-gaiji" };
                // A failed download throws and must leave the file already at glyph untouched.
                await Assert.ThrowsAsync<HttpRequestException>(() => repo.DownloadImageFile("none.png", glyph));
                using (Image img = Image.FromFile(glyph))
                    Assert.Equal(new Size(64, 64), img.Size);
            });
        }

        // 7. 参照リンク：リンクを押すと参照先の本文を開く
        [Fact]
        public void CrossReferenceLinkOpensTheReferencedText()
        {
            withMain(async main =>
            {
                FormHonbun f = await openFromList(Gui.Find<WakaKashuListComp>(main, "ListCompKashu"), "国歌大観", "古今和歌集", "kokin");
                // 図版の行（15段目）が右に外れるまで送ってから、参照リンク（新古今和歌集）を探す
                Gui.Find<HScrollBar>(f, "hScrollBar").Value = 15;
                // Otherwise the figure row would be the first hand cursor found when scanning from
                // the right.
                var view = Gui.Find<WakaTextView>(f, "wwTextView");
                click(view, findHand(view, 10, 300));
                FormHonbun shin = await whenComposed("shinkokin");
                Assert.Equal("国歌大観 新古今和歌集 -日本文学Web図書館(2026.2)-", shin.Text);
            });
        }

        // 8. 本文の印刷・保存・選択のコピー
        [Fact]
        public void TextPrintSaveAndCopy()
        {
            withMain(async main =>
            {
                FormHonbun f = await openFromList(Gui.Find<WakaKashuListComp>(main, "ListCompKashu"), "国歌大観", "古今和歌集", "kokin");
                var view = Gui.Find<WakaTextView>(f, "wwTextView");

                // 選択：右端の行から数行左までドラッグしてコピー
                Point a = new Point(view.Width - 30, 30), b = new Point(view.Width * 3 / 4, view.Height - 30);
                // The first move at the start point begins the drag, and the second extends it to
                // b.
                raise(view, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, a.X, a.Y, 0));
                raise(view, "OnMouseMove", new MouseEventArgs(MouseButtons.Left, 0, a.X, a.Y, 0));
                raise(view, "OnMouseMove", new MouseEventArgs(MouseButtons.Left, 0, b.X, b.Y, 0));
                raise(view, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, b.X, b.Y, 0));
                Gui.Find<Button>(f, "btnCopy").PerformClick();
                string clip = Clipboard.GetText();
                Assert.StartsWith("古今和歌集巻第一　春歌上", clip);
                Assert.Contains("年の内に春はきにけり一年（ひととせ）を去年（こぞ）とやいはむことしとやいはむ", clip);

                // 保存：保存ダイアログでファイル名を入れて保存すると、表示中の本文のテキストを書く
                string path = Path.Combine(Path.GetTempPath(), "kokin-" + Guid.NewGuid().ToString("N") + ".txt");
                // Waiting starts before the click, which blocks while the save dialog is modal.
                Task save = closeWhenOpen(o => isMono(o, "CommonDialog+DialogForm") && o.Text == "ファイルを出力します", d =>
                {
                    // The file name box is the plain ComboBox that is still empty. The exact type
                    // check leaves out derived combo boxes.
                    d.Controls.OfType<ComboBox>().First(c => c.GetType() == typeof(ComboBox) && c.Text == "").Text = path;
                    d.Controls.OfType<Button>().First(b => b.Text == "Save").PerformClick();
                });
                Gui.Find<Button>(f, "btnDownload").PerformClick();
                await save;
                // The saved file must match the downloaded text exactly.
                Assert.Equal(view.DownloadText, File.ReadAllText(path));
                Assert.Contains("秋来ぬと目にはさやかに見えねども", File.ReadAllText(path));
                File.Delete(path);

                // 印刷：組版した頁数（古今は1頁）を印刷ダイアログに出し、OK でその頁数の PDF ができる
                int from = 0, to = 0, max = 0;
                // The print dialog is read through its private owner field to get the
                // PrinterSettings it shows.
                int pages = await Gui.PrintedPages(() => Gui.Find<Button>(f, "btnPrint").PerformClick(), d =>
                {
                    PrinterSettings ps = ((PrintDialog)d.GetType().GetField("owner", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(d)).PrinterSettings;
                    from = ps.FromPage;
                    to = ps.ToPage;
                    max = ps.MaximumPage;
                });
                // From, to, maximum and printed pages are all 1 for the one-page kokin text.
                Assert.Equal(new[] { 1, 1, 1, 1 }, new[] { from, to, max, pages });
            });
        }

        // 9. 両方の一覧で：一覧検索、行のコピー
        [Fact]
        public void ListSearchAndCopyInBothLists()
        {
            withMain(async main =>
            {
                foreach (var name in new[] { "ListCompKashu", "ListCompKaidai" })
                {
                    // Tab 0 shows the works list and tab 1 the commentary list.
                    Gui.Find<TabControl>(main, "tabControl1").SelectedIndex = name == "ListCompKashu" ? 0 : 1;
                    var comp = Gui.Find<WakaKashuListComp>(main, name);
                    ListBox lst = await selectTab(comp, "すべて");
                    Gui.Find<Button>(comp, "btnSearchList").PerformClick();
                    var search = (FormSearchList)await whenOpen(o => o is FormSearchList);
                    search.Controls.OfType<TextBox>().First().Text = "三吟";
                    // Commentary titles carry the " 解題" suffix.
                    string k = name == "ListCompKashu" ? "" : " 解題";
                    search.Controls.OfType<Button>().First(b => b.Text == "次を検索").PerformClick();
                    Assert.Equal(new[] { "水無瀬三吟百韻" + k }, lst.SelectedItems.Cast<object>().Select(o => o.ToString()));
                    // The second search moves on to the next match instead of finding the first
                    // one again.
                    search.Controls.OfType<Button>().First(b => b.Text == "次を検索").PerformClick();
                    Assert.Equal(new[] { "湯山三吟百韻" + k }, lst.SelectedItems.Cast<object>().Select(o => o.ToString()));
                    search.Controls.OfType<Button>().First(b => b.Text == "すべて選択").PerformClick();
                    Gui.Find<Button>(comp, "btnCopy").PerformClick();
                    // Line endings are normalized, so only the titles and their separators are
                    // compared.
                    Assert.Equal("水無瀬三吟百韻" + k + "\n湯山三吟百韻" + k + "\n", Clipboard.GetText().Replace("\r\n", "\n"));
                    lst.ClearSelected();
                    search.Dispose();   // 閉じても隠れるだけで、メイン画面を閉じても残るため
                }
            });
        }

        // 10. メニューでタブを選び、戻るで閉じる
        [Fact]
        public void MenuSelectsTabsStatusShowsMessagesAndBackCloses()
        {
            withMain(async main =>
            {
                var tabs = Gui.Find<TabControl>(main, "tabControl1");
                var menu = (ToolStripMenuItem)Gui.Find<MenuStrip>(main, "menuStrip1").Items[0];
                // Counting down from 4 means each click picks a tab other than the one already
                // selected.
                for (int i = 4; i >= 0; i--)
                {
                    menu.DropDownItems[i].PerformClick();
                    Assert.Equal(i, tabs.SelectedIndex);
                    Assert.True(((ToolStripMenuItem)menu.DropDownItems[i]).Checked);
                }
                // 戻る：メイン画面を閉じ、起動の親フォームに戻る（起動はそこで終わる）
                menu.DropDownItems.Cast<ToolStripItem>().Last().PerformClick();
                // Done when main is disposed and no visible form still has the app title.
                await Gui.Until(() => main.IsDisposed && Application.OpenForms.Cast<Form>().All(o => !o.Visible || o.Text != WTLogin.AppTitle));
            });
        }

        private static string messageText(Form box)
        {
            // Reads the message text from a private field of the message box form.
            return (string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box);
        }

        // 規則：本文の窓は25まで。25のときは開かず、そう伝える
        [Fact]
        public void At25TextWindowsNoMoreOpen()
        {
            Gui.Run(async () =>
            {
                Gui.Login();
                var open = new List<FormHonbun>();
                // 24 placeholder windows plus kokin reach the limit of 25.
                for (int i = 0; i < 24; i++)
                {
                    var pad = new FormHonbun(12f) { FileName = "pad" + i };
                    KSFormList.Instance.addForm(pad);
                    open.Add(pad);
                }
                await FormHonbun.openHonbunForm("kokin", WTLogin.AppType.kota, 12f);
                FormHonbun kokin = await whenComposed("kokin");
                Assert.Equal(25, KSFormList.Instance.FormList.Count);

                string msg = null;
                Task box = closeWhenOpen(o => isMono(o, "MessageBox+MessageBoxForm"), d => msg = messageText(d));
                // The 26th open must show the message and create no window.
                await FormHonbun.openHonbunForm("shinkokin", WTLogin.AppType.kota, 12f);
                await box;
                Assert.Equal("これ以上本文を開くことはできません", msg);
                Assert.Null(honbun("shinkokin"));

                foreach (var pad in open)
                {
                    // The placeholders leave the list before they are disposed. closeAllTexts then
                    // closes kokin, and the list must end empty.
                    KSFormList.Instance.removeForm(pad);
                    pad.Dispose();
                }
                closeAllTexts();
                await Gui.Until(() => KSFormList.Instance.FormList.Count == 0);
            });
        }

        // 規則：参照先がサーバーにないときは理由を伝え、開いた窓は初めの見出しのまま残る
        [Fact]
        public void MissingLinkTargetIsReportedAndItsWindowKeepsTheInitialTitle()
        {
            withMain(async main =>
            {
                Gui.Find<TabControl>(main, "tabControl1").SelectedIndex = 1;
                FormHonbun f = await openFromList(Gui.Find<WakaKashuListComp>(main, "ListCompKaidai"), "国歌大観", "古今和歌集 解題", "kokink");
                var view = Gui.Find<WakaTextView>(f, "wwTextView");
                // The hand cursor here is the link whose target, kokinrokujo, is not on the
                // server.
                Point p = findHand(view, 10, 200);
                string msg = null;
                Task box = closeWhenOpen(o => isMono(o, "MessageBox+MessageBoxForm"), d => msg = messageText(d));
                click(view, p);
                await box;
                Assert.Contains("ドキュメントを取得できない AppType=kota FileName=kokinrokujo", msg);
                // The window opened for the missing target keeps its initial title.
                Assert.Equal("本文表示", honbun("kokinrokujo").Text);
            });
        }

        // 規則：空の一覧（丁数のない本文、子のない窓）では、その移動の欄とボタンが使えない
        [Fact]
        public void EmptyChosuAndMadoListsDisableTheirControls()
        {
            withMain(async main =>
            {
                FormHonbun f = await openFromList(Gui.Find<WakaKashuListComp>(main, "ListCompKashu"), "私家集大成", "山家集", "sankashu", WTLogin.AppType.kosi);
                Assert.Empty(Gui.Find<ComboBox>(f, "cmbChosu").Items);
                Assert.False(Gui.Find<ComboBox>(f, "cmbChosu").Enabled);
                Assert.False(Gui.Find<Button>(f, "btnChosuNext").Enabled);
                Assert.False(Gui.Find<Button>(f, "btnChosuBack").Enabled);
                var left = Gui.Find<ComboBox>(f, "cmbMadoLeft");
                var right = Gui.Find<ComboBox>(f, "cmbMadoRight");
                Assert.Equal(new[] { "春", "雑" }, right.Items.Cast<object>().Select(o => o.ToString()));
                left.SelectedIndex = 1;
                // Choosing 下 leaves the right combo with no items, which disables it.
                raise(left, "OnSelectionChangeCommitted", EventArgs.Empty);
                Assert.Equal("下", left.SelectedItem.ToString());
                Assert.Empty(right.Items);
                Assert.False(right.Enabled);
            });
        }

        // 9. 一覧の印刷：作品一覧（国歌大観の2作品）が1頁の PDF になる
        [Fact]
        public void WorksListPrintsToThePrinter()
        {
            withMain(async main =>
            {
                var comp = Gui.Find<WakaKashuListComp>(main, "ListCompKashu");
                Assert.Equal(2, (await selectTab(comp, "国歌大観")).Items.Count);
                // Printing the two-item works list gives one page.
                Assert.Equal(1, await Gui.PrintedPages(() => Gui.Find<Button>(comp, "btnPrint").PerformClick()));
            });
        }
    }
}
