using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading.Tasks;
using System.Windows.Forms;
using waka.gui.lib.Controls;
using waka.gui.lib.Models;
using waka.lib.Models;
using wakalib.login.Models;

namespace waka.gui.lib.Form
{
    /// <summary>
    /// 序・凡例: 選んだ集の凡例を gethanrei.php から受け取り(本文と同じ XML)、本文と同じく縦書きで表示する
    /// </summary>
    public class FormHanrei : System.Windows.Forms.Form
    {
        private static FormHanrei _instance = null;
        /// <summary>
        /// 閉じると破棄されるので、破棄済みなら作り直す
        /// </summary>
        public static FormHanrei Instance
        {
            get
            {
                if (_instance == null || _instance.IsDisposed)
                    _instance = new FormHanrei();
                return _instance;
            }
        }

        private Panel pnlTop;
        private ComboBox cmbApp;
        private WakaTextView wwTextView;
        private HScrollBar hScrollBar;
        private VScrollBar vScrollBar;

        /// <summary>
        /// Combo indexes map to this list by position. The constructor adds the titles in the same
        /// order.
        /// </summary>
        private List<WTLogin.AppType> appTypes_ = new List<WTLogin.AppType>
            { WTLogin.AppType.kota, WTLogin.AppType.kosi, WTLogin.AppType.kshu, WTLogin.AppType.renga, WTLogin.AppType.koku };

        public FormHanrei()
        {
            InitializeComponent();
            // The scroll bars can only be attached after InitializeComponent has created them.
            wwTextView.setupHScrollBar(hScrollBar);
            wwTextView.setupVScrollBar(vScrollBar);
            foreach (WTLogin.AppType app in appTypes_)
                cmbApp.Items.Add(WakaUtil.getAppTitle(app));
        }

        /// <summary>
        /// 表示して前面に出す。初回は先頭の集の凡例を読む
        /// </summary>
        public void showHonbun()
        {
            this.Show();
            this.BringToFront();
            if (cmbApp.SelectedIndex < 0)
            {
                cmbApp.SelectedIndex = 0;   // SelectedIndexChanged で読む
            }
        }

        /// <summary>
        /// This is async void, so exceptions must be caught here or they escape to the UI thread.
        /// </summary>
        private async void cmbApp_SelectedIndexChanged(object sender, EventArgs e)
        {
            WTLogin.AppType app = appTypes_[cmbApp.SelectedIndex];
            try
            {
                await viewHanrei(app);
            }
            catch (Exception ex)
            {
                MessageBox.Show("凡例を表示できませんでした\n" + ex.Message);
            }
        }

        private async Task viewHanrei(WTLogin.AppType app)
        {
            WakaKankyo knk = WakaKankyoUtil.get();
            string url = WTLoginUtil.getHanreiPHP(app);
            // A missing session id is sent as an empty string.
            string sessID = knk.SessID ?? "";
            // The fetch runs off the UI thread. An empty result stops here before anything is
            // written or shown.
            string xml = await Task.Run(() => new WTLoginUtil().getContentFromURL(url, sessID, ""));
            if (xml.Length == 0)
            {
                MessageBox.Show("凡例を取得できませんでした");
                return;
            }
            // The reader takes a file path, so the XML goes to a per-collection temp file that is
            // overwritten on each view.
            string path = WakaUtil.getTempPath("hanrei_" + app.ToString() + ".xml");
            System.IO.File.WriteAllText(path, xml, System.Text.Encoding.UTF8);

            WakaStoryReader reader = new WakaStoryReader(knk.YomiMode, false, knk.Log);
            await reader.startProcess(path, WTLogin.TATEYOKO_KETA);
            WakaTextComposerBase comp = WakaTextComposerBase.createComposer(app, 38, false, "");
            await comp.composeStory(knk.FontSize, reader.WakaStory);

            // The view changes only after reading and composing succeed. A failure above leaves
            // the previous text shown.
            wwTextView.AppType = app;
            wwTextView.HonbunSize = knk.FontSize;
            wwTextView.FontName = knk.FontName;
            wwTextView.GaijiDir = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(
                System.Reflection.Assembly.GetExecutingAssembly().Location), "gaiji");
            wwTextView.Story = reader.WakaStory;
            wwTextView.WaxLines = comp.WaxLines;
            wwTextView.initScroll(0);
            this.Text = KSAppUtil.getTitle("序・凡例 " + WakaUtil.getAppTitle(app));
        }

        private void InitializeComponent()
        {
            this.pnlTop = new Panel();
            this.cmbApp = new ComboBox();
            this.wwTextView = new WakaTextView();
            this.hScrollBar = new HScrollBar();
            this.vScrollBar = new VScrollBar();
            this.pnlTop.SuspendLayout();
            this.SuspendLayout();
            this.cmbApp.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbApp.Location = new Point(6, 5);
            this.cmbApp.Size = new Size(160, 20);
            this.cmbApp.SelectedIndexChanged += new EventHandler(this.cmbApp_SelectedIndexChanged);
            this.pnlTop.Controls.Add(this.cmbApp);
            this.pnlTop.Dock = DockStyle.Top;
            this.pnlTop.Height = 30;
            this.wwTextView.BackColor = Color.White;
            this.wwTextView.Dock = DockStyle.Fill;
            this.wwTextView.Name = "wwTextView";
            // 後から加えたものから先にドッキングする: 上の欄、横・縦のスクロールバー、残りを本文
            this.Controls.Add(this.wwTextView);
            this.Controls.Add(this.vScrollBar);
            this.Controls.Add(this.hScrollBar);
            this.Controls.Add(this.pnlTop);
            this.ClientSize = new Size(720, 560);
            this.Name = "FormHanrei";
            this.Text = KSAppUtil.getTitle("序・凡例");
            this.pnlTop.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
