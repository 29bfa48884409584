using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using waka.gui.lib.Component;
using waka.gui.lib.Form;
using waka.gui.lib.Models;
using waka.lib.Models;

namespace waka.Tests
{
    // テストの共通：起動と同じにログインし（置き換えサーバー localhost:7071）、画面は一つの UI スレッドで動かす
    static class Gui
    {
        public const string User = "wakauser";
        public const string Pass = "hana-no-iro";
        private static Form host_;
        private static bool login_;

        /// <summary>
        /// The hidden form lives on its own STA thread with a message loop for the whole process.
        /// IsBackground lets the test host exit without closing it.
        /// </summary>
        static Gui()
        {
            // 型の初期化中に別スレッドから静的フィールドに触れると止まるため、局所変数で受け渡す
            var ready = new ManualResetEvent(false);
            Form host = null;
            var t = new Thread(() =>
            {
                host = new Form();
                // Reading Handle creates the window on this thread. Without it, BeginInvoke in Run
                // would have no handle to post to.
                IntPtr h = host.Handle;
                ready.Set();
                Application.Run();
            });
            t.SetApartmentState(ApartmentState.STA);
            t.IsBackground = true;
            t.Start();
            ready.WaitOne();
            host_ = host;
        }

        // 起動と同じ設定でログインした WakaKankyo（一度だけ）
        public static WakaKankyo Login()
        {
            // host_ serves only as the lock. login_ is set after login returns, so a login that
            // throws is tried again on the next call.
            lock (host_)
            {
                if (!login_)
                {
                    waka.start.Program.login(waka.start.Program.IniPath, User, Pass);
                    login_ = true;
                }
            }
            return WakaKankyoUtil.get();
        }

        // UI スレッドで job を動かし、終わるまで待つ
        public static void Run(Func<Task> job, int seconds = 60)
        {
            // 画面がモーダルで止まっても待ち続けないよう、BeginInvoke で渡して時間を区切る
            var done = new TaskCompletionSource<Task>();
            host_.BeginInvoke(new Action(() =>
            {
                // A job that throws before returning its Task faults done, instead of escaping
                // into the message loop.
                try { done.SetResult(job()); } catch (Exception ex) { done.SetException(ex); }
            }));
            Task task = done.Task.Unwrap();
            // On timeout the job keeps running on the UI thread; only the waiting test gives up.
            if (!task.Wait(TimeSpan.FromSeconds(seconds))) throw new TimeoutException();
            task.GetAwaiter().GetResult();
        }

        public static void Run(Action job)
        {
            Run(() => { job(); return Task.CompletedTask; });
        }

        // cond が真になるまで待つ（UI スレッドの上で）
        public static async Task Until(Func<bool> cond, int seconds = 30)
        {
            // cond is checked before the deadline, so a condition that is already true returns at
            // once. The 50 ms delay lets the message loop run between checks.
            DateTime end = DateTime.Now.AddSeconds(seconds);
            while (!cond())
            {
                if (DateTime.Now > end) throw new TimeoutException();
                await Task.Delay(50);
            }
        }

        // 起動と同じに親フォームからメイン画面を開き、作品一覧が読まれるまで待つ
        public static async Task<FormWakaMain> OpenMain()
        {
            Login();
            Form parent = waka.start.Program.createParent();
            parent.Show();
            FormWakaMain main = FormWakaMain.Instance;
            // A null list box makes the lifted comparison false, so the wait goes on until the
            // list exists and has items.
            await Until(() => main.Visible && Find<WakaKashuListComp>(main, "ListCompKashu").GetCurrentListBox()?.Items.Count > 0);
            return main;
        }

        // メイン画面を閉じ、親フォームが閉じるまで待つ
        public static async Task CloseMain(FormWakaMain main)
        {
            main.Close();
            // host_ stays open for all tests, so it is excluded.
            await Until(() => Application.OpenForms.Cast<Form>().All(f => f == host_ || !f.Visible));
        }

        // 検索開始を押し、合計が出る（MessageFinishedSearch）まで待って合計を返す
        public static async Task<int> StartSearch(KSSearchCommon common)
        {
            bool done = false;
            OnMessageFinishedSearch h = (s, e) => done = true;
            // Subscribed before the click so an event raised inside PerformClick is not missed.
            // Removed in finally so a timeout leaves no handler on common.
            common.MessageFinishedSearch += h;
            try
            {
                Find<Button>(common.SearchButtonsComp, "btnSearch").PerformClick();
                await Until(() => done);
            }
            finally
            {
                common.MessageFinishedSearch -= h;
            }
            return common.SearchButtonsComp.TotalEdit;
        }

        // 読みの25欄・作者欄・絞り込みの4欄を空にする
        public static void ClearBoxes(KSSearchCommon common)
        {
            for (int i = 1; i <= 25; i++)
                Find<TextBox>(common.YomiComp, "edtYomi" + i).Text = "";
            for (int i = 1; i <= 4; i++)
                Find<TextBox>(common.ShiboriComp, "edtShibori" + i).Text = "";
            if (common.SearchKotaHito != null)
                Find<TextBox>(common.SearchKotaHito, "edtHito").Text = "";
        }

        // 型名 type のモーダルの窓が開いたら act を実行する（ShowDialog の中のメッセージループで動く）
        public static async Task WhenShown(string type, Action<Form> act)
        {
            // Matches the short type name only. Start this before the call that shows the dialog,
            // because ShowDialog blocks that call.
            Func<Form> dlg = () => Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && f.GetType().Name == type);
            await Until(() => dlg() != null);
            act(dlg());
        }

        // print で印刷ダイアログを開き、look で見てから OK を押し、プリンター（cups-pdf）が ~/PDF に書いた PDF の頁数を返す（PDF は消す）
        public static async Task<int> PrintedPages(Action print, Action<Form> look = null)
        {
            string dir = Directory.CreateDirectory(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "PDF")).FullName;
            string[] old = Directory.GetFiles(dir, "*.pdf");
            Task answered = WhenShown("DialogForm", dlg =>
            {
                look?.Invoke(dlg);
                dlg.Controls.OfType<Button>().First(b => b.Text == "OK").PerformClick();
            });
            print();
            await answered;
            string pdf = null;
            // Only a PDF absent from old counts, and the %%EOF check waits out a file still being
            // written.
            await Until(() => (pdf = Directory.GetFiles(dir, "*.pdf").Except(old).FirstOrDefault()) != null
                && File.ReadAllText(pdf, System.Text.Encoding.ASCII).TrimEnd().EndsWith("%%EOF"), 30);
            string text = File.ReadAllText(pdf, System.Text.Encoding.ASCII);
            File.Delete(pdf);
            // \b keeps /Pages out, so one /Pages plus two /Page objects counts 2.
            return System.Text.RegularExpressions.Regex.Matches(text, @"/Type\s*/Page\b").Count;
        }

        public static T Find<T>(Control root, string name) where T : Control
        {
            // Searches all descendants. Throws when no control has the name or the control is not
            // a T.
            return (T)root.Controls.Find(name, true).First();
        }
    }
}
