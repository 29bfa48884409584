using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using waka.lib.Models;

namespace waka.gui.lib.Models
{
    /// <summary>
    /// Requests poems for the IDs in utaIDList_ and fills the bound ListBox. setupListBox and
    /// setupUtaIDList must be called before loadData.
    /// </summary>
    public class GetListBoxUtaListCore
    {
        private ListBox lstView;
        private Control conmsg_;
        private WTContentList conlst_ = new WTContentList();
        private KSDrawMode drawMode_ = KSDrawMode.Normal;
        public List<string> utaIDList_;

        public event OnEventUpdateNumLabel eventUpdateNumLabel;

        public void setupListBox(ListBox lbox)
        {
            lstView = lbox;
        }
        public void setupMessageControl(Control con)
        {
            conmsg_ = con;
        }
        private void setMessage(string msg)
        {
            if (conmsg_ != null) conmsg_.Text = msg;
        }
        public void setupUtaIDList(List<String> lst)
        {
            utaIDList_ = lst;
        }
        public void setupDrawMode(KSDrawMode mode)
        {
            drawMode_ = mode;
        }
        private SEARCHTYPE SearchType => SEARCHTYPE.goi;

        public enum KSDrawMode
        {
            Normal,
            Simple
        }

        private void initListContent()
        {

            // With owner-drawn fixed items, entries only appear through a DrawItem handler, and
            // each row is one font line high.
            lstView.DrawMode = DrawMode.OwnerDrawFixed;
            lstView.ItemHeight = lstView.Font.Height;



            // Repainting is suspended while the list is rebuilt, so large lists do not redraw per
            // item.
            lstView.BeginUpdate();

            if (lstView.Items.Count > 0) lstView.Items.Clear();

            int i = 0;
            foreach (WTContent c in conlst_)
            {
                i++;
                // Progress is shown every 100 items; for example, item 300 of 1200 shows 25%.
                if (conmsg_ != null && i % 100 == 0)
                {
                    setMessage(String.Format("({0}%:リストを作成しています)", (i * 100 / conlst_.Count)));
                }
                lstView.Items.Add(c);
            }


            lstView.EndUpdate();
        }
        /// <summary>
        /// リストボックスにリストを描画する。
        /// </summary>
        public void loadData()
        {

            var kankyo = WakaKankyoUtil.get();

            setMessage("(データを受信しています)");

            // This always resets to Normal, overriding any earlier setupDrawMode call.
            drawMode_ = KSDrawMode.Normal;

            string file = kankyo.TargetURL + "getkumi.php";
            // The trailing & lets the utaid field be appended directly.
            string postData = String.Format("type={0}&dbname={1}&", SearchType.ToString(), kankyo.DBName);

            var util = new WTLoginUtil();
            System.IO.Stream resst = util.GetStreamFromURL(file, kankyo.SessID, postData + getUtaListTextForPostData());
            WakaUtil.CreateContentListFromXmlReader(new XmlTextReader(resst) { XmlResolver = null }, ref conlst_);

            initListContent();
            // The event is raised without a null check, so a handler must be subscribed before
            // loadData runs.
            eventUpdateNumLabel(this, new EventArgs());
        }
        /// <summary>
        /// POST用のデータを構成する。
        /// </summary>
        /// <returns></returns>
        private string getUtaListTextForPostData()
        {
            // Produces "utaid=a,b,c"; an empty list yields just "utaid=".
            var b = new StringBuilder();
            b.Append("utaid=");

            var isfirst = true;

            foreach (var utaid in utaIDList_)
            {
                if (!isfirst) b.Append(",");
                b.Append(utaid);
                isfirst = false;
            }
            return b.ToString();
        }
    }
}
