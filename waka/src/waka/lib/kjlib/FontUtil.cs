/*
 * Manages end-user-defined character (gaiji) fonts and control fonts. The gaiji path for a font is
 * a registry value under eudc\932, read and written through RegUtil. When bUpdate is set, the
 * writers switch EUDC off through gdi32 before the write and back on after it. setFontSize walks a
 * control tree recursively and gives each control a new font built by gfp.
 */
using System.Runtime.InteropServices;
using pelvodex.kihon;
using System.Windows.Forms;
using System.Drawing;

namespace waka.lib.kjlib
{
    /// <summary>
    /// フォント制御
    /// </summary>
    public class FontUtil
    {
        /// <summary>
        /// EnableEUDC　0:使用不可　1:使用可
        /// </summary>
        /// <param name="fEnableEUDC"></param>
        /// <returns></returns>
        [DllImport("gdi32.dll", EntryPoint = "EnableEUDC")]
        private static extern bool EnableEUDC(bool fEnableEUDC);

        /// <summary>
        /// 外字パス取得
        /// </summary>
        /// <param name="fontName"></param>
        /// <returns></returns>
        public static string getGaijiPath(string fontName)
        {
            // Passes an empty string to RegUtil as the fallback for an absent value.
            return RegUtil.readReg(@"eudc\932", fontName, "");
        }

        /// <summary>
        /// 外字パス設定
        /// </summary>
        /// <param name="path"></param>
        /// <param name="fontName"></param>
        /// <param name="bUpdate"></param>
        public static void setGaijiPath(string path, string fontName, bool bUpdate)
        {
            if (bUpdate)
            {
                enableEUDC(false);
            }

            RegUtil.writeReg(@"eudc\932", fontName, path);
            if (bUpdate)
            {
                enableEUDC(true);
            }
        }

        /// <summary>
        /// 外字パスをデフォルト値にセットする
        /// </summary>
        /// <param name="path"></param>
        /// <param name="bUpdate"></param>
        public static void setDefaultGaijiPath(string path, bool bUpdate)
        {
            if (bUpdate)
            {
                enableEUDC(false);
            }

            // Same bracketing as setGaijiPath, but the value name is fixed to
            // SystemDefaultEUDCFont.
            RegUtil.writeReg(@"eudc\932", "SystemDefaultEUDCFont", path);

            if (bUpdate)
            {
                enableEUDC(true);
            }
        }

        public static bool enableEUDC(bool fEnableEUDC)
        {
            return EnableEUDC(fEnableEUDC);
        }

        /// <summary>
        /// コントロールのフォントサイズ（￣ー￣ﾟ）途方もない作業
        /// </summary>
        /// <param name="cons"></param>
        public static void setFontSize(Control.ControlCollection cons)
        {
            foreach (Control c in cons)
            {
                // Each control keeps its own point size but switches to the face chosen in gfp;
                // child collections are handled after their parent.
                c.Font = gfp(c.Font.Size);

                if (c.Controls != null && c.Controls.Count > 0)
                {
                    setFontSize(c.Controls);
                }
            }
        }
        /// <summary>
        /// コントロールのフォントサイズ（￣ー￣ﾟ）途方もない作業
        /// </summary>
        /// <param name="cons"></param>
        public static void setFontSize(Control.ControlCollection cons, Font parentFont)
        {
            foreach (Control c in cons)
            {
                // In this overload every descendant gets parentFont's size, ignoring its own.
                c.Font = gfp(parentFont.Size);

                if (c.Controls != null && c.Controls.Count > 0)
                {
                    setFontSize(c.Controls, parentFont);
                }
            }
        }

        /// <summary>
        /// pt → px変換
        /// </summary>
        /// <param name="fs"></param>
        /// <returns></returns>
        public static System.Drawing.Font gfp(float fs)
        {
            float dpix = 96; /* グラフィックデバイスのDPI指定がWinFormと同様だとして */
            string fname = "ＭＳ Ｐ明朝";
            // With dpix fixed at 96 the ratio is 1, so the size passes through unchanged: 10.5
            // gives a 10.5 point font, since this Font constructor measures in points.
            float fsize = fs * 96 / dpix;
            return new System.Drawing.Font(fname, fsize);
        }

    }
}
