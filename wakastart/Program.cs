using System;
using System.IO;
using System.Windows.Forms;
using pelvodex.kihon;
using waka.gui.lib.Form;
using waka.lib.Models;
using wakalib.login.Models;

namespace waka.start
{
    /// <summary>
    /// 起動：設定の ini を読み、ログインして FormWakaMain を開く。閉じたらログアウトして終わる
    /// 引数：ユーザー名 パスワード
    /// </summary>
    public static class Program
    {
        public const WTLogin.LOGINTYPE LoginType = WTLogin.LOGINTYPE.wakarenga;

        public static string IniPath
        {
            get { return Path.Combine(Path.GetDirectoryName(typeof(Program).Assembly.Location), "waka.ini"); }
        }

        [STAThread]
        static int Main(string[] args)
        {
            Application.EnableVisualStyles();
            try
            {
                // Missing arguments become empty strings and are passed to the login unchanged.
                login(IniPath, args.Length > 0 ? args[0] : "", args.Length > 1 ? args[1] : "");
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, WTLogin.AppTitle);
                // A failed login exits with 1 before any window opens.
                return 1;
            }
            Form parent = createParent();
            Application.Run(parent);
            // Runs only after the parent closes and the message loop ends.
            WakaUtil.logout();
            return 0;
        }

        /// <summary>
        /// ini の URL を WakaKankyo に設定してログインする。拒否されたときはサーバーのメッセージで例外
        /// </summary>
        public static void login(string iniPath, string user, string pass)
        {
            WakaKankyo knk = WakaKankyoUtil.get();
            knk.readIniFile(iniPath);
            knk.AppMode = WakaKankyo.APPMODE.waka;
            knk.readReg();
            string app = WTLogin.GetAppNameFromAppType(LoginType);
            knk.FunctionUrl = knk.getIniValue(app, "functionurl");
            knk.FunctionKey = knk.getIniValue(app, "functionkey");
            knk.MainURL = knk.getIniValue(app, "mainurl");
            knk.GaijiURL = knk.getIniValue(app, "gaijiurl");
            knk.MemberURL = knk.getIniValue(app, "memberurl");
            knk.StorageURL = knk.getIniValue(app, "storageurl");
            knk.SubDir = WTLogin.DBNAME_PHPDIR;
            knk.HbnDir = WTLogin.DBNAME_HBNDIR;

            AttrList attrs = new AttrList();
            // If tryLogin throws, SessID and DBName keep their earlier values and the exception
            // goes to Main.
            knk.SessID = new WTLoginUtil().tryLogin(knk.getLoginUrl(LoginType), knk.getLoginDbName(LoginType),
                user, pass, LoginType, ref attrs);
            // The database name comes from the login reply, not from the ini.
            knk.DBName = attrs["dbname"];
            knk.LoginType = LoginType;
        }

        /// <summary>
        /// FormWakaMain の戻り先になる親フォーム。FormWakaMain が閉じて親が表示されたら終わる
        /// </summary>
        public static Form createParent()
        {
            Form parent = new Form { Text = WTLogin.AppTitle, ShowInTaskbar = false };
            bool started = false;
            parent.Shown += async (s, e) =>
            {
                // Mono は再表示でも Shown を送るため、最初の一回だけ開く
                if (started) return;
                parent.Hide();
                // Set before the await, so a second Shown cannot open FormWakaMain again.
                started = true;
                await FormWakaMain.Instance.Show(parent, WTLogin.TABID.TAB_KASHU, null);
            };
            parent.VisibleChanged += (s, e) =>
            {
                // The first show sets Visible before Shown sets started, so only a later re-show
                // closes the parent and ends Application.Run.
                if (started && parent.Visible) parent.Close();
            };
            return parent;
        }
    }
}
