using System;
using System.Linq;
using System.Windows.Forms;
using waka.gui.lib.Component;
using waka.gui.lib.Form;
using waka.lib.Models;
using wakalib.login.Models;
using Xunit;

namespace waka.Tests
{
    // 起動：ini を読んでログインし、メイン画面を開く。閉じると親に戻って終わる
    public class StartTests
    {
        [Fact]
        public void StartSignsInAndOpensMainWindowWithWorksFromServer()
        {
            // Login reads the ini and signs in. The session ID must come back non-empty before any
            // window opens.
            WakaKankyo knk = Gui.Login();
            Assert.NotEmpty(knk.SessID);
            Assert.Equal("http://localhost:7071/webwaka3v4/", knk.TargetURL);
            Assert.Equal(WTLogin.LOGINTYPE.wakarenga, knk.LoginType);

            Gui.Run(async () =>
            {
                FormWakaMain main = await Gui.OpenMain();
                ListBox lst = Gui.Find<WakaKashuListComp>(main, "ListCompKashu").GetCurrentListBox();
                Assert.Equal(new[] { "古今和歌集", "新古今和歌集" }, lst.Items.Cast<object>().Select(o => o.ToString()));
                Assert.Equal(new[] { "作品一覧", "解題一覧", "句検索", "語彙検索", "歌集・歌番号検索" },
                    Gui.Find<TabControl>(main, "tabControl1").TabPages.Cast<TabPage>().Select(p => p.Text.Trim()));

                await Gui.CloseMain(main);
                // CloseMain must dispose the main form, not just hide it.
                Assert.True(main.IsDisposed);
            });
        }

        [Fact]
        public void WrongPasswordIsRefusedWithTheServersMessage()
        {
            // Assert.Throws matches the exact type, so login has to throw a plain Exception, not a
            // subclass.
            var ex = Assert.Throws<Exception>(() => waka.start.Program.login(waka.start.Program.IniPath, Gui.User, "wrong"));
            // The message is the server's own text, with its error code.
            Assert.Equal("ＩＤ、パスワードが違っています(ERRCODE=-1)", ex.Message);
        }
    }
}
