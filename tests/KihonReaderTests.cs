using System.IO;
using System.Text;
using kjlib.lib.Models;
using pelvodex.kihon;
using waka.lib.Models;
using Xunit;

namespace waka.Tests
{
    public class KihonReaderTests
    {
        // 001 の読み込みと同じ形：UTF-16、タブ区切り、空行は読み飛ばし、行番号は元のファイルの行
        [Fact]
        public void TabSeparatedUnicodeRowsKeepCellsAndLineNumbers()
        {
            string path = Path.GetTempFileName();
            File.WriteAllText(path, "建久元年\t記事一\t1\t3\r\n\r\n\t記事二\t1\t4\r\n", Encoding.Unicode);
            var csv = new CSVData();
            var reader = new CSVFileReader(null);
            reader.setupTargetToken('\t');
            reader.readFile(path, Encoding.Unicode, true, ref csv);

            Assert.Equal(2, csv.Rows.Count);
            Assert.Equal(new[] { "建久元年", "記事一", "1", "3" }, csv.Rows[0]);
            Assert.Equal("", csv.Rows[1][0]);
            Assert.Equal(3, csv.Rows[1].GyoNo);
            Assert.Equal(",記事二,1,4", csv.Rows[1].toString(","));
            Assert.Equal(3, new CSVFileReader(null).readFile(path, Encoding.Unicode, false).Rows.Count);
        }

        // 履歴ファイル：検索ごとにグループを Shift_JIS で書き足し、読み戻す
        [Fact]
        public void HistoryGroupsAppendAndReadBack()
        {
            string path = Path.GetTempFileName();
            var writer = new IniFileWriter(null);
            var g1 = new IniGroup("2026/12/13 10:00:00", 0);
            g1["edtYomi1"] = "*はる";
            g1[WakaUtil.FLD_SHURUI] = SEARCHTYPE.ku.ToString();
            writer.writeAddFile(path, g1, EncodingUtil.SJIS);
            var g2 = new IniGroup("2026/12/13 10:05:00", 0);
            g2["edtYomi1"] = "a=b";
            writer.writeAddFile(path, g2, EncodingUtil.SJIS);

            var grps = new IniGroups();
            new IniFileReader(null).readFile(path, EncodingUtil.SJIS, ref grps);

            Assert.Equal(2, grps.Count);
            Assert.Equal("*はる", grps["2026/12/13 10:00:00"]["edtYomi1"]);
            Assert.Equal("ku", grps[0][WakaUtil.FLD_SHURUI]);
            Assert.Equal("a=b", grps[1]["edtYomi1"]);
            Assert.Null(grps["none"]);
        }
    }
}
