/*
 * Holds the application's shared state: the view-percentage setting kept in the registry, folders
 * built from MainDir, a fixed page-range table, a cache of page images fetched from the server,
 * and the lists loaded from tab-separated data files. One instance is normally reached through
 * MeigKankyoUtil.get(). The constructor reads the registry and fills the page table, and initData
 * loads the lists. MainDir and Log must both be set before initData runs, because every data path
 * is built from MainDir and the readers log through Log.
 */
using pelvodex.kihon;
using pelvodex.meigetu;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using waka.lib.kjlib;
using waka.lib.Models;

namespace pelvodex.meigetu
{
    /// <summary>
    /// 明月記アプリ用の環境設定
    /// </summary>
    public class MeigKankyo
    {
        public static string RegName
        {
            get { return @"software\pelvodex\meigmenu\"; }
        }

        public static string Title = "修訂 訓注明月記データベース";
        public static string Version = "ver6.1.7"; // 見開き表示の修正

        private WakaLogger log_;
        private PageRangeList pglst_ = new PageRangeList();

        private int hbnViewPer_;    // 本文画像を画面の何割で表示するか %
        
        /// <summary>
        /// deleteImagePathList deletes every file recorded here.
        /// </summary>
        private List<string> imgPathList_ = new List<string>();        // 搬出した画像のリスト

        private FormSearchList frmSearch_;

        private TochuList tochulst_ = new TochuList();
        private NenjiList nenjilst_ = new NenjiList();
        private NenjiList nenpyolst_ = new NenjiList();
        private JinmeiList jinmeilst_ = new JinmeiList();
        private KijiList hashiralst_ = new KijiList();
        private KijiList tochuidx_ = new KijiList();
        private KijiList nenpyoidx_ = new KijiList();
        private KijiList jinmeiidx_ = new KijiList();
        private string maindir_;

        public MeigKankyo()
        {
            readReg();
            createPageList();
        }
        /// <summary>
        /// Six fixed ranges, kept in the order of these Add calls. MeigUtil.viewHonbun hands this
        /// list to FormImage together with kan and page.
        /// </summary>
        private void createPageList()
        {
            pglst_.Add(new PageRange(9 , 569));
            pglst_.Add(new PageRange(3 , 538));
            pglst_.Add(new PageRange(3 , 589));
            pglst_.Add(new PageRange(3 , 597));
            pglst_.Add(new PageRange(3 , 485));
            pglst_.Add(new PageRange(3 , 366));
        }
        public PageRangeList PageList
        {
            get { return pglst_; }
        }
        public WakaLogger Log
        {
            get { return log_; }
            set { log_ = value; }
        }
        
        /// <summary>
        /// 本文を表示する割合 %
        /// </summary>
        public int HonbunViewPer
        {
            get { return hbnViewPer_; }
            set { hbnViewPer_ = value; }
        }

        private void readReg()
        {
            hbnViewPer_ = RegUtil.readRegInt(RegName, "viewper", 0);
        }
        /// <summary>
        /// Saves only hbnViewPer_, under the same key and value name that readReg reads. A value
        /// set through HonbunViewPer persists only if this method is called.
        /// </summary>
        public void writeReg()
        {
            RegUtil.writeRegInt(RegName , "viewper" , hbnViewPer_);
        }
        
        /// <summary>
        /// 明月記検索Formに表示をまかせる
        /// </summary>
        /// <param name="lstbox"></param>
        public void showSearchList(ListBox lstbox)
        {
            // The form is created on the first call, and later calls reuse the same instance.
            if (frmSearch_ == null)
            {
                frmSearch_ = new FormSearchList();
            }
            frmSearch_.showWithList(lstbox, null, true);
        }

        /// <summary>
        /// 明月記検索などで搬出した画像のリストを作る
        /// </summary>
        /// <param name="path"></param>
        public void addTempImagePath(string path)
        {
            imgPathList_.Add(path);
        }
        public void deleteImagePathList()
        {
            foreach (string path in imgPathList_)
            {
                System.IO.File.Delete(path);
            }
        }

        /// <summary>
        /// Returns the cache path for a page and downloads the image first only when no file is
        /// cached there. For kan 3 and page 45, the path is ImageDir\03\045.jpg and the URL ends in
        /// /meigetu/image/03/045.jpg.
        /// </summary>
        public string getDownloadImagePath(int kan, int page)
        {
            string imgdir = string.Format("{0}\\{1:00}", ImageDir , kan);
            if (!System.IO.Directory.Exists(imgdir)) {
                System.IO.Directory.CreateDirectory(imgdir);
            }

            string destpath = System.IO.Path.Combine(imgdir , string.Format("{0:000}.jpg", page));
            Console.WriteLine("kankyo download path[{0}]", destpath);
            if (!System.IO.File.Exists(destpath)) {
                // このサーバーから取得
                string url= WakaKankyoUtil.get().MainURL + "/meigetu/image/" + string.Format("{0:00}/{1:000}.jpg", kan, page);
                Console.WriteLine("meigkankyo download uri={0}" , url);
                // A failed download is only logged, and destpath is still returned. Callers
                // therefore cannot assume the file exists.
                try
                {
                    using (System.Net.WebClient wc = new System.Net.WebClient())
                    {
                        wc.DownloadFile(url, destpath);
                    }
                } catch (Exception e)
                {
                    Log.err("dloadimg", e.Message + " URI=" + url);
                }
            }

            return destpath;
        }

        public string MainDir
        {
            get {
                return maindir_;
            }

            set {
                maindir_ = value;
            }
        }

        public string DataDir
        {
            get { return System.IO.Path.Combine(maindir_ , "data"); }
        }
        public string GaijiDir
        {
            get { return System.IO.Path.Combine(DataDir, "gaiji"); }
        }
        /// <summary>
        /// Lives under the shared temp folder rather than under MainDir, so downloaded images sit
        /// outside the data folder.
        /// </summary>
        public string ImageDir
        {
            get {
                return System.IO.Path.Combine(FileUtil.getTempDir(), @"image");
            }
        }

        /// <summary>
        /// Every data path property checks the file on each read and throws if it is missing.
        /// Reading a path is therefore also the existence check that stops initData.
        /// </summary>
        public string NenjiPath
        {
            get {
                string fpath = System.IO.Path.Combine(DataDir, "01年次目次.txt");
                if (!System.IO.File.Exists(fpath)) {
                    throw new Exception("ファイルがありません PATH=" + fpath);
                }
                return fpath;
            }
        }
        public string NenpyoPath
        {
            get {
                string fpath = System.IO.Path.Combine(DataDir, "04年表.txt");
                if (!System.IO.File.Exists(fpath)) {
                    throw new Exception("ファイルがありません PATH=" + fpath);
                }
                return fpath;
            }
        }
        public string TochuPath
        {
            get {
                string fpath = System.IO.Path.Combine(DataDir, "02頭注索引.txt");
                if (!System.IO.File.Exists(fpath)) {
                    throw new Exception("ファイルがありません PATH=" + fpath);
                }
                return fpath;
            }
        }
        public string JinmeiPath
        {
            get {
                string fpath = System.IO.Path.Combine(DataDir, "03人名索引一覧用.txt");
                if (!System.IO.File.Exists(fpath)) {
                    throw new Exception("ファイルがありません PATH=" + fpath);
                }
                return fpath;
            }
        }
        public string NenpyoIdxPath
        {
            get {
                string fpath = System.IO.Path.Combine(DataDir, "05索引年表.txt");
                if (!System.IO.File.Exists(fpath)) {
                    throw new Exception("ファイルがありません PATH=" + fpath);
                }
                return fpath;
            }
        }
        public string JinmeiIdxPath
        {
            get {
                string fpath = System.IO.Path.Combine(DataDir, "05索引人名.txt");
                if (!System.IO.File.Exists(fpath)) {
                    throw new Exception("ファイルがありません PATH=" + fpath);
                }
                return fpath;
            }
        }
        public string TochuIdxPath
        {
            get {
                string fpath = System.IO.Path.Combine(DataDir, "05索引頭注.txt");
                if (!System.IO.File.Exists(fpath)) {
                    throw new Exception("ファイルがありません PATH=" + fpath);
                }
                return fpath;
            }
        }
        public string HashiraPath
        {
            get {
                string fpath = System.IO.Path.Combine(DataDir, "06柱.txt");
                if (!System.IO.File.Exists(fpath)) {
                    throw new Exception("ファイルがありません PATH=" + fpath);
                }
                return fpath;
            }
        }
        public string HanreiPath
        {
            get {
                string fpath = System.IO.Path.Combine(DataDir, "hanuta.xml");
                if (!System.IO.File.Exists(fpath)) {
                    throw new Exception("ファイルがありません PATH=" + fpath);
                }
                return fpath;
            }
        }

        public TochuList Tochu
        {
            get { return tochulst_; }
        }
        public NenjiList Nenji
        {
            get { return nenjilst_; }
        }
        public NenjiList Nenpyo
        {
            get { return nenpyolst_; }
        }
        public JinmeiList Jinmei
        {
            get { return jinmeilst_; }
        }
        public KijiList HashiraList
        {
            get { return hashiralst_; }
        }
        public KijiList TochuIdx
        {
            get { return tochuidx_; }
        }
        public KijiList NenpyoIdx
        {
            get { return nenpyoidx_; }
        }
        public KijiList JinmeiIdx
        {
            get { return jinmeiidx_; }
        }



        /// <summary>
        /// Lists loaded before a missing file stay filled when a later path property throws. The
        /// readers add to the existing lists without clearing them.
        /// </summary>
        public void initData()
        {
            WakaLogger log = MeigKankyoUtil.get().Log;

            log.log("meigkank", "initdata");

            // Reading TochuPath here already throws if that file is missing, before any list is
            // filled.
            log.log("meigkank", "initdata TochuPath=" + TochuPath);
            TochuListReader tochuRdr = new TochuListReader(Log);
            tochuRdr.readFile(TochuPath, ref tochulst_);

            NenjiListReader nenjiRdr = new NenjiListReader(Log);
            // One reader fills two separate lists from two files.
            nenjiRdr.readFile(NenjiPath, ref nenjilst_);
            nenjiRdr.readFile(NenpyoPath, ref nenpyolst_);

            JinmeiReader jinmeiRdr = new JinmeiReader(Log);
            jinmeiRdr.readFile(JinmeiPath, true, ref jinmeilst_);

            HashiraReader hashiraRdr = new HashiraReader(Log);
            hashiraRdr.readFile(HashiraPath, ref hashiralst_);

            KijiListReader kijiRdr = new KijiListReader(Log);
            // One KijiListReader loads all three index files, each into its own list.
            kijiRdr.readFile(TochuIdxPath, ref tochuidx_);
            kijiRdr.readFile(NenpyoIdxPath, ref nenpyoidx_);
            kijiRdr.readFile(JinmeiIdxPath, ref jinmeiidx_);

            log.log("meigkank", "initdata end");
        }
    }
}
