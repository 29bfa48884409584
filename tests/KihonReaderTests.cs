using System.IO;
using System.Linq;
using System.Text;
using kjlib.lib.Models;
using pelvodex.kihon;
using waka.lib.kjlib;
using waka.lib.Models;
using Xunit;

namespace waka.Tests
{
    public class KihonReaderTests
    {
        // pelvodexmeigetu の読み込みと同じ形：UTF-16、タブ区切り、空行は読み飛ばし、行番号は元のファイルの行
        [Fact]
        public void TabSeparatedUnicodeRowsKeepCellsAndLineNumbers()
        {
            string path = Path.GetTempFileName();
            // There are three physical lines and the second is blank. Skipping blanks gives 2 rows
            // and keeping them gives 3 (checked at the end). The second row keeps line number 3.
            File.WriteAllText(path, "建久元年\t記事一\t1\t3\r\n\r\n\t記事二\t1\t4\r\n", Encoding.Unicode);
            var csv = new CSVData();
            var reader = new CSVFileReader(null);
            reader.setupTargetToken('\t');
            reader.readFile(path, Encoding.Unicode, true, ref csv);

            Assert.Equal(2, csv.Rows.Count);
            Assert.Equal(new[] { "建久元年", "記事一", "1", "3" }, csv.Rows[0]);
            // A leading tab yields an empty first cell instead of shifting the cells left.
            Assert.Equal("", csv.Rows[1][0]);
            Assert.Equal(3, csv.Rows[1].GyoNo);
            Assert.Equal(",記事二,1,4", csv.Rows[1].toString(","));
            Assert.Equal(3, new CSVFileReader(null).readFile(path, Encoding.Unicode, false).Rows.Count);
        }

        // 作者別・出典別の索引 CSV：空行は飛ばし、そのあとの行も読む
        [Fact]
        public void TreeCsvReadsPastABlankRow()
        {
            string path = Path.GetTempFileName();
            // As asserted, the 1 row becomes the child of the 0 row before it, and the blank line
            // does not stop the reading.
            File.WriteAllText(path, "0,0,松尾芭蕉\n\n1,13,芭蕉\n0,0,与謝蕪村\n", Encoding.UTF8);
            var lst = new W2TreeList();
            new W2TreeListReader(new WakaLogger(path + ".log")).readFile(path, ref lst);
            Assert.Equal(new[] { "松尾芭蕉", "与謝蕪村" }, lst.Select(i => i.name));
            Assert.Equal("芭蕉", lst[0].getChildList().Single().name);
        }

        // 履歴ファイル：値の中の '=' はそのまま読み戻り、ないグループは null
        [Fact]
        public void HistoryGroupsAppendAndReadBack()
        {
            string path = Path.GetTempFileName();
            var g = new IniGroup("2026/12/13 10:05:00", 0);
            // The value holds '=', so reading back must split each line only at its first '='.
            g["edtYomi1"] = "a=b";
            new IniFileWriter(null).writeAddFile(path, g, EncodingUtil.SJIS);

            var grps = new IniGroups();
            new IniFileReader(null).readFile(path, EncodingUtil.SJIS, ref grps);

            Assert.Equal("a=b", grps[0]["edtYomi1"]);
            Assert.Null(grps["none"]);
        }

        // 地名の部首表：v1 群は二つ以上の部首が同じ番号のときに重複で、v3 群の番号は見ない
        [Fact]
        public void ChimeiRadicalTableReportsV1GroupDuplicates()
        {
            string path = Path.GetTempFileName();
            File.WriteAllText(path, "##KAKUSU=1\r\n一,1,漢,5,10\r\n丨,2,漢,5,11\r\n丶,3,漢,6,12\r\n", EncodingUtil.SJIS);
            var lst = new BushuList();
            Assert.Equal(ErrCode.hSuccess, new CompasUtil(new WakaLogger(path + ".log")).getChimeiBushuListFromPath(path, ref lst));

            // 5 is in two rows of the v1 column and 6 in one. 10 appears only in the v3 column,
            // which this check ignores.
            Assert.True(lst.checkDaburuiChimeiV1(5));
            Assert.False(lst.checkDaburuiChimeiV1(6));
            Assert.False(lst.checkDaburuiChimeiV1(10));
        }
    }
}
