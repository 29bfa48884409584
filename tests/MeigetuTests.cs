using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using pelvodex.kihon;
using pelvodex.meigetu;
using waka.lib.Models;
using Xunit;

namespace waka.Tests
{
    // pelvodexmeigetu 明月記：同梱データ（テストの出力先の data\）を読む。頁画像は置き換えサーバー（localhost:7071）から
    public class MeigetuTests
    {
        private static MeigKankyo loaded()
        {
            // One shared instance; a null Log marks it as not loaded yet, so initData runs once
            // for all tests in the process.
            MeigKankyo k = MeigKankyoUtil.get();
            if (k.Log == null)
            {
                // The bundled data\ folder sits next to the test assembly.
                k.MainDir = Path.GetDirectoryName(typeof(MeigetuTests).Assembly.Location);
                k.Log = new WakaLogger(Path.GetTempFileName());
                k.initData();
            }
            return k;
        }

        /// <summary>
        /// Checks the columns x0 to x1-1 over the full height; x1 is excluded.
        /// </summary>
        private static bool anyPixel(Bitmap bmp, int x0, int x1, Func<Color, bool> match)
        {
            for (int x = x0; x < x1; x++)
                for (int y = 0; y < bmp.Height; y++)
                    if (match(bmp.GetPixel(x, y))) return true;
            return false;
        }

        // 1. 全部の一覧を読み、反転は赤、ほかは渡した筆、〓NN はゲタNN.jpg の画像で描く
        [Fact]
        public void InitDataLoadsEveryListAndDrawsReversedTextRedAndGaijiFromImages()
        {
            MeigKankyo k = loaded();
            Assert.Equal(new[] { "治承四年", "養和元年", "寿永元年", "寿永二年" }, k.Nenji.Select(n => n.nengo));
            Assert.Equal(new[] { 3, 3, 6, 3, 10, 5, 4, 4 },
                new[] { k.Nenpyo.Count, k.Jinmei.Count, k.Tochu.Count, k.Nenji[0].KijiList.Count, k.HashiraList.Count,
                        k.TochuIdx.Count, k.NenpyoIdx.Count, k.JinmeiIdx.Count });

            using (Bitmap bmp = new Bitmap(80, 16))
            using (Graphics g = Graphics.FromImage(bmp))
            {
                g.Clear(Color.White);
                MeigListBox.drawTextLine(g, SystemFonts.DefaultFont, new Rectangle(0, 0, 80, 16), Brushes.Black, k.Tochu[2].ToString());
                Assert.Equal("<反転>賀茂祭</反転>", k.Tochu[2].ToString());
                // Reversed text is drawn red whatever brush is passed; a strong red with little
                // green and blue counts as red.
                Assert.True(anyPixel(bmp, 0, 40, c => c.R > 200 && c.G < 100 && c.B < 100));

                g.Clear(Color.White);
                // The gaiji image is drawn at the left edge, so a dark pixel within the first 10
                // columns shows it was drawn.
                MeigListBox.drawTextLine(g, SystemFonts.DefaultFont, new Rectangle(0, 0, 80, 16), Brushes.Black, "〓01");
                Assert.True(anyPixel(bmp, 0, 10, c => c.R < 128));

                // 選択行は渡した筆（選択の前景色）で描く
                g.Clear(Color.Black);
                MeigListBox.drawTextLine(g, SystemFonts.DefaultFont, new Rectangle(0, 0, 80, 16), Brushes.White, "治承");
                Assert.True(anyPixel(bmp, 0, 40, c => c.R > 200 && c.G > 200 && c.B > 200));
            }
        }

        // 2. 索引をキーワードで探し、前の結果と AND で絞り、OR で足す
        [Fact]
        public void KeywordSearchNarrowsWithAndAndWidensWithOr()
        {
            KijiList idx = loaded().TochuIdx;
            // A null previous list starts a new search; true intersects with the previous list
            // (AND), and false adds to it (OR).
            KijiList lst = idx.findList("賀茂", null, true);
            Assert.Equal(new[] { "賀茂祭", "賀茂臨時祭" }, lst.Select(ki => ki.kiji));
            lst = idx.findList("臨時", lst, true);
            Assert.Equal(new[] { "賀茂臨時祭" }, lst.Select(ki => ki.kiji));
            lst = idx.findList("安嘉", lst, false);
            Assert.Equal(new[] { "安嘉門院", "賀茂臨時祭" }, lst.Select(ki => ki.kiji));
        }

        // 3. 選んだ項目の頁画像をサーバーから開き、巻の頁範囲の中で前へ送る
        [Fact]
        public void SelectedEntryOpensItsPageImageAndPagesWithinTheVolume()
        {
            Gui.Run(() => openPageImageAndPage());
        }

        private static void openPageImageAndPage()
        {
            MeigKankyo k = loaded();
            string mainurl = WakaKankyoUtil.get().MainURL;
            // Points at the stub server for page images; the old URL is put back in finally.
            WakaKankyoUtil.get().MainURL = "http://localhost:7071";
            // Removes any local copies of volume 2 pages 3 and 4, so both images shown below come
            // through the server.
            File.Delete(Path.Combine(k.ImageDir, "02", "003.jpg"));
            File.Delete(Path.Combine(k.ImageDir, "02", "004.jpg"));
            MeigListBox lb = new MeigListBox { SelectionMode = SelectionMode.MultiExtended };
            lb.Items.Add(k.TochuIdx.Single(ki => ki.kiji == "〓01殿"));    // 2巻4頁
            lb.SetSelected(0, true);

            MeigUtil.viewHonbun(lb);
            FormImage frm = Application.OpenForms.OfType<FormImage>().Single();
            try
            {
                PictureBox pic = frm.Controls.OfType<PictureBox>().Single();
                Button prev = (Button)frm.Controls.Find("btnPrev", true)[0];
                Assert.EndsWith("第2巻 4頁  寿永二年閏十月", frm.Text);
                Assert.NotNull(pic.Image);
                prev.PerformClick();
                // The first click goes from page 4 to page 3. The second must do nothing, because
                // a disabled button ignores PerformClick.
                prev.PerformClick();    // 2巻は3頁から
                Assert.EndsWith("第2巻 3頁  寿永二年七月", frm.Text);
                Assert.False(prev.Enabled);
                Assert.NotNull(pic.Image);
            }
            finally
            {
                frm.Close();
                WakaKankyoUtil.get().MainURL = mainurl;
            }
        }

