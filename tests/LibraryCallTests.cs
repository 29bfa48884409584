using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Forms;
using pelvodex.kihon;
using waka.gui.lib.Models;
using waka.lib.kjlib;
using waka.lib.Models;
using waka.lib.Repositories;
using wakalib.login.Models;
using Xunit;

namespace waka.Tests
{
    // 画面から呼ばれないライブラリの呼び出し：置き換えサーバー（起動と同じ ini の URL）に対して動かす
    public class LibraryCallTests
    {
        private const WTLogin.LOGINTYPE LoginType = waka.start.Program.LoginType;

        private static string LoginUrl
        {
            // Gui.Login runs the program's login once, so every call here shares that setup.
            get { return Gui.Login().getLoginUrl(LoginType); }
        }

        // パスワードでログインすると、Cookie のセッションと dbname が返る
        [Fact]
        public async Task TryLoginAsyncSignsInWithPassword()
        {
            var attrs = new AttrList();
            string sid = await new WTLoginUtil().tryLoginAsync(LoginUrl, LoginType.ToString(), Gui.User, Gui.Pass, LoginType, attrs);

            Assert.NotEmpty(sid);
            Assert.Equal(sid, attrs["sessionId"]);
            Assert.Equal("wakarenga", attrs["dbname"]);
            Assert.Equal("webwaka,meigetu", attrs["appTable"]);
        }

        [Fact]
        public async Task TryLoginAsyncRefusesWrongPassword()
        {
            // ThrowsAsync matches the exact type, so a subclass of Exception would fail this test.
            var ex = await Assert.ThrowsAsync<Exception>(() =>
                new WTLoginUtil().tryLoginAsync(LoginUrl, LoginType.ToString(), Gui.User, "wrong", LoginType, new AttrList()));
            Assert.Equal("ＩＤ、パスワードが違っています(ERRCODE=-1)", ex.Message);
        }

        // ログインしたセッションでセッションログインが通り、ログアウトの後は通らない
        [Fact]
        public async Task TryLoginSessIDAcceptsLiveSessionUntilLogout()
        {
            var util = new WTLoginUtil();
            string sid = await util.tryLoginAsync(LoginUrl, LoginType.ToString(), Gui.User, Gui.Pass, LoginType, new AttrList());

            string resSid = "";
            var attrs = new AttrList();
            Assert.True(util.tryLoginSessID(LoginUrl, LoginType.ToString(), sid, ref resSid, ref attrs));
            Assert.Equal(sid, resSid);
            Assert.Equal("wakarenga", attrs["dbname"]);

            // After logout the same session ID is refused with ERRCODE=-2.
            util.logout(Gui.Login().LogoutURL, sid);
            attrs = new AttrList();
            var ex = Assert.Throws<Exception>(() => util.tryLoginSessID(LoginUrl, LoginType.ToString(), sid, ref resSid, ref attrs));
            Assert.Equal("(ERRCODE=-2)", ex.Message);
        }

        // 機関の IP ログインは拒まれ、例外のメッセージで知らせる
        [Fact]
        public void TryLoginIPIsRefused()
        {
            string sid = "";
            bool over = false;
            var attrs = new AttrList();
            var ex = Assert.Throws<Exception>(() => new WTLoginUtil().tryLoginIP(LoginUrl, LoginType.ToString(), ref sid, ref over, ref attrs));
            Assert.Equal("登録されていないIPアドレスです(ERRCODE=-3)", ex.Message);
            // On refusal, over stays false and sid keeps its incoming value.
            Assert.False(over);
            Assert.Equal("", sid);
        }

        // IP アドレスでのログインは例外にならず、errcode で拒否を返す
        [Fact]
        public void TryLoginIpAddressReturnsRefusal()
        {
            // Refusal comes back in errcode instead of as an exception. ipAddress is still filled.
            AttrList attrs = new WTLoginUtil().tryLoginIpAddress(LoginUrl, LoginType.ToString());
            Assert.Equal("-3", attrs["errcode"]);
            Assert.False(attrs.isValid("sessionId"));
            Assert.NotEmpty(attrs["ipAddress"]);
        }

