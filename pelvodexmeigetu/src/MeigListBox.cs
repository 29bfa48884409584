/*
 * An owner-drawn list box whose rows are tagged text. drawItem picks a brush from the selection
 * state and passes the item's ToString to drawTextLine. drawTextLine parses the tags, colours text
 * inside 反転 tags red, and uses createCharList to split each tag's text into plain runs and
 * two-character indices that are drawn as gaiji images. MeigTreeView draws its node labels through
 * the same public drawTextLine.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using pelvodex.kihon;

namespace pelvodex.meigetu
{
    public class MeigListBox : ListBox
    {
        private IContainer components;

        public MeigListBox()
        {
            InitializeComponent();

            DrawMode = DrawMode.OwnerDrawFixed;
            DrawItem += new DrawItemEventHandler(drawItem);
        }
        private void drawItem(object sender, DrawItemEventArgs e)
        {
            // Returns before DrawBackground when the list is empty, so nothing is painted for the
            // row.
            if (Items.Count == 0) { return; }

            e.DrawBackground();

            if (e.Index > -1)
            {
                Brush col;

                // Unselected rows use black, and selected rows use the event's ForeColor. A new
                // brush is created for each call and disposed after drawing.
                if ((e.State & DrawItemState.Selected) != DrawItemState.Selected)
                {
                    col = new SolidBrush(Color.Black);
                }
                else
                {
                    col = new SolidBrush(e.ForeColor);
                }

                string text = ((ListBox)sender).Items[e.Index].ToString();
                drawTextLine(e.Graphics, e.Font, e.Bounds, col, text);
                col.Dispose();
            }
            e.DrawFocusRectangle();
        }

        /// <summary>
        /// Draws tag contents left to right from bounds.Left. A tag named 反転 switches later text to
        /// red while open and back to brs when closed. Only the font name is taken from fnt, and
        /// every character is drawn at 10 points.
        /// </summary>
        public static void drawTextLine(Graphics g, Font fnt, Rectangle bounds , Brush brs , string alltxt)
        {
            // 反転部分を取り出す
            TagList tagList = new TagList();
            string buftext = "";
            int i= 0;
            TagTextUtil.parseText(alltxt, ref i, ref tagList, false, ref buftext);

            // bReverse carries over from tag to tag, so every tag after an opening 反転 tag is drawn
            // red until a closing 反転 tag appears.
            bool bReverse = false;
            // x is shared across all tags, so each tag's text continues where the previous tag's
            // text ended.
            float x = bounds.Left;
            foreach (TagBase tg in tagList)
            {
                if (tg.getName() == "反転")
                {
                    bReverse = tg.isOpen();
                }
                else
                {
                    MeigCharList charlst = new MeigCharList();
                    createCharList(tg.ToString(), ref charlst);

                    // The red brush is created for each tag and disposed only if it was created
                    // here. brs belongs to the caller and is never disposed.
                    Brush brsReverse;
                    if (!bReverse)
                    {
                        brsReverse = brs;
                    }
                    else
                    {
                        brsReverse = new SolidBrush(Color.Red);
                    }
                    float pointSize = 10;
                    float top = bounds.Top;
                    foreach (MeigCharBase mgchar in charlst)
                    {
                        float fs = pointSize;
                        FontStyle fstyle = FontStyle.Regular;
                        // A new 10-point font is created and disposed for each piece.
                        Font fontnew = new Font(fnt.Name, fs, fstyle);
                        // fs equals pointSize, so the offset is 0 and every character sits on
                        // bounds.Top.
                        float yy = top + (pointSize - fs);
                        x = x + mgchar.draw(g, x, yy, fontnew , brsReverse);
                        fontnew.Dispose();
                    }

                    if (bReverse)
                    {
                        brsReverse.Dispose();
                    }
                }
            }
        }
        /// <summary>
        /// Splits text at the marker character 0x3013. The two characters after a marker become one
        /// MeigGaiji index, and other text becomes MeigChar runs. For example, "ab", marker, "12cd"
        /// gives MeigChar "ab", MeigGaiji "12" and MeigChar "cd".
        /// </summary>
        private static void createCharList(string txt, ref MeigCharList chlst)
        {
            string buf = "";
            bool bgai = false;

            foreach (char c in txt)
            {
                if (c == (char)0x3013)
                {
                    // 書式指定の開始
                    if (buf.Length > 0)
                    {
                        chlst.addChar(buf);
                    }
                    buf = "";
                    bgai = true;
                }
                else
                {
                    buf = buf + c.ToString();
                    if (bgai)
                    {
                        if (buf.Length == 2)
                        {
                            chlst.addGaiji(buf);
                            buf  = "";
                            bgai = false;
                        }
                    }
                }
            }

            // Also flushes a marker that is followed by fewer than two characters at the end of
            // the text: a marker then "1" yields MeigChar "1", not a gaiji.
            if (buf.Length > 0)
            {
                chlst.addChar(buf);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }

    }
}
