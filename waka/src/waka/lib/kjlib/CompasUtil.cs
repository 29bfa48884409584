/*
 * Locates and loads data tables kept in the user's roaming application data folder. It reads plain
 * Shift-JIS lists of codes marked as XP-font or Vista-only, and CSV radical tables whose rows
 * become BushuItem entries. getListFromPath fills the two code lists, and getFlagXPVistaValue
 * checks a code against them, XP list first. The two radical loaders share one row grammar:
 * getBushuListFromPath throws on a missing or empty file and shows a message box for a bad row,
 * while getChimeiBushuListFromPath logs through the WakaLogger given to the constructor and
 * returns an ErrCode. Every loader appends to the list it is given without clearing it.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Windows.Forms;
using pelvodex.kihon;
using waka.lib.Models;

namespace waka.lib.kjlib
{
    /// Compass共通処理
    public class CompasUtil
    {
        /// <summary>
        /// Logger handed to each CSVFileReader and, in getChimeiBushuListFromPath, the target of
        /// every error report; the static members do not use it.
        /// </summary>
        WakaLogger log_;
        public CompasUtil(WakaLogger log)
        {
            this.log_ = log;
        }
        /// <summary>
        /// デバッグ
        /// </summary>
        /// <returns></returns>
        public static bool isDebug()
        {
            // Reads the debug value under this key through RegUtil, passing false as the fallback.
            String regPath = @"software\pelvodex\compas";
            String regName = "debug";
            return RegUtil.readRegBool(regPath, regName, false);
        }

        public static string getDir()
        {
            // All data files live in the roaming ApplicationData folder under \pelvodex\dictable.
            return Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\pelvodex\dictable";
        }
        public static string getXPFontPath()
        {
            return getDir() + @"\xpfont.txt";
        }
        public static string getVistaOnlyPath()
        {
            return getDir() + @"\VISTONLY.TXT";
        }
        public static string getBushuPath()
        {
            return getDir() + @"\bushu.TXT";
        }
        /// <summary>
        /// Both list getters only pick the path; getListFromPath does the reading, so they throw
        /// when the file is missing.
        /// </summary>
        public static bool getVistaOnlyList(ref List<string> lst)
        {
            return getListFromPath(getVistaOnlyPath(), ref lst);
        }
        public static bool getXPFontList(ref List<string> lst)
        {
            return getListFromPath(getXPFontPath(), ref lst);
        }

        /// <summary>
        ///  XPFont/VistaOnlyフラグ取得
        /// </summary>
        /// <param name="code"></param>
        /// <param name="xplist"></param>
        /// <param name="vistalist"></param>
        /// <returns></returns>
        public static string getFlagXPVistaValue(string code, List<string> xplist, List<string> vistalist)
        {
            // getListFromPath lowercases both lists, so the code is lowercased as well. A code
            // found in both lists yields "x" because the XP list is searched first, and a code
            // found in neither yields an empty string.
            code = code.ToLower();
            if (xplist.Find(delegate (string i) { return i == code; }) != null)
            {
                return "x";
            }
            if (vistalist.Find(delegate (string i) { return i == code; }) != null)
            {
                return "v";
            }
            return "";

        }


        /// <summary>
        /// 部首テーブルの読み込み
        /// </summary>
        /// <param name="path"></param>
        /// <param name="lst"></param>
        public void getBushuListFromPath(string path, ref BushuList lst)
        {
            // Unlike the Chimei loader, this method treats a missing or row-less file as an
            // exception, not a logged error.
            if (!File.Exists(path))
            {
                throw new Exception("部首テーブルがありません PATH=" + path);
            }
            CSVFileReader reader = new CSVFileReader(log_);
            CSVData csv = new CSVData();
            reader.readFile(path, EncodingUtil.SJIS, false, ref csv);
            if (csv.Rows.Count == 0)
            {
                throw new Exception("部首テーブルの項目がありません PATH=" + path);
            }
            int kakusu = 0;
            // "*" rows are comments, and rows with an empty first cell are skipped. A "##KAKUSU=n"
            // row sets the stroke count for every following row until the next one; for example,
            // after "##KAKUSU=3" each item gets kakusu 3. Rows after "##EOF" are ignored.
            foreach (CSVRow row in csv.Rows)
            {
                // row.Count is checked first, so row[0] is never read on an empty row.
                if (row.Count == 0)
                {
                    continue;
                }
                if (row[0].Length == 0 || row[0].Substring(0, 1) == "*")
                {
                    continue;
                }
                // The length check keeps Substring from throwing on a first cell shorter than the
                // marker, such as a single kanji.
                if (row[0].Length >= "##KAKUSU".Length && row[0].Substring(0, "##KAKUSU".Length) == "##KAKUSU")
                {
                    Tokens tokens = new Tokens(row[0], new char[] { '=' });
                    // int.Parse throws on a missing or non-numeric value after "=", and this line
                    // is outside the try block, so that exception leaves the method.
                    kakusu = int.Parse(tokens[1]);
                    continue;
                }
                if (row[0] == "##EOF")
                {
                    return;
                }
                BushuItem bushu = new BushuItem();
                bushu.ch = CharUtil.sjis2utf_ch(row[0]);
                bushu.kakusu = kakusu;
                // Columns 1, 7, 8 and 9 are parsed as integers after TokenUtil.delSpace2, and
                // column 6 is the reading. If a row has fewer than ten cells or a non-numeric
                // cell, the error is shown in a message box together with the row joined by
                // commas, and that row is not added.
                try
                {
                    if (row[1].Length > 0)
                    {
                        bushu.bushu_kado = int.Parse(TokenUtil.delSpace2(row[1]));
                    }
                    if (row[7].Length > 0)
                    {
                        bushu.bushu_jis = int.Parse(TokenUtil.delSpace2(row[7]));
                    }
                    if (row[8].Length > 0)
                    {
                        bushu.bushu_chimeiv1 = int.Parse(TokenUtil.delSpace2(row[8]));
                    }
                    if (row[9].Length > 0)
                    {
                        bushu.bushu_chimeigrp = int.Parse(TokenUtil.delSpace2(row[9]));
                    }
                    bushu.yomi = row[6];

                    lst.Add(bushu);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message + "\r\n" + row.toString(","));
                }
            }

        }

        /// <summary>
        /// 部首テーブルの読み込み
        /// </summary>
        /// <param name="path"></param>
        /// <param name="lst"></param>
        public ErrCode getChimeiBushuListFromPath(string path, ref BushuList lst)
        {
             // Here errors are written to the log and reported through ErrCode instead of thrown.
             if (!File.Exists(path)) {
                  log_.err(path, 0, "readbush", "部首テーブルがありません");
            return ErrCode.hFailure;
            }
            CSVFileReader reader = new CSVFileReader(log_);
            CSVData csv = new CSVData();
            reader.readFile(path, EncodingUtil.SJIS, false, ref csv);
            if (csv.Rows.Count == 0) {
                  log_.err(path, 0, "readbush", "部首テーブルの項目がありません");
                  return ErrCode.hFailure;
            }
            int kakusu = 0;
            ErrCode ret = ErrCode.hSuccess;
            foreach (CSVRow row in csv.Rows) {
                
                if (row.Count == 0) {
                    continue;
                }
                if (row[0].Length == 0 || row[0].Substring(0, 1) == "*") {
                    continue;
                }
                if (row[0].Length >= "##KAKUSU".Length && row[0].Substring(0, "##KAKUSU".Length) == "##KAKUSU") {
                    Tokens tokens = new Tokens(row[0], new char[] { '=' });
                    kakusu = int.Parse(tokens[1]);
                    continue;
                }
                if (row[0] == "##EOF") {
                    // This uses break rather than return, so the final count check and count
                    // output still run.
                    break;
                }
                BushuItem bushu = new BushuItem();
                bushu.ch = CharUtil.sjis2utf_ch(row[0]);
                bushu.kakusu = kakusu;
                try {
                    // This table uses columns 1 to 4: kado, kango as text, chimeiv1 and chimeigrp.
                    // ConvUtil.toInt is given 0 for kado and chimeigrp and -1 for chimeiv1 as its
                    // second argument.
                    if (row[1].Length > 0) {
                        bushu.bushu_kado = ConvUtil.toInt(row[1].Trim(), 0);
				    }
				    if (row[2].Length > 0) {
					 bushu.bushu_kango = row[2];
				    }
                    if (row[3].Length > 0) {
					 bushu.bushu_chimeiv1 = ConvUtil.toInt(row[3].Trim(), -1);
				    }
                    if (row[4].Length > 0) {
                        bushu.bushu_chimeigrp = ConvUtil.toInt(row[4].Trim(), 0);
                    }
                    // A negative kado or chimeiv1 is logged with the row's line number, but the
                    // item is still added and the return code is left unchanged.
                    if (bushu.bushu_kado < 0 || bushu.bushu_chimeiv1 < 0) {
                        log_.err(path, row.GyoNo, "bushulst", 
                            "値が不適当 kado=" + bushu.bushu_kado.ToString() + " chimeiv1=" + bushu.bushu_chimeiv1.ToString());
                    }

                    lst.Add(bushu);
                }
                catch (Exception ex) {
                  log_.err(path, row.GyoNo, "bushulst", ex.Message);
                  ret = ErrCode.hFailure;
                }
            }
            // lst is not cleared on entry, so this count includes any items it held before the
            // call.
            if (lst.Count == 0) {
                log_.err(path, 0, "readbush", "部首テーブルの項目がありません");
                return ErrCode.hFailure;
            }

            System.Console.WriteLine("bushulist count={0}", lst.Count);
            return ret;
        }

        /// <summary>
        /// 部首テーブルの読み込み
        /// </summary>
        /// <param name="lst"></param>
        public void getBushuList(ref BushuList lst)
        {
            string path = getBushuPath();
            getBushuListFromPath(path, ref lst);
        }


        /// <summary>
        /// テキストファイル(Shift-JIS)から１行１文字を読み込みリストにセット
        /// </summary>
        /// <param name="path"></param>
        /// <param name="lst"></param>
        /// <returns></returns>
        public static bool getListFromPath(string path, ref List<string> lst)
        {
            // rtn becomes true only after the whole file has been read; a missing file throws
            // instead, so every normal return yields true.
            bool rtn = false;
            if (!File.Exists(path))
            {
                throw new Exception("ファイルがありません PATH=" + path);
            }
            using (StreamReader sr = new StreamReader(path, EncodingUtil.SJIS)) {
                string line = null;
                while ((line = sr.ReadLine()) != null)
                {
                    // Empty lines are skipped before Substring, which would throw on them.
                    if (line.Length == 0)
                    {
                        continue;
                    }
                    if (line.Substring(0, 1) == "*")
                    {
                        continue;
                    }
                    // Each kept line is stored lowercased, which getFlagXPVistaValue relies on.
                    lst.Add(line.ToLower());
                }
                rtn = true;
            }
            return rtn;
        }
    }
}