        // 認証コードでのログインも errcode で拒否を返す
        [Fact]
        public void TryLoginNinshoCodeReturnsRefusal()
        {
            AttrList attrs = new WTLoginUtil().tryLoginNinshoCode(LoginUrl, "ABC-123", LoginType.ToString());
            Assert.Equal("-7", attrs["errcode"]);
            Assert.Equal("ng", attrs["result"]);
            Assert.False(attrs.isValid("sessionId"));
        }

        // 会員の検索：ID でもメールアドレスでも同じ会員が返る
        [Fact]
        public void FindMemberByIdAndByMail()
        {
            Gui.Login();
            LoginItem byId = MemberRepository.FindMember(Gui.User);
            Assert.True(byId.IsFound);
            Assert.Equal("wakauser@example.com", byId.Mail);
            Assert.Equal(new[] { "webwaka", "meigetu" }, byId.AppList);

            LoginItem byMail = MemberRepository.FindMember("wakauser@example.com");
            Assert.True(byMail.IsFound);
            Assert.Equal(Gui.User, byMail.User);

            // An unknown user returns IsFound false instead of null or an exception.
            Assert.False(MemberRepository.FindMember("nobody").IsFound);
        }

        [Fact]
        public async Task MemberTryLoginChecksPassword()
        {
            Gui.Login();
            ResultItem ok = await MemberRepository.TryLogin("wakauser@example.com", Gui.Pass, LoginType.ToString());
            Assert.True(ok.Status);

            ResultItem ng = await MemberRepository.TryLogin(Gui.User, "wrong", LoginType.ToString());
            Assert.False(ng.Status);
            // Unlike tryLoginAsync, this message has no ERRCODE suffix.
            Assert.Equal("ＩＤ、パスワードが違っています", ng.Message);
        }

        // 認証 ID の検索は機関認証なので常に見つからない
        [Fact]
        public void FindFromNinshoIdIsRefused()
        {
            Gui.Login();
            ToshoItem tosho = MemberRepository.FindFromNinshoId("ABC-123");
            Assert.False(tosho.IsFound);
            Assert.Null(tosho.ToshoId);
        }

        // 設定ファイル：平安の URL・DB・本文 URL は default の名前で list から引く
        [Fact]
        public async Task SettingsGiveHeianUrlsAndDbs()
        {
            Gui.Login();
            var repo = new SettingsRepository();
            var groups = await repo.ReadSettingFile();
            // Groups come back in file order.
            Assert.Equal(new[] { "平安url.default", "平安url.list", "平安db.default", "平安db.list", "平安hbnurl.default", "平安hbnurl.list" },
                groups.Select(g => g.name));

            Assert.Equal("http://localhost:7071", await repo.GetHeianUrl());
            Assert.Equal(new[] { "heian" }, await repo.GetHeianDbList());
        }

