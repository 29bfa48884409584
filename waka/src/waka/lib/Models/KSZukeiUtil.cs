/*
 * Draws text and figure shapes by passing the device context of a System.Drawing Graphics to two
 * functions of the native webzukei.dll. Each call takes the HDC, draws, and releases it in a
 * finally block. Print mode shifts the coordinates by a fixed amount. Any exception, including one
 * from loading the DLL, is written to the console and the drawing is skipped.
 */
using System;
using System.Runtime.InteropServices;
using pelvodex.kihon;
using System.Drawing;

namespace waka.lib.Models
{
    public class KSZukeiUtil
    {
        /// <summary>
        /// Both imports use the default marshaling; the int results are returned to these wrappers
        /// but not passed on.
        /// </summary>
        [DllImport("webzukei.dll")]
        private static extern int drawText(IntPtr hdc, double x, double y, string buf, double ptsz, int color);

        [DllImport("webzukei.dll")]
        private static extern int drawZukei(IntPtr hdc, double x, double y, int typeIndex, int bai, double ptsz);

        /// <summary>
        /// Print mode adds a fixed offset and then still draws through the native DLL.
        /// </summary>
        public static void drawTextCore(Graphics g, double x, double y, string buf, double ptsz, int color, bool bPrint)
        {
            WakaKankyoUtil.get();
            try
            {
                /*
                 * PostScriptプリンタのdrawString関数対策
                 */
                if (bPrint)
                {
                    Console.WriteLine("webzukei drawtext 2 printmode");
                    x += 373.7;
                    y += 25;
                }
                // While the HDC is held, the Graphics object cannot be used for drawing, so only
                // the native call runs before ReleaseHdc.
                var hdc = g.GetHdc();
                try
                {
                    drawText(hdc, x, y, buf, ptsz, color);
                }
                finally
                {
                    g.ReleaseHdc(hdc);
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("zukeiutldrawtext ERR MSG=" + e.Message);
            }
        }
        /// <summary>
        /// Print mode adds a fixed offset and then still draws through the native DLL.
        /// </summary>
        public static void drawZukeiCore(Graphics g, double x, double y, int typeIndex,int bai, double ptsz, bool bPrint)
        {
            try
            {
                /*
                 * PostScriptプリンタのdrawString関数対策
                 */
                if(bPrint)
                {
                    x += 545.5;
                    y += 25;
                }
                // As in drawTextCore, the finally block returns the HDC even when the native call
                // throws.
                var hdc = g.GetHdc();
                try
                {
                    drawZukei(hdc, x, y, typeIndex, bai, ptsz);
                }
                finally
                {
                    g.ReleaseHdc(hdc);
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("zukeiutl drawzukei ERR MSG=" + e.Message);
            }
        }

    }
}