        // 4. 選んだ行をコピーし、一覧検索で次の行を探す
        [Fact]
        public void ListIsCopiedAndFoundInTheSearchForm()
        {
            Gui.Run(() => copyAndFind());
        }

        private static void copyAndFind()
        {
            MeigKankyo k = loaded();
            using (Form frm = new Form())
            {
                MeigListBox lb = new MeigListBox { SelectionMode = SelectionMode.MultiExtended };
                lb.Items.AddRange(k.Nenji[0].KijiList.ToArray());
                frm.Controls.Add(lb);
                frm.Show();
                lb.SetSelected(0, true);
                MeigUtil.copyListBox(lb);
                Assert.Equal("二月十四日 初めて記す" + Environment.NewLine, Clipboard.GetText());

                k.showSearchList(lb);
                FormSearchList fs = Application.OpenForms.OfType<FormSearchList>().Single(f => f.Visible);
                fs.Controls.OfType<TextBox>().Single().Text = "十二月";
                fs.Controls.OfType<Button>().Single(b => b.Text == "次を検索").PerformClick();
                // The search starts after the selected row 0 and selects row 2, the first row
                // after it containing 十二月.
                Assert.Equal(new[] { 2 }, lb.SelectedIndices.Cast<int>());
                Assert.Contains("十二月", lb.SelectedItem.ToString());
                fs.Hide();
            }
        }

        private static string writeTemp(params string[] lines)
        {
            string path = Path.GetTempFileName();
            // Written as UTF-16 with CRLF line ends, the form these readers are fed here.
            File.WriteAllText(path, string.Join("\r\n", lines) + "\r\n", Encoding.Unicode);
            return path;
        }

        // 年次：頭が空の行は前の年に続く。最初の年より前の続き行は記録して飛ばす
        [Fact]
        public void NenjiRowWithEmptyYearContinuesThePreviousYear()
        {
            loaded();
            string logpath = Path.GetTempFileName();
            // The first row continues no year, so it is logged and dropped. The last row's volume
            // "x" is not a number, so it gives 0.
            string path = writeTemp("\t先頭の続き\t1\t9", "建久元年\t正月\t1\t10", "\t二月\t1\t11", "建久二年\t三月\tx\t12");
            NenjiList lst = new NenjiList();
            new NenjiListReader(new WakaLogger(logpath)).readFile(path, ref lst);

            Assert.Equal(new[] { "建久元年", "建久二年" }, lst.Select(n => n.nengo));
            Assert.Equal(new[] { "正月", "二月" }, lst[0].KijiList.Select(ki => ki.kiji));
            Assert.Equal(new[] { 10, 11 }, lst[0].KijiList.Select(ki => ki.page));
            Assert.Equal(0, lst[1].KijiList[0].kan);    // 数でない巻は0
            Assert.Contains("nepyo_rd", File.ReadAllText(logpath));
        }

        // 人名：親見出しの下に子見出し。同じ子は一つにまとめ、子はJIS順、親の全記事は行の順
        [Fact]
        public void JinmeiRowsBuildParentAndChildHeadwords()
        {
            loaded();
            string path = writeTemp(
                "ふ\t\t藤原定家\t記事一\t1\t10",
                "ふ\t定家（中将）\t藤原定家\t記事二\t2\t3",
                "ふ\t定家（少将）\t藤原定家\t記事三\t1\t15",
                "ふ\t定家（中将）\t藤原定家\t記事四\t2\t4",
                "ふ\t藤原定家\t藤原定家\t記事五\t2\t5",
                "く\t兼実");
            JinmeiList lst = new JinmeiList();
            new JinmeiReader(new WakaLogger(Path.GetTempFileName())).readFile(path, true, ref lst);

            JinmeiItem oya = Assert.Single(lst);
            Assert.Equal("ふ", oya.atama);
            Assert.Equal(new[] { "記事一", "記事五" }, oya.KijiList.Select(ki => ki.kiji));
            // Children are shown with a leading full-width space and sorted in JIS order, so 少将
            // comes before 中将.
            Assert.Equal(new[] { "\u3000定家（少将）", "\u3000定家（中将）" }, oya.ChildList.Select(c => c.ToString()));
            Assert.Equal(new[] { "記事二", "記事四" }, oya.findMidasiKo("定家（中将）").KijiList.Select(ki => ki.kiji));
            Assert.Equal(new[] { "記事一", "記事二", "記事三", "記事四", "記事五" }, oya.KijiListAll.Select(ki => ki.kiji));
        }

        // 4. 一覧の印刷：印刷ダイアログで OK を押すと、一覧の行がプリンター（cups-pdf、~/PDF）に1頁の PDF で出る
        [Fact]
        public void ListPrintsToThePrinter()
        {
            Gui.Run(async () =>
            {
                MeigListBox lb = new MeigListBox();
                lb.Items.AddRange(loaded().Nenji[0].KijiList.ToArray());
                // Counts the pages the print produced; the whole list fits on one page.
                Assert.Equal(1, await Gui.PrintedPages(() => MeigUtil.printListBox(lb)));
            });
        }
    }
}
