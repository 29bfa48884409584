/*
 * A tree view that draws each node label itself through MeigListBox.drawTextLine. Node text
 * therefore gets the same tag handling, red reversed runs and gaiji images as list box rows.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using pelvodex.kihon;

namespace pelvodex.meigetu
{
    public class MeigTreeView : TreeView
    {
        private IContainer components;

        public MeigTreeView()
        {
            InitializeComponent();

            DrawMode = TreeViewDrawMode.OwnerDrawText;
            DrawNode += new DrawTreeNodeEventHandler(drawItem);
        }
        private void drawItem(object sender, DrawTreeNodeEventArgs e)
        {
            if (Nodes.Count == 0) { return; }

            // Grayed and indeterminate nodes return before any drawing, so this handler leaves
            // their labels unpainted.
            if ((e.State & TreeNodeStates.Grayed) != 0)
            {
                return;
            }
            if ((e.State & TreeNodeStates.Indeterminate) != 0)
            {
                return;
            }

            Brush col;

            // Unselected labels are black, and selected labels are white over the highlight fill.
            if ((e.State & TreeNodeStates.Selected) == 0)
            {
                col = new SolidBrush(Color.Black);
            }
            else
            {
                // Selected text is white, so the selection background goes under it, from the label
                // to the right edge, as drawTextLine's characters run wider than the label bounds.
                e.Graphics.FillRectangle(SystemBrushes.Highlight, e.Bounds.Left, e.Bounds.Top,
                    ((TreeView)sender).ClientSize.Width - e.Bounds.Left, e.Bounds.Height);
                col = new SolidBrush(Color.White);
                // Writes the selected node's text and colours to the console on every redraw of a
                // selected node.
                Console.WriteLine("treeview drawitem selected [" + e.Node.Text + "] fore="
                    + e.Node.ForeColor.ToString() + " back=" + e.Node.BackColor.ToString());
            }

            // Falls back to the tree's font when the node has none. drawTextLine uses only the
            // font's name and always draws at 10 points.
            Font fnt = e.Node.NodeFont;
            if (fnt == null)
            {
                fnt = ((TreeView)sender).Font;
            }
            MeigListBox.drawTextLine(e.Graphics, fnt, e.Bounds, col, e.Node.Text);
            col.Dispose();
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
