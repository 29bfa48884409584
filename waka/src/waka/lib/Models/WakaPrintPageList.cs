/*
 * Builds print pages in order: kaiPage starts a new page, and addLine adds to the newest page.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace waka.lib.Models
{
    public class WakaPrintPageList : List<WakaPrintPage>
    {
        /// <summary>
        /// Appends an empty page; later addLine calls fill this page.
        /// </summary>
        public void kaiPage()
        {
            this.Add(new WakaPrintPage());
        }
        //最後のページに行を追加する。ページがなければ作成する。
        public void addLine(string gyo)
        {
            if ( Count == 0 )
            {
                Add( new WakaPrintPage());
            }
            this[Count - 1].addLine(gyo);
        }
    }

}