        // 複数の本文の印刷：組むと0行の本文は飛ばし、続く本文を印刷する
        [Fact]
        public void MultiPrintSkipsATextWithNoLines()
        {
            Gui.Login();
            string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "multi-" + Guid.NewGuid().ToString("N"))).FullName;
            string empty = Path.Combine(dir, "empty.xml"), uta = Path.Combine(dir, "uta.xml");
            File.WriteAllText(empty, "<?xml version=\"1.0\" encoding=\"UTF-8\"?>\n<WEB和歌><集名>空</集名><本文>\n</本文></WEB和歌>");
            File.WriteAllText(uta, "<?xml version=\"1.0\" encoding=\"UTF-8\"?>\n<WEB和歌><集名>歌</集名><本文>\n<歌 行番=\"1\">としのうちに春はきにけり</歌>\n</本文></WEB和歌>");
            Gui.Run(async () =>
            {
                Task job = null;
                // The Task is captured inside the print action and awaited only after the dialog
                // is answered, so printing finishes before the page count is trusted.
                int pages = await Gui.PrintedPages(() => job = new WakaHonbunPrintMulti(WakaKankyoUtil.get().Log)
                    .openPrintDialogMulti("ＭＳ 明朝", 9.5f, new List<string> { empty, uta }, false, 38, 3, dir));
                await job;
                // The empty text is skipped, so only uta.xml prints, on one page.
                Assert.Equal(1, pages);
            });
        }

        // 歌 ID のリストから ListBox に歌を並べ、件数のイベントを上げる
        [Fact]
        public void UtaListCoreFillsListBoxFromIds()
        {
            Gui.Login();
            Gui.Run(() =>
            {
                using (var lbox = new ListBox())
                {
                    var core = new GetListBoxUtaListCore();
                    int raised = 0;
                    core.eventUpdateNumLabel += (s, e) => raised++;
                    core.setupListBox(lbox);
                    // Items keep the order of the IDs given ("1005" before "1002"); they are not
                    // sorted.
                    core.setupUtaIDList(new List<string> { "1005", "1002" });
                    core.loadData();

                    Assert.Equal(1, raised);
                    var items = lbox.Items.Cast<WTContent>().ToList();
                    Assert.Equal(new[] { "1005", "1002" }, items.Select(c => c["utaid"]));
                    Assert.Equal("kokin", items[0]["fname"]);
                    Assert.StartsWith("袖ひちて", items[0]["text"]);
                }
            });
        }

        // 一覧の印刷：空行も1行に数え（2行の間に空行60で2頁）、プレビューは渡した一覧の頁をみな出す
        [Fact]
        public void PrintListKeepsBlankLinesAndPreviewsTheGivenList()
        {
            var lines = new List<string> { "はな" };
            // 1 + 60 blank + 1 = 62 lines, expected on 2 pages, so blank lines must count as
            // lines.
            lines.AddRange(Enumerable.Repeat("", 60));
            lines.Add("いろ");
            Gui.Run(async () =>
            {
                Assert.Equal(2, await Gui.PrintedPages(() => new WakaPrintListCore("日本文学Web図書館", "").startProcess(lines)));

                int previewed = 0;
                Func<Task> look = async () =>
                {
                    Form dlg = null;
                    await Gui.WhenShown("PrintPreviewDialog", f => dlg = f);
                    PrintPreviewControl ctl = ((PrintPreviewDialog)dlg).PrintPreviewControl;
                    // page_infos is a non-public field read by reflection. If PrintPreviewControl
                    // has no field of that name, GetField returns null and GetValue fails.
                    FieldInfo pages = typeof(PrintPreviewControl).GetField("page_infos", BindingFlags.NonPublic | BindingFlags.Instance);
                    await Gui.Until(() => pages.GetValue(ctl) != null);
                    previewed = ((Array)pages.GetValue(ctl)).Length;
                    dlg.Close();
                };
                // Started before viewPreview so it is already polling when the preview appears.
                Task seen = look();
                new WakaPrintListCore("日本文学Web図書館", "").viewPreview(lines);
                await seen;
                Assert.Equal(2, previewed);
            });
        }

        // ファイル名欄：「.」で始まるパスは今のフォルダーから解き、Fname の欄の F6 は Dir の中のそのファイルを開く
        [Fact]
        public void DirTextBoxResolvesRelativePathAndOpensTheFnameInItsDir()
        {
            string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "kjdir-" + Guid.NewGuid().ToString("N"))).FullName;
            string script = Path.Combine(dir, "edit.sh"), opened = Path.Combine(dir, "opened");
            // Opening the file runs this script, so the created file shows that F6 opened Dir plus
            // Text.
            File.WriteAllText(script, "#!/bin/sh\ntouch '" + opened + "'\n");
            Process.Start("chmod", "+x " + script).WaitForExit();
            Gui.Run(async () =>
            {
                using (var box = new KJDirTextBox())
                {
                    box.Text = "./data/a.txt";
                    // The "./" path resolves against the current directory at the time Text is
                    // set.
                    Assert.Equal(Path.Combine(Directory.GetCurrentDirectory(), "data", "a.txt"), box.Path);

                    box.DirType = KJDirTextBox.DIRTYPE.Fname;
                    box.Dir = dir;
                    box.Text = "edit.sh";
                    box.onOpenDirectory(box, new KeyEventArgs(Keys.F6));
                    // Uses Until's default 30-second limit.
                    await Gui.Until(() => File.Exists(opened));
                }
            });
        }
    }
}
