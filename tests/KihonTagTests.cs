using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using pelvodex.kihon;
using waka.lib.Models;
using Xunit;

namespace waka.Tests
{
    public class KihonTagTests
    {
        // 本文を読んだ WakaStory をバイナリに書き（BinaryWriter と BinaryFormatter）、WakaStoryBinaryReader で読み戻す
        [Fact]
        public async Task StoryWrittenToBinaryReadsBack()
        {
            // A fresh folder per run. It is deleted at the end only when every assertion passed.
            string dir = Path.Combine(Path.GetTempPath(), "kihontag-" + System.Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            string xml = Path.Combine(dir, "kokin.xml");
            File.WriteAllText(xml,
                "<?xml version=\"1.0\" encoding=\"UTF-8\"?>\n<WEB和歌><集名>古今和歌集</集名><本文>\n" +
                "<窓 内容=\"春歌上\" レベル=\"0\" 行番=\"1\"/>\n" +
                "<歌 行番=\"1\">としのうちに<RUBY ruby_s=\"50\">春<RT>はる</RT></RUBY>は<外字 fname=\"g001.png\"/></歌>\n" +
                "</本文></WEB和歌>", System.Text.Encoding.UTF8);
            var reader = new WakaStoryReader(false, false, new WakaLogger(Path.Combine(dir, "log.txt"), true));
            await reader.startProcess(xml, 2);

            string bin = Path.Combine(dir, "kokin.bin");
            using (var bw = new BinaryWriter(File.Create(bin)))
            {
                reader.WakaStory.write(bw);
            }
            WakaStory story = new WakaStoryBinaryReader(null).readFromFile_obsolete(bin);

            Assert.Equal("古今和歌集", story.Title);
            Assert.Equal("春歌上", story.MadoList[0].ToString());
            var texts = story.Paras.Single().TagTexts;
            // RUBY splits the run into three. 外字 comes back as tag text with its value unquoted.
            Assert.Equal(new[] { "としのうちに", "春", "は", "<外字 fname=g001.png>" }, texts.Select(t => t.Text));
            Assert.Equal("はる", texts[1].Ruby);
            Assert.Equal(50, texts[1].RubySize);
            // 字送 is not in the source XML, so the reader supplies "1000" itself, and the binary
            // form must keep it.
            Assert.Equal("1000", texts[0].Attrs["字送"]);
            // The expected flag is taken from the in-memory story, so only the round trip is
            // tested, not the flag's value.
            Assert.Equal(reader.WakaStory.Paras[0].TagTexts[1].TagFlag, texts[1].TagFlag);
            Assert.All(texts, t => Assert.Equal(1, t.Kumino));

            string ser = Path.Combine(dir, "kokin.ser");
            using (var fs = File.Create(ser))
            {
                new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter().Serialize(fs, reader.WakaStory);
            }
            // The BinaryFormatter path must also keep Attrs.
            WakaStory story2 = new WakaStoryBinaryReader(null).deserializeFromFile_obsolete(ser);
            Assert.Equal("1000", story2.Paras.Single().TagTexts[0].Attrs["字送"]);

            // ないファイルは読まずに空の本文のまま
            var none = new WakaStoryReader(false, false, new WakaLogger(Path.Combine(dir, "log.txt"), true));
            // A missing file does not throw; Paras stays empty.
            await none.startProcess(Path.Combine(dir, "none.xml"), 2);
            Assert.Empty(none.WakaStory.Paras);
            Directory.Delete(dir, true);
        }

        // 検索語の強調：検索語の部分を切り出して Kakko（赤字）のビットを立てる
        [Fact]
        public void ReplaceTextSplitsRunAroundSearchWords()
        {
            var para = new WakaTagPara("歌", 1, 0f, 1000, false);
            para.add(new WakaTagText("はるのはるかな", WakaStoryReader.TAG_UTA, 1, null));
            para.replaceText(new List<string> { "はる", "はるか" });

            // At index 3 both words match and the longer "はるか" wins. "はる" takes 0–1, "の" is 2,
            // "はるか" is 3–5, "な" is 6.
            Assert.Equal(new[] { "はる", "の", "はるか", "な" }, para.TagTexts.Select(t => t.Text));
            Assert.Equal(new[] { true, false, true, false },
                para.TagTexts.Select(t => (t.TagFlag & WakaStoryReader.TAG_AKAJI) != 0));
            // Splitting keeps the TAG_UTA bit on every piece and only adds TAG_AKAJI.
            Assert.All(para.TagTexts, t => Assert.Equal(WakaStoryReader.TAG_UTA, t.TagFlag & WakaStoryReader.TAG_UTA));
        }

        // 当たりの本文：選んだ行を 反転、割注の外の検索語を 赤字 で囲み、本文の & や < はそのまま読み戻る
        [Fact]
        public void HantenXmlMarksTheLineAndWordsAndKeepsEscapedText()
        {
            string src = Path.GetTempFileName(), dst = Path.GetTempFileName();
            File.WriteAllText(src, "<WEB和歌><本文><歌 行番=\"1\">はる&amp;<割注>注<K/>記</割注>はる</歌>" +
                "<歌 行番=\"2\">a&lt;b</歌></本文></WEB和歌>", System.Text.Encoding.UTF8);
            var core = new CreateHantenXmlCore();
            core.setupSearchText(new List<string> { "はる" });
            core.createKuminoXmlFromPath(1, 1, src, dst);

            var doc = new System.Xml.XmlDocument();
            doc.Load(dst);
            // &amp; reads back as "&", and the empty K element adds no text between 注 and 記.
            Assert.Equal("はる&注記はる", doc.SelectSingleNode("//反転").InnerText);
            // Two 赤字, one for each はる outside the 割注.
            Assert.Equal(2, doc.SelectNodes("//赤字").Count);
            Assert.Equal("a<b", doc.SelectNodes("//歌")[1].InnerText);
        }

        // 検索語の形：末尾の一致数は照合の文字に入らない
        [Fact]
        public void SearchTextLeavesOutTheMatchCount()
        {
            // If the trailing 2 were matched as text, "はるのうた" would not match.
            Assert.True(KSTextUtil.searchText("はるのうた", "*はる2"));
        }

        // 参照リンク：ID が title より多くても、ID ごとにリンクを返す
        [Fact]
        public void SanshoLinkGivesEveryIdEvenWithFewerTitles()
        {
            var ch = new W2WaxChar("古今", WakaStoryReader.TAG_SANSHO, 100, 20, false);
            ch.Attrs["ID"] = "kokin,shinkokin";
            ch.Attrs["title"] = "古今和歌集";
            var line = new WakaWaxLine();
            line.Chars.Add(ch);
            // Two IDs against one title still give two links.
            Assert.Equal(new[] { "kokin", "shinkokin" }, line.isSanshoLink(120).Select(l => l.id));
        }

        // 本文のタグ：閉じない外字タグ（値は引用符なし）、空タグ、開始・終了タグ、XML ファイル全体
        [Fact]
        public void ParsesWorkTextMarkup()
        {
            TagList lst = TagTextUtil.parseText("はる<外字 fname=g001.png>の<縦横>12</縦横>");
            // Tag entries carry empty text. 外字 is open and never closed, and 縦横 is a matching
            // open/close pair around "12".
            Assert.Equal(new[] { "はる", "", "の", "", "12", "" }, lst.Select(t => t.getText()));
            Assert.True(lst[1].isOpen() && lst[1].getName() == "外字" && lst[1].getValue("fname") == "g001.png");
            Assert.True(lst[3].isOpen() && lst[5].isClose() && lst[5].getName() == "縦横");
            Assert.True(lst[4].isText() && lst[4].Attrs.isValid("縦横"));
            // An absent attribute reads as "", not null.
            Assert.Equal("", lst[0].getValue("fname"));

            TagList file = TagTextUtil.parseText(
                "<?xml version=\"1.0\"?>\n<本文><歌 行番=\"3\">あ<外字 fname=\"a b.png\"/>い<外字 fname='c>d.png'/></歌></本文>");
            Assert.Equal(new[] { "a b.png", "c>d.png" },
                file.Where(t => t.getName() == "外字").Select(t => t.getValue("fname")));
            // Trim removes the newline after the XML declaration, which is parsed as a text run.
            // Quoted values keep their spaces and a '>'.
            Assert.Equal("あい", string.Concat(file.Where(t => t.isText()).Select(t => t.ToString())).Trim());
        }

        // 一覧の行：入れ子のタグの名前と属性がテキストに付く（KSListBox の 太字・ruby、MeigListBox の 反転）
        [Fact]
        public void ListTextCarriesEnclosingTags()
        {
            TagList lst = new TagList();
            string err = "";
            int idx = 0;
            string row = "<太字>古今<ruby ruby=\"わか\">和歌</ruby></太字>集<反転>春</反転>";
            TagTextUtil.parseText(row, ref idx, ref lst, false, ref err);
            var texts = lst.Where(t => t.isText()).ToList();

            Assert.Equal(new[] { "古今", "和歌", "集", "春" }, texts.Select(t => t.getText()));
            // Text inherits the names of every enclosing tag. ruby belongs only to the run inside
            // it, and 集 is outside all tags, so it has none.
            Assert.True(texts[0].Attrs.isValid("太字") && !texts[0].Attrs.isValid("ruby"));
            Assert.True(texts[1].Attrs.isValid("太字"));
            Assert.Equal("わか", texts[1].Attrs["ruby"]);
            Assert.Empty(texts[2].Attrs);
            Assert.True(texts[3].Attrs.isValid("反転"));
            Assert.Equal("", err);
            // idx ends at the end of the input.
            Assert.Equal(row.Length, idx);
        }

        // 壊れたタグ、文字参照の切り出し、表示文字への分割
        [Fact]
        public void BrokenTagCharRefsAndCharList()
        {
            TagList lst = new TagList();
            string err = "";
            int idx = 2;
            TagTextUtil.parseText("xxあ<太字 い", ref idx, ref lst, false, ref err);
            Assert.NotEqual("", err);
            Assert.Equal("あ<太字 い", lst.Single().getText());
            // Parsing starts at index 2, past "xx". The unclosed tag sets err and the rest stays
            // as one text run. idx is 8, the full length of "xxあ<太字 い".
            Assert.Equal(8, idx);

            lst = new TagList();
            TagTextUtil.parseText("a&#x2000B;b&#12354;", ref lst, true, ref err);
            Assert.Equal(new[] { "a", "&#x2000B;", "b", "&#12354;" }, lst.Select(t => t.ToString()));
            lst = new TagList();
            TagTextUtil.parseText("a&#x2000B;b", ref lst, false, ref err);
            // With false, character references stay inside the surrounding text run.
            Assert.Single(lst);

            // A surrogate pair, a tag, a character reference and a lone trailing "<" each count as
            // one display character.
            Assert.Equal(new[] { "\U0002000B", "<外字 fname=g.png>", "あ", "&#12354;", "<" },
                TagTextUtil.createCharList("\U0002000B<外字 fname=g.png>あ&#12354;<"));
        }
    }
}
