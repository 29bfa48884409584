/*
 * Search and selection helpers for a WinForms ListBox that match items by substring of ToString().
 * searchSelectAll selects every match, while searchNext and searchPrev move a single selection
 * forward or back from the last selected index. deselectAll is the shared reset step that each
 * search calls before it selects anything.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace waka.lib.Models
{
    public class WakaListBoxUtil
    {
        /// <summary>
        /// The selected indices are copied first, because SetSelected changes SelectedIndices while
        /// it is being walked; BeginUpdate and EndUpdate keep the redraws together.
        /// </summary>
        public static void deselectAll(ListBox lstbox)
        {
            lstbox.BeginUpdate();
            List<int> idxlst = new List<int>();
            for (int i = 0; i < lstbox.SelectedIndices.Count; i++)
            {
                idxlst.Add(lstbox.SelectedIndices[i]);
            }
            foreach (int idx in idxlst)
            {
                lstbox.SetSelected(idx, false);
            }
            lstbox.EndUpdate();
        }
        /// <summary>
        /// An empty text leaves the selection untouched. The handler is detached while items are
        /// selected, then attached again.
        /// </summary>
        public static void searchSelectAll(ListBox lstbox, string text, EventHandler eve)
        {
            if (text.Length == 0)
            {
                return;
            }
            if (eve != null)
            {
                lstbox.SelectedIndexChanged -= eve;
            }
            deselectAll(lstbox);
            lstbox.BeginUpdate();
            //------
            int lastidx = -1;
            // Scans from the end, so lastidx ends as the smallest matching index; for items "ab",
            // "b", "cb" and text "b", all three are selected and lastidx is 0.
            for (int i = lstbox.Items.Count - 1; i >= 0; i--)
            {
                if (lstbox.Items[i].ToString().IndexOf(text) >= 0)
                {
                    lstbox.SetSelected(i, true);
                    lastidx = i;
                }
            }
            if (lastidx >= 0)
            {
                if (eve != null)
                {
                    lstbox.SelectedIndexChanged += eve;
                }
                // The first match is selected again after the handler is reattached.
                lstbox.SetSelected(lastidx, true);
            }
            else if (eve != null)
            {
                lstbox.SelectedIndexChanged += eve;
            }
            //------
            lstbox.EndUpdate();
        }
        /// <summary>
        /// Returns the last entry of SelectedIndices, or -1 when nothing is selected.
        /// </summary>
        private static int getLastSelectIndex(ListBox lstbox)
        {
            if (lstbox.SelectedIndices.Count > 0)
            {
                return lstbox.SelectedIndices[lstbox.SelectedIndices.Count - 1];
            }
            return -1;
        }
        /// <summary>
        /// Starts one past the last selected item and wraps to 0 only when that runs past the end.
        /// With 5 items and item 4 selected, the search starts at 0. If no match lies from the
        /// start index to the end, the selection stays cleared.
        /// </summary>
        public static void searchNext(ListBox lstbox, string text)
        {
            if (text.Length == 0)
            {
                return;
            }
            int startIdx = 0;
            if (getLastSelectIndex(lstbox) >= 0)
            {
                startIdx = getLastSelectIndex(lstbox) + 1;
            }
            if (startIdx == lstbox.Items.Count)
            {
                startIdx = 0;
            }
            deselectAll(lstbox);
            //------
            for (int i = startIdx; i < lstbox.Items.Count; i++)
            {
                if (lstbox.Items[i].ToString().IndexOf(text) >= 0)
                {
                    lstbox.SelectedIndex = i;
                    break;
                }
            }
        }
        /// <summary>
        /// Mirror of searchNext: starts one before the last selected item, or at the end when
        /// nothing is selected or the index drops below 0. If no match lies at or before that
        /// index, nothing stays selected.
        /// </summary>
        public static void searchPrev(ListBox lstbox, string text)
        {
            if (text.Length == 0)
            {
                return;
            }
            int startIdx = lstbox.Items.Count - 1;
            if (getLastSelectIndex(lstbox) >= 0)
            {
                startIdx = getLastSelectIndex(lstbox) - 1;
            }
            if (startIdx < 0)
            {
                startIdx = lstbox.Items.Count - 1;
            }
            deselectAll(lstbox);
            //------
            for (int i = startIdx; i >= 0; i--)
            {
                if (lstbox.Items[i].ToString().IndexOf(text) >= 0)
                {
                    lstbox.SelectedIndex = i;
                    break;
                }
            }
        }
    }
}
