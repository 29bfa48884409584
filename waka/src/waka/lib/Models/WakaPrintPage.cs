/*
 * Holds one printed page as an ordered list of text lines, in the order they were added.
 */
using System.Collections.Generic;
using System.Windows.Forms;


namespace waka.lib.Models
{
    //印刷ドキュメントのデータ
    public class WakaPrintPage
    {
        /// <summary>
        /// ページに含まれる行
        /// </summary>
        public List<string> GyoList { get { return gyolst_; } }
        public void addLine(string gyo)
        {
            gyolst_.Add(gyo);
        }
        private List<string> gyolst_ = new List<string>();
    }

    
}
