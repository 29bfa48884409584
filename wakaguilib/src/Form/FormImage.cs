using System;
using System.Drawing;
using System.Windows.Forms;

namespace waka.gui.lib.Form
{
    /// <summary>
    /// 図版: ダウンロードした画像ファイルを表示する (大きい画像はスクロール)
    /// </summary>
    public class FormImage : System.Windows.Forms.Form
    {
        private PictureBox picImage;

        public FormImage(string path)
        {
            InitializeComponent();
            // ファイルを掴んだままにしないよう、複製した画像を表示する
            using (Image img = Image.FromFile(path))
            {
                picImage.Image = new Bitmap(img);
            }
            Rectangle area = Screen.PrimaryScreen.WorkingArea;
            // The window fits the image but stays within 90% of the work area. A 3000x800 image on
            // a 1920x1040 area gives 1728x800, with horizontal scrolling.
            this.ClientSize = new Size(Math.Min(picImage.Image.Width, area.Width * 9 / 10),
                                       Math.Min(picImage.Image.Height, area.Height * 9 / 10));
            this.Text = "図版 " + System.IO.Path.GetFileNameWithoutExtension(path);
        }

        private void FormImage_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyPreview lets Escape close the form even when the picture box has focus.
            if (e.KeyCode == Keys.Escape) this.Close();
        }

        private void InitializeComponent()
        {
            this.picImage = new PictureBox();
            this.SuspendLayout();
            this.picImage.Location = new Point(0, 0);
            this.picImage.SizeMode = PictureBoxSizeMode.AutoSize;
            this.AutoScroll = true;
            this.BackColor = Color.White;
            this.Controls.Add(this.picImage);
            this.KeyPreview = true;
            this.KeyDown += new KeyEventHandler(this.FormImage_KeyDown);
            this.MinimizeBox = false;
            this.Name = "FormImage";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.ResumeLayout(false);
        }
    }
}
