/*
 * Holds the application-wide settings and session state (login data, URLs, font, agreement flags,
 * window geometry) in one WakaKankyo object, reached through WakaKankyoUtil.get(), which creates
 * it on first use. Settings come from two stores. readIniFile loads groups that getIniValue
 * searches, with a 共通 fallback. readReg and writeReg load and save registry values under a key
 * that depends on AppMode, so AppMode must be set before either is called. The class also builds
 * local paths under a KotenLibrary folder, scales fonts by the screen DPI captured in initDPI, and
 * deletes registered temp files when the object is finalized.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using wakalib.login.Models;
using pelvodex.kihon;
using waka.lib.kjlib;
using kjlib.lib.Models;
using System.Drawing;
using System.Runtime.InteropServices;

namespace waka.lib.Models
{
    public class WakaKankyo
    {
        /// <summary>
        /// アプリのモード
        /// </summary>
        private APPMODE appMode_;
        private WakaLogger _log;

        /// <summary>
        /// Temp log path made in the constructor; LogPath returns this, which is a different file
        /// from the one _log writes to.
        /// </summary>
        private string _logpath;


        /// <summary>
        /// Any value other than main moves RegName to a per-mode key and switches readReg and
        /// writeReg to the font and window values instead of KiyakuToshoDoi.
        /// </summary>
        public APPMODE AppMode
        {
            get { return appMode_; }
            set { appMode_ = value; }
        }
        //テンポラリの読み書きフォルダ
        //  (テンポラリの読み書きにApplication.datapath直下を使うとsetupに時間がかかるためサブディレクトリを設けた)

        //waka wkでも詩歌wkでもテンポラリは、マイドキュメントDir の下にしていたので
        public string MyDocKotenLibrary
        {
            get {
                // Falls back to GetLocalDir when the Documents path is empty, is a UNC path
                // starting with two backslashes, lies on a network drive, or is on drive K (either
                // case).
                var path = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
                if(string.IsNullOrWhiteSpace(path))
                {
                    path = GetLocalDir();
                }
                else if(path.Length > 2 && path.Substring(0,2) == "\\\\")
                {
                    path = GetLocalDir();
                }
                else
                {
                    var drv = path[0].ToString();
                    var drvInfo = new System.IO.DriveInfo( drv );
                    if ( System.IO.DriveType.Network == drvInfo.DriveType || drv.ToLower() == "k")
                    {
                        path = GetLocalDir();
                    }
                }
                // The KotenLibrary folder is created on each read if it is missing, so the getter
                // can touch the disk.
                var dir = System.IO.Path.Combine(path, "KotenLibrary");
                if(!Directory.Exists(dir))
                {
                    System.IO.Directory.CreateDirectory(dir);
                }
                return dir;
            }
        }
        /// <summary>
        /// Marker file name that getCompletePathFromIni places inside an app's zip folder.
        /// </summary>
        public static string FNAME_COMPLETE {get { return "complete.txt"; } }

        /// <summary>
        /// Fallback root: LocalApplicationData plus "webwaka-download", created if missing.
        /// </summary>
        private static string GetLocalDir()
        {
            var path = System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData);
            path = path + "\\webwaka-download";
             if(!System.IO.Directory.Exists(path))
             {
                 System.IO.Directory.CreateDirectory(path);
             }
            return path;
        }

        
        public WakaLogger Log { get { return _log; } }
        /// <summary>
        /// Returns the temp path from the constructor, not the path of the file that Log writes to.
        /// </summary>
        public string LogPath { get { return _logpath; }}

        /// <summary>
        /// Filled by readReg; when the registry has no value, readReg sets a four-digit random
        /// string instead.
        /// </summary>
        public string RandomID
        {
            get { return user_random_id_; }
            set { user_random_id_ = value; }
        }

        /// <summary>
        /// レスポンスにエラーメッセージが返っていたらログに残す
        /// テンポラリに保存する
        /// </summary>
        public string ResponseLog {
            get { return responseLog_; }
            set { responseLog_ = value; }
        }

        private string user_random_id_ = "";

        //私の調査 / 資料く/ 結果くは  サイズをレジストリに保存してformLoad時に復元する
            //レジストリに復元用サイズがない場合は、この初期値でformLoadを行う
            public System.Drawing.Size formResultSize_ = new System.Drawing.Size(0,0);
            public System.Drawing.Point formResultPoint_ = new System.Drawing.Point(0,0);

        private string responseLog_ = "";
        /// <summary>
        /// Construction never throws from the temp-path step, because that failure is only shown in
        /// a message box. The logger is created in any case.
        /// </summary>
        public WakaKankyo()
        {
            try 
            {
                // A fresh GUID file name inside the temp area; any existing file with that name is
                // deleted so the log starts empty.
                _logpath = FileUtil.getTempPath(string.Format("{0}.log", Guid.NewGuid()));
                if ( File.Exists( _logpath ) ){ File.Delete(_logpath);}
            }
            catch(Exception ex)
            {
                MessageBox.Show("waka const err msg=" + ex.Message);
            }


            // This is a bare file name, so the logger's StreamWriter resolves it against the
            // process's current directory. The file is deleted first if it already exists.
            _log = new WakaLogger(string.Format("webwaka-{0}.txt", Guid.NewGuid()), true);
        }
        /// <summary>
        /// Random.Next(9999) yields 0 to 9998, padded to four digits; for example 42 becomes
        /// "0042".
        /// </summary>
        private string getRandom()
        {
            Random rnd = new Random();
            int randomInt = rnd.Next(9999);
            return string.Format("{0:0000}", randomInt);
        }
        /// <summary>
        /// Writes one line through WakaLogger.log, with the job name as its prefix.
        /// </summary>
        public void addLog( string jobname, string buf)
        {
            _log.log(jobname, buf);
        }
        /// <summary>
        /// Empty until readIniFile runs; until then every getIniValue lookup returns "".
        /// </summary>
        private IniGroups inigrps_ = new IniGroups();
        private WTLogin.LOGINTYPE loginType_;

        public WTLogin.LOGINTYPE LoginType { get { return loginType_; } set { loginType_ = value; } }

        public event OnFontChange EventFontChange;
        /// <summary>
        /// For main this is RegMain + "\KANKYO"; for any other mode the enum name is appended, so
        /// waka gives RegMain + "\KANKYO_waka".
        /// </summary>
        private string RegName
        {
            get
            {
                if (AppMode != APPMODE.main)
                {
                    return WTLogin.RegMain + "\\KANKYO_" + AppMode.ToString();
                }
                return WTLogin.RegMain + "\\KANKYO";
            }
        }
        public bool YomiMode { get; set; }
        public bool IsDevMode { get; set; }
        /// <summary>
        /// Not stored; each read asks CompasUtil.isDebug().
        /// </summary>
        public bool TestMode { 
            get 
            {
                return CompasUtil.isDebug();
            }
        }
        private string initUser_;
        private string initPassword_;
        private string validUserName_;
        public string InitUser { get { return initUser_; } set { initUser_ = value; } }
        public string InitPassword { get { return initPassword_; } set { initPassword_ = value; } }
        public string ValidUserName { get { return validUserName_; } set { validUserName_ = value; } }
        public WTLogin.USERTYPE userType_;
        private string fontname_;
        private string subdir_;
        private string hbndir_;
        private bool kiyakuChecked_;
        private bool kiyakuToshoChecked_;

        private bool saveHistory_;
        public const float DEFAULT_FONTSIZE = 11;

        public WTLogin.USERTYPE UserType { get { return userType_; } set { userType_ = value; } }
        /// <summary>
        /// The setter raises EventFontChange on every assignment, even if the value is unchanged,
        /// and that includes the assignments in readReg.
        /// </summary>
        public string FontName {
            get { return fontname_; }
            set
            {
                fontname_ = value;
                if (EventFontChange != null)
                {
                    EventFontChange(this, new EventArgs());
                }
            }
        }

        public bool IsImeKanaOff
        {
            get;
            set;
        } 


        /// <summary>
        /// The login type is mapped to an app name, and the URL comes from that app's ini group or
        /// from 共通.
        /// </summary>
        public string getLoginUrl(WTLogin.LOGINTYPE loginType)
        {
            string appName = WTLogin.GetAppNameFromAppType(loginType);
            return getIniValue(appName, "loginurl");
        }
        /// <summary>
        /// Returns the enum member's name; no ini lookup is made.
        /// </summary>
        public string getLoginDbName(WTLogin.LOGINTYPE loginType)
        {
            return loginType.ToString();
        }
        public string getDownloadURLNameFromIni(string appName)
        {
            return getIniValue(appName, "url");
        }
        public string getZipNameFromIni(string appName)
        {
            return getIniValue(appName, "zip");

        }
        public string getExeNameFromIni(string appName)
        {
            return getIniValue(appName, "prog");

        }
        public string getDllNameFromIni(string appName)
        {
            return getIniValue(appName, "dll");
        }
        /// <summary>
        /// The zip name comes from the caller, and the exe name comes from the ini; for example zip
        /// "pkg" and prog "a.exe" give KotenLibrary\pkg\a.exe.
        /// </summary>
        public string getProgPathNameFromIni(string appName, string zipName)
        {
            var prog = getExeNameFromIni(appName);
            return Path.Combine(this.MyDocKotenLibrary + "\\" + zipName, prog) ;
        }
        /// <summary>
        /// Gives KotenLibrary\&lt;zip&gt;\complete.txt, where the zip name comes from the app's ini
        /// group.
        /// </summary>
        public string getCompletePathFromIni(string appName)
        {
            var zip = getZipNameFromIni(appName);
            return Path.Combine(this.MyDocKotenLibrary +"\\" + zip, FNAME_COMPLETE);
        }
        /// <summary>
        /// Unlike the other path helpers, this one starts from the application's startup folder,
        /// not from KotenLibrary.
        /// </summary>
        public string getDllPathNameFromIni(string appName)
        {
            string zip = getZipNameFromIni(appName);
            string dllname = getDllNameFromIni(appName);

            return System.Windows.Forms.Application.StartupPath + "\\" + zip + "\\" + dllname  ;
        }
        /// <summary>
        /// Scans the groups in order. The 共通 group's value is kept as a fallback, and a later 共通
        /// group overwrites an earlier one. A non-empty value in the app's own group is returned at
        /// once. For example, if 共通 has url=A and the app's group has url=B, the result is B; if
        /// the app's url is empty or missing, the result is A; with neither group, it is "".
        /// </summary>
        public string getIniValue(string appName, string fld)
        {
            string val = "";
            foreach (IniGroup igrp in inigrps_)
            {
                if (igrp.name == "共通")
                {
                    val = igrp[fld];
                }
                else if(igrp.name == appName)
                {
                    string ret = igrp[fld];
                    if(!string.IsNullOrEmpty(ret))
                    {
                        return ret;
                    }
                }                
            }
            return val;
        }
        public void readIniFile(string path)
        {
            // inigrps_ is passed by ref so the reader can fill or replace the collection; the
            // reader gets the app logger.
            IniFileReader iniReader = new IniFileReader(Log);
            iniReader.readFile(path, Encoding.UTF8, ref inigrps_);
        }

        private string mainURL_ = "";
        private string sessID_ = "";
        private string dbname_ = "";

        public string MainURL
        {
            get { return mainURL_; }
            set { mainURL_ = value; }
        }

        public string HbnDir
        {
            get { return hbndir_; }
            set { hbndir_ = value; }
        }
        public string SubDir
        {
            get { return subdir_; }
            set { subdir_ = value; }
        }
        /// <summary>
        /// Recomputed from MainURL and SubDir on every read, so it follows later changes to either.
        /// </summary>
        public string TargetURL
        {
            get {
                return WakaUtil.getTargetURL(mainURL_, subdir_);
            }
        }
        /// <summary>
        /// Built from MainURL through WTLoginUtil, with "Logout" appended to the API base.
        /// </summary>
        public string LogoutURL
        {
            get {
                return WTLoginUtil.getTargetApiUrl(mainURL_) + "Logout";
            }
        }
        public string FunctionUrl { get; set; }
        /// <summary>
        /// 外字イメージの取得先
        /// </summary>
        public string GaijiURL { get; set; } = "https://gaiji-store.example";
        /// <summary>
        /// 会員・認証 API（MemberRepository）と設定ファイル（SettingsRepository）の取得先
        /// </summary>
        public string MemberURL { get; set; } = "https://login.example/";
        public string StorageURL { get; set; } = "https://storage.example";
        public string FunctionKey { get; set; }
        public string SessID
        {
            get { return sessID_; }
            set { sessID_ = value; }
        }
        public string DBName
        {
            get { return dbname_; }
            set { dbname_ = value; }
        }
        public bool KiyakuChecked
        {
            get { return kiyakuChecked_; }
            set { kiyakuChecked_ = value; }
        }
        public bool KiyakuToshoChecked
        {
            get { return kiyakuToshoChecked_; }
            set { kiyakuToshoChecked_ = value; }
        }
        public bool SaveHistory
        {
            get { return saveHistory_; }
            set { saveHistory_ = value; }
        }

        public static float getDefaultFontSize()
        {
            return DEFAULT_FONTSIZE;
        }
        /// <summary>
        /// Multiplier for DEFAULT_FONTSIZE 11: SMALL 9.9, NORMAL 11, BIGER 12.1, BIGGEST 13.2,
        /// TOKUDAI 17.6. Any value outside the enum falls through to 1.0.
        /// </summary>
        public float getRate()
        {
            if (fontLevel_ == KSFONTLEVEL.FONTSMALL)
            {
                return 0.9f;
            }
            else if (fontLevel_ == KSFONTLEVEL.FONTBIGER)
            {
                return 1.1f;
            }
            else if (fontLevel_ == KSFONTLEVEL.FONTBIGGEST)
            {
                return 1.2f;
            }
            else if (fontLevel_ == KSFONTLEVEL.FONTTOKUDAI)
            {
                return 1.6f;
            }
            return 1.0f;
        }
        public float FontSize
        {
            get
            {
                return  WakaKankyo.DEFAULT_FONTSIZE * getRate();
            }
        }
        public KSFONTLEVEL FontLevel
        {
            get { return fontLevel_; }
            set { fontLevel_ = value; }
        }


        private KSFONTLEVEL fontLevel_ = KSFONTLEVEL.FONTNORMAL;
        /// <summary>
        /// Holds the shown-content records; the setter can replace the whole list.
        /// </summary>
        private UsedHonbunList usedlst_  = new UsedHonbunList();
        public enum APPMODE
        {
            main = 0,
            waka = 1,
            haiku = 2,
            jiten = 3,
            meigetu = 4,
            CLIENT = 5
        }
        public enum KSFONTLEVEL
        {
            FONTSMALL = 0,
            FONTNORMAL = 1,
            FONTBIGER = 2,
            FONTBIGGEST = 3,
            FONTTOKUDAI = 4
        }
        public UsedHonbunList UsedList { get { return usedlst_; } set { usedlst_ = value; } }

        /// <summary>
        /// Paths added through addTempPath; the finalizer deletes them.
        /// </summary>
        private List<string> tempFiles_ = new List<string>();
        /// <summary>
        /// The finalizer removes the registered temp files. It runs at an unknown time, so a file
        /// that is locked or whose directory is already gone is left behind.
        /// </summary>
        ~WakaKankyo()
        {
            deleteTempPaths();
        }

        public string getURLFromFormSanshoItem(FormSanshoItem item, List<WTLogin.AppType> appTypes)
        {
            // The URL and key come from the shared WakaKankyoUtil instance, while DBName comes
            // from this instance. The two differ only when this object is not the shared one.
            var kankyo = WakaKankyoUtil.get();
            var url = kankyo.FunctionUrl;
            var key = kankyo.FunctionKey;
            var ret = url;
            // Result shape: FunctionUrl + item.url + "?code=" + key + "&dbname=" + DBName +
            // item.opt, where item.opt is appended as is and so should start with "&".
            ret = ret + item.url ;
            ret = ret + "?code=" + key;
            ret = ret + "&dbname=" + this.DBName;
            ret = ret + item.opt;
            //引数appType
            if(appTypes.Any(m=>m != WTLogin.AppType.all))
            {
                ret = ret + "&appType=" + string.Join(",", appTypes);
            }
            return ret;
        }

        /// <summary>
        /// Reads the same keys that writeReg writes, chosen by mode. Missing values fall back to
        /// the defaults given here.
        /// </summary>
        public void readReg()
        {
            
            if ( appMode_ == APPMODE.main )
            {
                KiyakuToshoChecked = RegUtil.readRegBool(RegName, "KiyakuToshoDoi", false);
            }
            else
            {
                // Assigning FontName fires EventFontChange; an empty stored name is replaced with
                // the MS Mincho default, so FontName is never left empty.
                FontName = RegUtil.readReg(RegName, "FontName", "ＭＳ 明朝");
                if (FontName.Length == 0)
                {
                    FontName = "ＭＳ 明朝";
                }
                // The stored int is cast without a range check. A value outside 0 to 4 becomes an
                // unnamed level, which getRate treats as 1.0.
                FontLevel = (KSFONTLEVEL)RegUtil.readRegInt(RegName, "FontLevel", (int)KSFONTLEVEL.FONTNORMAL);
                SaveHistory = RegUtil.readRegBool(RegName, "SaveHistory", true);

                int w = RegUtil.readRegInt(RegName, "FormResultW", 0);
                int h = RegUtil.readRegInt(RegName, "FormResultH", 0);
                int x = RegUtil.readRegInt(RegName, "FormResultX", 0);
                int y = RegUtil.readRegInt(RegName, "FormResultY", 0);
                formResultSize_ = new System.Drawing.Size(w,h);
                formResultPoint_ = new System.Drawing.Point(x,y);
            }
            KiyakuChecked = RegUtil.readRegBool(RegName, "KiyakuDoi", false);

            // A newly generated ID stays in memory only until writeReg saves it.
            RandomID = RegUtil.readReg(RegName, "RandomID", "");
            if (user_random_id_.Length == 0)
            {
                user_random_id_ = getRandom();
            }
            IsImeKanaOff = RegUtil.readRegBool(RegName, "IsImeKanaOff", false);
        }
        /// <summary>
        /// Saves the same key set that readReg reads for the current mode; the font name is also
        /// echoed to the console.
        /// </summary>
        public void writeReg()
        {
            if ( appMode_ == APPMODE.main )
            {
                RegUtil.writeRegBool(RegName, "KiyakuToshoDoi", KiyakuToshoChecked);
            }
            else
            {
                RegUtil.writeReg(RegName, "FontName", FontName);
                Console.WriteLine( "WakaKankyo writeReg FontName=" + FontName);
                RegUtil.writeRegInt(RegName, "FontLevel", (int)FontLevel);
                RegUtil.writeRegBool(RegName, "SaveHistory", SaveHistory);

                RegUtil.writeRegInt(RegName, "FormResultW", formResultSize_.Width);
                RegUtil.writeRegInt(RegName, "FormResultH", formResultSize_.Height);
                RegUtil.writeRegInt(RegName, "FormResultX", formResultPoint_.X);
                RegUtil.writeRegInt(RegName, "FormResultY", formResultPoint_.Y);

            }
            RegUtil.writeRegBool(RegName, "KiyakuDoi", KiyakuChecked);
            RegUtil.writeReg(RegName, "RandomID", RandomID);
            RegUtil.writeRegBool(RegName, "IsImeKanaOff", IsImeKanaOff);
        }
        /// <summary>
        /// The path is deleted only when the object is finalized; duplicates are kept and deleted
        /// twice.
        /// </summary>
        public void addTempPath(string path)
        {
            tempFiles_.Add(path);
        }
        /// <summary>
        /// An IOException on one path is ignored and the loop goes on with the next path.
        /// </summary>
        private void deleteTempPaths()
        {
            foreach (var tempPath in tempFiles_)
            {
                try
                {
                    File.Delete(tempPath);
                }
                catch (IOException)
                {
                }
            }
        }

        //pointとFontの関係に使う
        private float dpi_ = 96f;

        /// <summary>
        /// DpiXを取得する
        /// </summary>
        public float DPI{ get{ return dpi_;}}
        /// <summary>
        /// コントロールからDpiXを取得して保持する
        /// </summary>
        public void initDPI( System.Windows.Forms.Control con)
        {
            // The DPI is read from the control's Graphics, which is then disposed. Until this
            // runs, dpi_ stays 96, so gf and gfp leave sizes unchanged.
            Graphics g = con.CreateGraphics();
            dpi_ = g.DpiX;
            g.Dispose();
        }
        //実寸pointな文字
        public System.Drawing.Font gfp(float fs, string fntname)
        {
            // Scales by 96 divided by the DPI; for example fs 12 at 144 DPI gives 8.
            var fz = fs * 96f / dpi_;
            return new System.Drawing.Font(fntname,fz);
        }
        /// <summary>
        /// Same scaling as gfp, but the font is always MS Mincho.
        /// </summary>
        public System.Drawing.Font gf(float fs)
        {
            var fntname = "ＭＳ 明朝";
            var fz = fs * 96f / dpi_;
            return new System.Drawing.Font(fntname,fz);
        }
        public void setFont(System.Windows.Forms.Control parent, System.Windows.Forms.Control.ControlCollection cons)
        {
            // A null or empty collection ends the recursion.
            if(cons == null || cons.Count == 0) return;

            foreach(System.Windows.Forms.Control ct in cons)
            {
                // Matches on the exact runtime type name, so a subclass with another name takes
                // the general branch.
                if( ct.GetType().Name == "Label")
                {
                    ct.BackColor =Color.Transparent;
                }
                //ComboBox・ListBoxのときはＭＳ 明朝
                if( ct.GetType().Name == "ComboBox" || ct.GetType().Name == "ListBox")
                {
                    ct.Font = gf(ct.Font.Size);
                }
                else
                {
                    // The control's current size is scaled. Calling setFont again on the same
                    // controls scales them again, so each extra call at 144 DPI shrinks a font by
                    // another third.
                    ct.Font = gfp(ct.Font.Size, ct.Font.Name);
                }
                if(ct.Controls != null && ct.Controls.Count > 0)
                {
                    // Descends into child controls and applies the same rules at every depth.
                    setFont(parent, ct.Controls);
                }
            }
        }
    }
    /// <summary>
    /// Lazily created process-wide WakaKankyo instance.
    /// </summary>
    public class WakaKankyoUtil
    {
        private static WakaKankyo kankyo_;
        public static WakaKankyo get()
        {
            return get(0);
        }
        /// <summary>
        /// release==0 のときは、未生成ならWakaKankyoを生成して返す
        /// それ以外のときは、現在のWakaKankyoをそのまま返す
        /// </summary>
        /// <param name="release"></param>
        /// <returns></returns>
        public static WakaKankyo get(int release)
        {
            // Any nonzero argument returns the current instance without creating one, so it is
            // null before the first get().
            if(release==0)
            {
                if (kankyo_ == null)
                {
                    kankyo_ = new WakaKankyo();
                }
            }
            return kankyo_;
        }
    }
}
