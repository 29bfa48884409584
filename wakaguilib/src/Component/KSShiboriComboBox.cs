/*
 * A drop-down that fills itself with filter entries built from a list of login app types and a
 * search type, and can select an entry by its shown text. initList clears and rebuilds the items
 * through ShiboriItem helpers, then selects the first entry. setValue works on whatever items are
 * loaded at that time.
 */
using System.Collections.Generic;
using System.Windows.Forms;


using System.ComponentModel;

using waka.lib.Models;
using wakalib.login.Models;

namespace waka.gui.lib.Component
{
    public class KSShiboriComboBox : ComboBox
    {
        private System.ComponentModel.IContainer components = null;
        public KSShiboriComboBox()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Scans items in order and selects the first whose ToString equals text; for items "A","B"
        /// and text "B" it selects index 1 and returns true, and on no match it returns false with
        /// the selection unchanged.
        /// </summary>
        public bool setValue(string text)
        {
            for (int idx = 0; idx < Items.Count; idx++)
            {
                if (Items[idx].ToString() == text)
                {
                    this.SelectedIndex = idx;
                    return true;
                }
            }
            return false;
        }
        public void initList(List<wakalib.login.Models.WTLogin.AppType> appTypes, waka.lib.Models.SEARCHTYPE searchType)
        {
            // 先に選択を外し、作り直す間は欄を空にして使えなくする。Mono の Clear は SelectedIndexChanged を出さない
            this.SelectedIndex = -1;
            if (this.Items.Count > 0) this.Items.Clear();
            List<SHIBORITYPE> types = waka.gui.lib.Models.ShiboriItem.GetShiboriTypeFromAppTypes(appTypes, searchType);
            foreach (SHIBORITYPE type in types)
            {
                this.Items.Add(new waka.gui.lib.Models.ShiboriItem(waka.gui.lib.Models.ShiboriItem.GetTitle(type), type));
            }

            // DropDownList lets the user pick only listed entries, with no typed text.
            this.DropDownStyle = ComboBoxStyle.DropDownList;
            // An empty list leaves SelectedIndex at -1 from the reset above.
            if (this.Items.Count > 0) this.SelectedIndex = 0;

        }
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }


    }
}
