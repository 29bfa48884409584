/*
 * Static helpers for the desktop client, each working on its own. They cover pad file names and
 * download, full-width letter conversion, WinForms layout and clipboard, and parsing of waka/item
 * XML into a WTContentList. They also map strings and numbers to AppType and titles, parse scaled
 * numbers, set up the external character font, and build paths under the local application data
 * folder webwaka and the temp folder. Methods share only the path and encoding helpers, and the
 * single instance method builds a query URL.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using pelvodex.kihon;
using pelvodex.kihon.Utils;
using waka.lib.Models;
using wakalib.login.Models;
using AppType = wakalib.login.Models.WTLogin.AppType;

namespace waka.lib.Models
{
    /// <summary>
    /// クラスの役割 WakaUtil
    /// </summary>
    public class WakaUtil
    {
        public enum PADTYPE { PAD_HITO, PAD_BOOK, PAD_SHOZ, PAD_INVALID, KANJI, KANA, }

        /// <summary>
        /// ルビーのデフォルト
        /// </summary>
        public const float RUBYRATE_DEFAULT = 0.5f;

        public const int RUBYRATE_DEFAULT1000 = 50;

        public static string FLD_SHURUI = "種類";

        /// <summary>
        /// Joins with slashes and adds a trailing slash: ("a", "b") gives a/b/.
        /// </summary>
        public static string getTargetURL(string mainurl, string subdir)
        {
            return string.Format("{0}/{1}/", mainurl, subdir);
        }

        public static System.Text.Encoding getEnc()
        {
            return System.Text.Encoding.UTF8;
        }

        private static string getFnameFromPadType(PADTYPE padType)
        {
            // KANJI and KANA share the PAD_HITO file. PAD_INVALID has no case and reaches the
            // exception.
            switch (padType)
            {
                case PADTYPE.PAD_HITO:
                case PADTYPE.KANJI:     // 入力欄の文字パッドは作者のパッド
                case PADTYPE.KANA:
                    return "pad_hito_utf8.txt";

                case PADTYPE.PAD_BOOK:
                    return "pad_book_utf8.txt";

                case PADTYPE.PAD_SHOZ:
                    return "pad_shoz_utf8.txt";
            }
            throw new Exception("対象のファイルはありません PADTYPE=" + padType.ToString());
        }

        /// <summary>
        /// パッドファイルをダウンロードして、指定のパスに保存する
        /// </summary>
        /// <param name="padtype"></param>
        /// <param name="outpath"></param>
        public static void downloadPadPath(WakaUtil.PADTYPE padtype, string outpath)
        {
            string fname = getFnameFromPadType(padtype);
            string url = WTLoginUtil.GetKokuTreeUri(fname);
            // The old file is removed before the download, so if DownloadString throws, nothing is
            // left at outpath.
            if (System.IO.File.Exists(outpath))
            {
                System.IO.File.Delete(outpath);
            }
            using (WebClient wc = new WebClient())
            {
                wc.Encoding = Encoding.UTF8;
                string cont = wc.DownloadString(url);
                writeTextToPath(cont, outpath);
            }
        }

        /// <summary>
        /// Maps only the full-width capitals Ａ to Ｚ to ASCII lowercase: ＡＢ1 gives ab1. Full-width
        /// lowercase letters and digits are left as they are.
        /// </summary>
        public static string toHankaku(string buf)
        {
            string zen = "ＡＢＣＤＥＦＧＨＩＪＫＬＭＮＯＰＱＲＳＴＵＶＷＸＹＺ";
            string han = "abcdefghijklmnopqrstuvwxyz";
            for (int i = 0; i < zen.Length; i++)
            {
                buf = buf.Replace(zen[i], han[i]);
            }
            return buf;
        }

        /// <summary>
        /// コントロールを一連にする
        /// </summary>
        public static void conSoroe(Control[] cons)
        {
            // Starts at index 1, so the first control keeps its place. Each later control is put
            // at its predecessor's Right, which has already been moved, so the chain runs in array
            // order.
            for (int i = 1; i < cons.Length; i++)
            {
                cons[i].Left = cons[i - 1].Right;
            }
        }

        public static void showEii()
        {
            System.Windows.Forms.MessageBox.Show("ただいま使用できません");
        }

        /// <summary>
        /// SerachTypeのtext変換
        /// </summary>
        public static SEARCHTYPE getSearchTypeFromText(string buf)
        {
            // Exact, case-sensitive match; any other text, including null, gives
            // SEARCHTYPE.invalid.
            switch (buf)
            {
                case "ku":
                    return SEARCHTYPE.ku;

                case "goi":
                    return SEARCHTYPE.goi;

                case "utaban":
                    return SEARCHTYPE.utaban;
            }
            return SEARCHTYPE.invalid;
        }

        public static void CreateContentListFromStream(Stream stream, bool isDistinct, ref WTContentList lst)
        {
            if (lst.Count > 0) lst.Clear();
            using (XmlTextReader reader = new XmlTextReader(stream))
            {
                // A null resolver keeps the reader from fetching external resources such as DTDs.
                reader.XmlResolver = null;
                while (reader.Read())
                {
                    // Attributes of a waka element are stored by name on the list itself, not on
                    // an item.
                    if (reader.NodeType == XmlNodeType.Element && reader.Name == "waka")
                    {
                        for (int i = 0; i < reader.AttributeCount; i++)
                        {
                            reader.MoveToAttribute(i);
                            lst[reader.Name] = reader.Value;
                        }
                    }
                    if (reader.NodeType == XmlNodeType.Element &&
                         reader.Name == "item")
                    {
                        WTContent con = new WTContent();
                        con.Id = reader.GetAttribute("id");
                        con.Text = reader.GetAttribute("value");
                        // With isDistinct, an item whose value text already appears in the list is
                        // skipped. Any scans the whole list each time.
                        if (isDistinct &&
                            lst.Any(m => m.Text == con.Text))
                        {
                            continue; //被りは追加しない
                        }
                        lst.Add(con);
                        reader.MoveToElement();
                    }
                }//End read loop
            }
        }

        public static void CreateContentListFromXmlReader(XmlTextReader tr, ref WTContentList lst)
        {
            if (lst.Count > 0)
            {
                lst.Clear();
            }
            tr.XmlResolver = null;
            while (tr.Read())
            {
                if (tr.NodeType == XmlNodeType.Element && tr.Name == "waka")
                {
                    for (int i = 0; i < tr.AttributeCount; i++)
                    {
                        tr.MoveToAttribute(i);
                        lst[tr.Name] = tr.Value;
                    }
                }
                if (tr.NodeType == XmlNodeType.Element &&
                     tr.Name == "item")
                {
                    WTContent con = new WTContent();
                    // Unlike the stream version, every item attribute is copied by name, and the
                    // string from ReadString, when not null, goes under the key text.
                    for (int i = 0; i < tr.AttributeCount; i++)
                    {
                        tr.MoveToAttribute(i);
                        con[tr.Name] = tr.Value;
                    }
                    string s = tr.ReadString();
                    if (s != null) con["text"] = s;

                    lst.Add(con);
                    tr.MoveToElement();
                }
            }
            // The reader is closed here, so callers cannot reuse it. Nulling the parameter affects
            // only this local copy, and GC.Collect forces a full collection after each parse.
            tr.Close();
            tr = null;
            GC.Collect();
        }//end method

        public static void writeTextToPath(string resXML, string xmlpath)
        {
            System.Text.Encoding enc = WakaUtil.getEnc();

            // Overwrites the file. With Encoding.UTF8, StreamWriter writes a byte-order mark
            // first.
            using (System.IO.StreamWriter sr = new System.IO.StreamWriter(xmlpath, false, enc))
            {
                sr.Write(resXML);
            }
        }

        private static string getLogPath()
        {
            // The webwaka folder under LogUtil.getAppKJDir() is created on demand, and the log
            // file is log.txt inside it.
            string path = LogUtil.getAppKJDir() + "\\webwaka";
            if (!System.IO.Directory.Exists(path)) System.IO.Directory.CreateDirectory(path);
            path += "\\log.txt";
            return path;
        }

        public static void deleteLogPath()
        {
            string path = getLogPath();
            if (System.IO.File.Exists(path)) System.IO.File.Delete(path);
        }

        public static void addLog_obsolete(string name, string buf)
        {
            LogUtil.addLine(WakaUtil.getLogPath(), name + " " + buf);
        }

        public static AppType appTypeFromInt(int appId)
        {
            // Enum.ToObject does not validate, so an undefined number still yields an AppType
            // value. This method uses the enum's own numbers while GetAppTypeFromAppId uses its
            // own table, so the two can give different results for the same int.
            return (AppType)Enum.ToObject(typeof(AppType), appId);
        }

        public static AppType GetAppTypeFromString(string buf)
        {
            switch (buf)
            {
                case "kosi":
                    return AppType.kosi;

                case "kota":
                    return AppType.kota;

                case "kshu":
                    return AppType.kshu;

                case "koku":
                    return AppType.koku;

                case "renga":
                    return AppType.renga;

                case "all":
                    return AppType.all;
            }
            return AppType.invalid;
        }

        public static AppType GetAppTypeFromAppId(int appId)
        {
            // Fixed table: 0 is all, 1 kota, 2 kosi, 3 koku. Every other id gives invalid, and no
            // id yields kshu or renga.
            switch (appId)
            {
                case 1:
                    return AppType.kota;

                case 2:
                    return AppType.kosi;

                case 3:
                    return AppType.koku;

                case 0:
                    return AppType.all;
            }
            return AppType.invalid;
        }

        /// <summary>
        /// 濁点、半濁点を清音に直す
        /// </summary>
        /// <param name="yomi"></param>
        /// <returns></returns>
        public static string daku2sei(string yomi)
        {
            return CharUtil.daku2sei(yomi);
        }

        public static string getAssemblyVersion()
        {
            return Assembly.GetExecutingAssembly().GetName().Version.ToString();
        }

        //ログアウト処理して画面は消えているもの
        public static void logout()
        {
            WakaKankyo kankyo = WakaKankyoUtil.get();
            WTLoginUtil lu = new WTLoginUtil();
            lu.logout(kankyo.LogoutURL, kankyo.SessID, "");
        }

        /// <summary>
        /// プロパティが１０００倍されている文字表現を正しい値にして返します
        /// </summary>
        public static float toFloatFrom1000(string buf, float def)
        {
            // -1 marks a failed parse, so a text that itself yields -1 also returns def. Otherwise
            // the value is divided by 1000: 1500 gives 1.5.
            float ret = ConvUtil.toFloat2(buf, -1);
            if (ret == -1)
            {
                ret = def;
            }
            else
            {
                ret /= 1000.0f;
            }
            return ret;
        }

        /// <summary>
        /// プロパティが１００倍されている文字表現を正しい値にして返します
        /// </summary>
        public static float toFloatFrom100(string buf, float def)
        {
            // Same as toFloatFrom1000 with a divisor of 100: 75 gives 0.75.
            float ret = ConvUtil.toFloat2(buf, -1);
            if (ret == -1)
            {
                ret = def;
            }
            else
            {
                ret /= 100.0f;
            }
            return ret;
        }

        public static float toFloat(string buf, float def)
        {
            return ConvUtil.toFloat2(buf, def);
        }

        public static string getAppTitle(AppType appType)
        {
            // AppType.all and invalid have no title and give ???.
            switch (appType)
            {
                case AppType.kota:
                    return "国歌大観";

                case AppType.kosi:
                    return "私家集大成";

                case AppType.kshu:
                    return "歌書集成";

                case AppType.renga:
                    return "連歌大観";

                case AppType.koku:
                    return "俳文学大系";
            }
            return "???";
        }

        public static void copyToClipboard(ListBox lstbox)
        {
            copyToClipboard(lstbox, -1);
        }

        public static void copyToClipboard(ListBox lstbox, int max)
        {
            // Does nothing when nothing is selected. A max of 0 or less means no limit; with max 3
            // and five selected items, the first three are copied, one per line with a trailing
            // newline.
            if (lstbox.SelectedItem != null)
            {
                int count = 0;
                StringBuilder bld = new StringBuilder();
                foreach (Object obj in lstbox.SelectedItems)
                {
                    count++;
                    bld.AppendLine(obj.ToString());
                    if (max > 0 && max <= count)
                    {
                        break;
                    }
                }
                Clipboard.SetDataObject(bld.ToString());
            }
        }

        public static void resetGaijiPath(string prevpath, string fontName)
        {
            // The previous font path is restored only if its file still exists; the default
            // eudc.tte path is set in every case.
            if (prevpath != null && File.Exists(prevpath))
            {
                kjlib.FontUtil.setGaijiPath(prevpath, fontName, true);
            }
            kjlib.FontUtil.setDefaultGaijiPath("eudc.tte", true);
        }

        /// <summary>
        /// 目一杯の外字実装行為を行う
        /// </summary>
        /// <param name="fontName"></param>
        public static void InstallGaijiPath(string fontName)
        {
            string tte = "webwaka3.tte";
            string fullpath = null;
            try
            {
                // EUDC is switched off while the font file is copied and registered, then switched
                // on again. Any exception is only written to the console, and if it occurs
                // earlier, enableEUDC(true) is not called.
                kjlib.FontUtil.enableEUDC(false);
                //自分のフォルダにあるかもしれないのでコピーする 
                string src = System.Windows.Forms.Application.StartupPath + "\\" + tte;
                fullpath = getLocalDir() + "\\" + tte;
                if (File.Exists(src))
                {
                    // A copy next to the executable overwrites the one in the local folder;
                    // registration uses the local copy whenever it exists.
                    System.IO.File.Copy(src, fullpath, true);
                }
                if (File.Exists(fullpath))
                {
                    //Fontをインストールして、有効化する
                    kjlib.FontUtil.setGaijiPath(fullpath, fontName, false);
                }
                kjlib.FontUtil.enableEUDC(true);
            }
            catch (Exception exc)
            {
                Console.WriteLine("installaijiPath error msg=" + exc.Message);
            }
        }

        public static string getLocalDir()
        {
            // Creates the webwaka folder under local application data on any call where it is
            // missing, so callers can write there at once.
            string path = Environment.GetFolderPath(
            Environment.SpecialFolder.LocalApplicationData) + "\\webwaka";
            if (!System.IO.Directory.Exists(path))
            {
                System.IO.Directory.CreateDirectory(path);
            }
            return path;
        }

        /// <summary>
        /// 夢内パスファイル名を作成する。拡張子を変える場合使われる
        /// </summary>
        public static string getShioriPath(SHIORITYPE type)
        {
            string path = WakaUtil.getLocalDir() + "\\";
            // Any other SHIORITYPE leaves just the folder path with its trailing backslash.
            switch (type)
            {
                case SHIORITYPE.Shiori: path += "shiori.txt"; break;
                case SHIORITYPE.Hist: path += "hist.txt"; break;
            }
            return path;
        }

        public static String getTempPath(string fname)
        {
            String path = pelvodex.kihon.FileUtil.getTempDir() + fname;
            // Every path handed out is recorded through addTempPath on the shared environment
            // object.
            WakaKankyoUtil.get().addTempPath(path);
            return path;
        }

        public static String getTempPath()
        {
            // GetTempFileName creates an empty file in the system temp folder. Only its unique
            // name is reused for a path in the pelvodex subfolder, and that path itself is not
            // created.
            string packpath = System.IO.Path.GetTempFileName();
            string path = pelvodex.kihon.FileUtil.getTempDir() + "pelvodex";
            if (!System.IO.Directory.Exists(path)) System.IO.Directory.CreateDirectory(path);
            path = path + "\\" + System.IO.Path.GetFileName(packpath);
            WakaKankyoUtil.get().addTempPath(path);
            return path;
        }

        /// <summary>
        /// サイズを自動調整する
        /// </summary>
        /// <param name="btn"></param>
        public static void setImageWidth(System.Windows.Forms.Button btn)
        {
            // Replaces the image with a copy scaled to the control's current size.
            Bitmap bmp = new Bitmap(btn.Image, btn.Width, btn.Height);
            btn.Image = bmp;
        }

        public static void setImageWidth(System.Windows.Forms.PictureBox pic)
        {
            Bitmap bmp = new Bitmap(pic.Image, pic.Width, pic.Height);
            pic.Image = bmp;
        }


        /// <summary>
        /// getutalist.php is appended directly, so a getTargetURL result such as a/b/ gives
        /// a/b/getutalist.php?dbname=...&amp;type=...&amp;id=....
        /// </summary>
        public String createGetUtaListURL(String targetURL, String dbname, HITOTYPE type, int id)
        {
            //作者から歌一覧を取ってくる
            return targetURL + "getutalist.php"
                + "?dbname=" + dbname
                + "&type=" + type.ToString()
                + "&id=" + id.ToString();
        }
    }//End class
}
