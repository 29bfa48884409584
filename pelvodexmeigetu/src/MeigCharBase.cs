/*
 * Draws a line of text as a sequence of pieces. Each piece either paints its characters one by one
 * or paints an image from the gaiji folder in place of a character. Every draw returns its
 * horizontal advance, and a caller such as MeigListBox.drawTextLine adds that advance to x before
 * drawing the next piece. MeigCharList holds the pieces in drawing order.
 */
using System.Collections.Generic;
using System.Drawing;
using pelvodex.kihon;

namespace pelvodex.meigetu
{
    public abstract class MeigCharBase
    {
        public abstract float draw(Graphics g , float x , float y , Font fnt , Brush brh);
    }

    public class MeigChar : MeigCharBase
    {
        string txt_;

        public MeigChar(string t)
        {
            txt_ = t;
        }
        public override float draw(Graphics g , float x , float y , Font fnt, Brush brh)
        {
            return drawText(g, txt_, x, y, fnt, brh , true);
        }
        /// <summary>
        /// Each character is drawn at its own x. The advance comes from calcCharWidth rather than
        /// from the measured glyph width. For example, with fnt.Height 13, a half-width character
        /// followed by a full-width one advances 6.5 and then 13, so the method returns 19.5.
        /// </summary>
        private float drawText(Graphics g , string text , float sx , float sy , Font fnt , Brush brs , bool bCalcWidth)
        {
            float len = sx;
            StringFormat fmt = new StringFormat();
            for (int i = 0; i < text.Length; i++)
            {
                string onetext = text.Substring(i , 1);
                g.DrawString(onetext, fnt, brs, len, sy, fmt);
                float charwidth = calcCharWidth(onetext , fnt.Height , bCalcWidth);
                len = len + charwidth;
            }
            return (len - sx);
        }
        private float calcCharWidth(string text , float fs , bool bCalcWidth)
        {
            float len = 0;
            for (int i = 0; i < text.Length; i++)
            {
                if (bCalcWidth)
                {
                    if (CharUtil.isHankaku(text.Substring(i, 1)))
                    {
                        len = len + 0.5f;
                    }
                    else
                    {
                        len = len + 1;
                    }
                }
                else
                {
                    len = len + 1;
                }
            }
            return len * fs;
        }
    }

    public class MeigGaiji : MeigCharBase
    {
        string gaiidx;

        public MeigGaiji(string t)
        {
            gaiidx = t;
        }
        /// <summary>
        /// Returns fnt.Height even when the image file is missing, so the text that follows keeps
        /// its position. The image is drawn as a square with sides of fnt.Height.
        /// </summary>
        public override float draw(Graphics g , float x , float y , Font fnt, Brush brh)
        {
            string gaijidir = MeigKankyoUtil.get().GaijiDir;

            string gaijipath = System.IO.Path.Combine(gaijidir, "ゲタ" + gaiidx + ".jpg");
            if (System.IO.File.Exists(gaijipath))
            {
                using (Bitmap bmp = new Bitmap(gaijipath))
                {
                    bmp.MakeTransparent();
                    g.DrawImage(bmp, new RectangleF(x, y, fnt.Height, fnt.Height));
                }
            }

            return fnt.Height;
        }
    }

    public class MeigCharList : List<MeigCharBase>
    {
        public void addChar(string txt)
        {
            Add(new MeigChar(txt));
        }
        public void addGaiji(string gaiidx)
        {
            Add(new MeigGaiji(gaiidx));
        }
    }

}
