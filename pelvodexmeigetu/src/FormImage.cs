using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using pelvodex.meigetu.Properties;

namespace pelvodex.meigetu
{
    /// <summary>
    /// Handlers for paging forward and back. They have the same signature as EventHandler.
    /// </summary>
    public delegate void OnNextPage(object sender , EventArgs e);
    public delegate void OnPrevPage(object sender , EventArgs e);

    /// <summary>
    /// 本文画像の表示。画像はサーバーからダウンロードし、巻のページ範囲の中で前後のページに移る
    /// </summary>
    public class FormImage : Form
    {
        private int kan_;
        private int page_;
        private PageRange range_;

        private PictureBox picHonbun;
        private Panel pnlTool;
        private Button btnPrev;
        private Button btnNext;

        // ボタンとキーが同じページ送りを呼ぶ
        private OnNextPage onNext_;
        private OnPrevPage onPrev_;

        /// <summary>
        /// pglstは巻1から順の巻ごとのページ範囲。位置は前回閉じたところ
        /// </summary>
        public FormImage(int kan, int page, PageRangeList pglst)
        {
            kan_ = kan;
            page_ = page;
            range_ = pglst[kan - 1];

            InitializeComponent();

            this.StartPosition = FormStartPosition.Manual;
            this.Location = Settings.Default.MeigImageFormLocation;

            onNext_ = new OnNextPage(nextPage);
            onPrev_ = new OnPrevPage(prevPage);
            btnNext.Click += new EventHandler(onNext_);
            btnPrev.Click += new EventHandler(onPrev_);

            showPage();

            // 本文画像を画面の何割の高さで表示するか。0は画面に全体が入る高さ。幅は画像の縦横比
            Rectangle wa = Screen.FromPoint(this.Location).WorkingArea;
            int per = MeigKankyoUtil.get().HonbunViewPer;
            int h = (per > 0) ? wa.Height * per / 100 : wa.Bottom - this.Top - SystemInformation.CaptionHeight * 2 - pnlTool.Height;
            Size imgsz = (picHonbun.Image != null) ? picHonbun.Image.Size : new Size(3, 4);
            this.ClientSize = new Size(Math.Max(h * imgsz.Width / imgsz.Height, 200), h + pnlTool.Height);
        }

        private void nextPage(object sender, EventArgs e)
        {
            if (page_ < range_.End)
            {
                page_++;
                showPage();
            }
        }
        private void prevPage(object sender, EventArgs e)
        {
            if (page_ > range_.Stt)
            {
                page_--;
                showPage();
            }
        }

        /// <summary>
        /// 今のページの画像と、題名に巻・ページ・柱を出す
        /// </summary>
        private void showPage()
        {
            MeigKankyo kankyo = MeigKankyoUtil.get();
            string path = kankyo.getDownloadImagePath(kan_, page_);

            Image old = picHonbun.Image;
            picHonbun.Image = null;
            if (old != null)
            {
                old.Dispose();
            }

            string title = string.Format("{0}  第{1}巻 {2}頁", MeigKankyo.Title, kan_, page_);
            KijiItem hashira = kankyo.HashiraList.find(kan_, page_);
            if (hashira != null)
            {
                title = title + "  " + hashira.kiji;
            }
            if (File.Exists(path))
            {
                // ファイルを掴んだままにしない
                using (MemoryStream ms = new MemoryStream(File.ReadAllBytes(path)))
                using (Image img = Image.FromStream(ms))
                {
                    picHonbun.Image = new Bitmap(img);
                }
            }
            else
            {
                title = title + "  （画像がありません）";
            }
            this.Text = title;

            btnPrev.Enabled = page_ > range_.Stt;
            btnNext.Enabled = page_ < range_.End;
        }

        private void FormImage_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.PageDown)
            {
                onNext_(this, EventArgs.Empty);
            }
            else if (e.KeyCode == Keys.PageUp)
            {
                onPrev_(this, EventArgs.Empty);
            }
        }

        private void FormImage_FormClosed(object sender, FormClosedEventArgs e)
        {
            Settings.Default.MeigImageFormLocation = this.Location;
            Settings.Default.Save();
            if (picHonbun.Image != null)
            {
                picHonbun.Image.Dispose();
            }
        }

        private void InitializeComponent()
        {
            this.picHonbun = new PictureBox();
            this.pnlTool = new Panel();
            this.btnPrev = new Button();
            this.btnNext = new Button();
            this.SuspendLayout();
            // 
            // picHonbun
            // 
            this.picHonbun.Dock = DockStyle.Fill;
            this.picHonbun.SizeMode = PictureBoxSizeMode.Zoom;
            this.picHonbun.BackColor = Color.White;
            // 
            // pnlTool
            // 
            this.pnlTool.Dock = DockStyle.Top;
            this.pnlTool.Height = 30;
            this.btnPrev.Text = "前頁";
            this.btnPrev.Name = "btnPrev";
            this.btnPrev.Location = new Point(4, 3);
            this.btnPrev.Size = new Size(64, 24);
            this.btnNext.Text = "次頁";
            this.btnNext.Name = "btnNext";
            this.btnNext.Location = new Point(72, 3);
            this.btnNext.Size = new Size(64, 24);
            this.pnlTool.Controls.AddRange(new Control[] { this.btnPrev, this.btnNext });
            // 
            // FormImage
            // 
            this.Controls.Add(this.picHonbun);
            this.Controls.Add(this.pnlTool);
            this.KeyPreview = true;
            this.Name = "FormImage";
            this.KeyDown += new KeyEventHandler(this.FormImage_KeyDown);
            this.FormClosed += new FormClosedEventHandler(this.FormImage_FormClosed);
            this.ResumeLayout(false);
        }
    }
}
