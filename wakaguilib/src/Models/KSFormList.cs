using System.Collections.Generic;
using waka.gui.lib.Form;
using waka.lib.Models;
using wakalib.login.Models;

namespace waka.gui.lib.Models
{
    /// <summary>
    /// A single shared list of open FormHonbun windows, reached through Instance.
    /// </summary>
    public class KSFormList
    {
        /** 表示中フォーム */
        private List<FormHonbun> frmlst_ = new List<FormHonbun>();

        private static KSFormList _instance;
        public static KSFormList Instance
        {
            get 
            {
                if (_instance == null) _instance = new KSFormList();

                return _instance;
            }
        }

        public void removeForm(FormHonbun frm)
        {
            frmlst_.Remove(frm);
            frm = null;
        }
        public FormHonbun findForm(string fname, WTLogin.AppType appType)
        {
            System.Console.WriteLine("KSFormList findForm 1");
            foreach (FormHonbun fm in frmlst_)
            {
                // File names match case-insensitively, and the same file under another AppType
                // counts as a separate window.
                if (fm.FileName.ToLower() == fname.ToLower() && fm.AppType == appType)
                {
                    return fm;
                }
            }
            return null;
        }
        public List<FormHonbun> FormList => frmlst_;

        public void addForm(FormHonbun frm)
        {
            frmlst_.Add(frm);
        }

        public void closeAllForms()
        {

            if (frmlst_ != null && frmlst_.Count > 0)
            {
                var len = frmlst_.Count;
                // Walking backward keeps the indices valid if closing a form removes it from
                // frmlst_.
                for (var i = len - 1; i >= 0; i--)
                {
                    var fm = frmlst_[i];

                    if (fm != null && !fm.IsDisposed)
                    {
                        fm.Close();
                    }
                }
            }
        }
        public void cascade()
        {
            int left = 0;
            int top = 0;
            int shift = 20;
            int border = 160;
            foreach (FormHonbun fm in frmlst_)
            {
                fm.Left = left;
                fm.Top = top;
                fm.BringToFront();
                left += shift;
                top += shift;
                // Each form shifts 20 px right and down. Once top passes 210, it returns to 50 and
                // left jumps 60 more, so the 12th form lands at (280, 50).
                if (top > 50 + border)
                {
                    top = 50;
                    left += 60;
                }
            }
        }
    }
}
