/*
 * Runs one search panel. init subscribes this object to whichever controls the owner has assigned.
 * readReg and writeReg load and save the controls' settings and the shared input history. A start
 * event runs the per-box reading searches, then sends a count request, and the poem ids it returns
 * are kept in ResultUtaIDList. Narrowing (ShiboriSearch) and NOT mode combine those ids with
 * ShiboriIDList. Viewing hands the list to a FormResult window. Control fields left null are
 * skipped by init, readReg and writeReg, so the owner assigns its controls before calling init.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Net.Http;
using System.Xml;

using pelvodex.kihon;
using waka.lib.Models;
using waka.lib.kjlib;
using wakalib.login.Models;
using kjlib.lib.Models;

using waka.gui.lib.Component;
using waka.gui.lib.Controls;
using waka.gui.lib.Form;
using waka.lib.Repositories;
using waka.lib.Documents;

namespace waka.gui.lib.Models
{
    /// <summary>
    /// One instance serves one panel, and the SEARCHTYPE given to the constructor picks several
    /// things: the start handler init wires, whether saved conditions and history apply, and which
    /// count path runs after the reading searches.
    /// </summary>
    public class KSSearchCommon
    {
        /// <summary>
        /// Raised only by KSSearchCommon_StartSearch when the pad is visible and its text is empty;
        /// the search stops there before any history is written or MessageStartedSearch is raised.
        /// </summary>
        public event OnEventYomiEmpty EventYomiEmpty;
        /// <summary>
        /// Raised by both start handlers before the reading searches begin; for the common start it
        /// comes after the history entry has been written.
        /// </summary>
        public event OnMessageStartedSearch MessageStartedSearch;
        /// <summary>
        /// Raised after a count has set TotalEdit. For ku and goi the count runs in a task started
        /// by Task.Run, so handlers may run off the UI thread; the renku count raises it from the
        /// start handler itself.
        /// </summary>
        public event OnMessageFinishedSearch MessageFinishedSearch;


		#region Components
		/// <summary>
		/// YomiComp holds the reading boxes for ku, goi and utadai searches and RenkuComp the renku
		/// ones, while SearchUtaComp raises its own count, view and history events for poem-number
		/// panels.
		/// </summary>
		public KSSearchYomiComp YomiComp;
        public KSShiboriComp ShiboriComp;
        public WakaSearchButtonsComp SearchButtonsComp;
        public KSSearchGoiOptComp SearchGoiOptComp;
        public KSSearchUtaComp SearchUtaComp;
        /// <summary>
        /// While this control is visible UIType is Pad, and a common start then needs a non-empty
        /// SearchText.
        /// </summary>
        public KSSearchPad SearchPad;
        /// <summary>
        /// A non-empty SearchText narrows ku and goi counts to that author's poems;
        /// UpdateOptionComponents sets its Enabled state on ku panels.
        /// </summary>
        public KSSearchKotaHito SearchKotaHito;
        public KSSearchRenkuComp RenkuComp;
        #endregion
        /// <summary>
        /// History shared by the reading controls' autocomplete lists and the pad; it is read from
        /// and written back as text under the KUHIST value with RegUtil.
        /// </summary>
        WakaHistoryList histList_ = new WakaHistoryList();
        private WakaHistoryList HistList
        {
            get
            {
                return histList_;
            }
            set
            {
                histList_ = value;
            }
        }
        /// <summary>
        /// When true, a count keeps only ids that are also in ShiboriIDList (or, with NotSearch,
        /// only those that are not), and the result view opens a new window instead of the shared
        /// one.
        /// </summary>
        bool bShiboriSearch_ = false;
        public bool ShiboriSearch
        {
            get
            {
                return bShiboriSearch_;
            }
            set
            {
                bShiboriSearch_ = value;
            }
        }
        /// <summary>
        /// Copied from ChkNotSearch at each ku, goi or KUSETSUGI start. It only changes the result
        /// when ShiboriSearch is also true, and it also lets an empty search result reach the
        /// narrowing step.
        /// </summary>
        bool bNotSearch_ = false;
        public bool NotSearch
        {
            get
            {
                return bNotSearch_;
            }
            set
            {
                bNotSearch_ = value;
            }
        }

        /// <summary>
        /// Starts null. It is the set a narrowing search works within, so it has to be assigned
        /// before a count runs with ShiboriSearch true.
        /// </summary>
        List<UtaIdItem> shiboriIDList_;
        public List<UtaIdItem> ShiboriIDList
        {
            get
            {
                return shiboriIDList_;
            }
            set
            {
                shiboriIDList_ = value;
            }
        }
        /// <summary>
        /// Ids found by the last count. The count methods clear and refill this same list,
        /// KSSearchCommon_CountUtaban passes the field by ref so SearchUtaComp may fill or replace
        /// it, and the view hands this list to the result window.
        /// </summary>
        List<UtaIdItem> resultUtaIDList_ = new List<UtaIdItem>();
        private List<UtaIdItem> ResultUtaIDList
        {
            get
            {
                return resultUtaIDList_;
            }

            set
            {
                resultUtaIDList_ = value;
            }
        }

        /// <summary>
        /// init wires handlers according to this value, so changing it after init does not rewire
        /// them; the count, history and saved-condition methods read it on every call.
        /// </summary>
        SEARCHTYPE searchType_;
        public SEARCHTYPE SearchType
        {
            get
            {
                return searchType_;
            }

            set
            {
                searchType_ = value;
            }
        }

        /// <summary>
        /// Tells whether input comes from the pad or from the normal reading boxes.
        /// </summary>
        enum UITYPE
        {
            Normal,
            Pad
        }

        /// <summary>
        /// Computed on every read from the pad's current visibility, so two checks within one start
        /// can disagree if the pad is shown or hidden in between.
        /// </summary>
        private UITYPE UIType
        {
            get
            {
                if (SearchPad != null && SearchPad.Visible)
                    return UITYPE.Pad;
                else
                    return UITYPE.Normal;
            }
        }

        /// <summary>
        /// Only stores the type; controls are assigned afterwards and connected by init.
        /// SearchGoiOptComp starts null, so goi options reach URLs and saved conditions only once a
        /// control is assigned.
        /// </summary>
        public KSSearchCommon(SEARCHTYPE type)
        {
            SearchType = type;
            SearchGoiOptComp = null;
        } 

        /// <summary>
        /// Subscribes this object's handlers to the assigned controls and sets the initial button
        /// states. Handlers are added with +=, so every call subscribes them once more.
        /// </summary>
        public void init(WTLogin.LOGINTYPE loginType)
        {
            WakaKankyo knk = WakaKankyoUtil.get();
	    if(YomiComp!=null){
                // Both reading controls report Enter to the same handler, which enables the
                // reference button on ku and renku panels.
                this.YomiComp.init(this.SearchType);
	       this.YomiComp.EventYomiEnter += KSSearchCommon_EventYomiEnter;
	    }
            if(RenkuComp != null)
            {
                RenkuComp.init(SearchType);
                RenkuComp.EventYomiEnter += KSSearchCommon_EventYomiEnter;
            }
            if (SearchButtonsComp != null)
            {
                SearchButtonsComp.init(loginType);
                // renku panels start the renku search; every other type uses the common search.
                switch(SearchType)
                {
                    case SEARCHTYPE.renku:
                        SearchButtonsComp.eventStartSearch += KSSearchCommon_StartSearchRenku;
                        break;
                    default:
                        SearchButtonsComp.eventStartSearch += KSSearchCommon_StartSearch;
                        break;
            }
                SearchButtonsComp.eventViewResult += KSSearchCommon_ViewResult;
                SearchButtonsComp.eventOpenFormHistory += KSSearchCommon_OpenFormHistory;
                SearchButtonsComp.eventOpenFormShiori += KSSearchCommon_OpenFormShiori;
                SearchButtonsComp.eventOpenFormShioriAdd += KSSearchCommon_OpenFormShioriAdd;
                SearchButtonsComp.eventClearEdit += KSSearchCommon_ClearEdit;
                this.SearchButtonsComp.eventAppTypeChanged += KSSearchCommon_AppTypeChanged;
                // goi panels start with the reference button disabled, and
                // KSSearchCommon_EventYomiEnter leaves goi panels unchanged, so the button stays
                // off there.
                if (SearchType == SEARCHTYPE.goi)
                {
                    SearchButtonsComp.BtnSansho.Enabled = false;
                }
                if (SearchType == SEARCHTYPE.renku)
                {
                    SearchButtonsComp.setGroupEnabledRenku(false);
                }
                // Applies the app selection loaded so far to the narrowing list, author box and
                // goi options; false means no checkbox caused the change.
                UpdateOptionComponents(false);
            }

            if (ShiboriComp != null)
            {
                ShiboriComp.init(searchType_);
			}
            if (SearchUtaComp != null)
            {
                // Poem-number panels use the same view and history handlers, but their count fills
                // resultUtaIDList_ through SearchUtaComp instead of a URL request.
                SearchUtaComp.eventCountUtaban += KSSearchCommon_CountUtaban;
                SearchUtaComp.eventViewResult += KSSearchCommon_ViewResult;
                SearchUtaComp.eventOpenFormHistory += KSSearchCommon_OpenFormHistory;
                SearchUtaComp.eventOpenFormShiori += KSSearchCommon_OpenFormShiori;
                SearchUtaComp.eventOpenFormShioriAdd += KSSearchCommon_OpenFormShioriAdd;
            }
        }

        /// <summary>
        /// Resets only the total on the buttons control; SearchButtonsComp must be assigned.
        /// </summary>
        public void clearNumEdit()
        {
            SearchButtonsComp.TotalEdit = 0;
        }

        /// <summary>
        /// The history is loaded first so that each control can fill its autocomplete or history
        /// list from it after reading its own settings. regmain is passed to every control and to
        /// RegUtil with the value name KUHIST.
        /// </summary>
        public void readReg(string regmain)
        {
                HistList.readText(RegUtil.readReg(regmain, "KUHIST"));
                if (YomiComp != null)
                {
                    YomiComp.readReg(regmain);
                    YomiComp.updateAutoCompleteList(HistList);
                }
            if (ShiboriComp != null)
            {
                ShiboriComp.readReg(regmain);
            }

            if (SearchButtonsComp != null)
            {
                SearchButtonsComp.readReg(regmain);
            }
            if (SearchGoiOptComp != null)
                SearchGoiOptComp.readReg(regmain);
            
            if (SearchPad != null)
            {
                SearchPad.readReg(regmain);
                SearchPad.updateHistory(HistList);
            }
            if(RenkuComp != null)
            {
                RenkuComp.readReg(regmain);
                RenkuComp.updateAutoCompleteList(HistList);
            }

        }

        /// <summary>
        /// Counterpart of readReg: each assigned control saves its own settings, then the history
        /// is saved as text under KUHIST.
        /// </summary>
        public void writeReg(string regmain)
        {
                if (YomiComp != null)
                    YomiComp.writeReg(regmain);
            if (ShiboriComp != null)
                ShiboriComp.writeReg(regmain);

            if (SearchButtonsComp != null)
                SearchButtonsComp.writeReg(regmain);

            if (SearchGoiOptComp != null) SearchGoiOptComp.writeReg(regmain);
            if (SearchPad != null) SearchPad.writeReg(regmain);
            if (RenkuComp != null) RenkuComp.writeReg(regmain);
            RegUtil.writeReg(regmain, "KUHIST", HistList.ToString());
        }

        #region Forms
        private void KSSearchCommon_OpenFormShioriAdd(object sender, EventArgs e)
        {
            // The modal dialog receives this object itself, not a reading list, together with the
            // panel type.
            FormShioriAdd frm = new FormShioriAdd(SearchType, this);
            frm.ShowDialog();
        }

        private void KSSearchCommon_OpenFormShiori(object sender, EventArgs e)
        {
            // Lists bookmarks using YomiComp's reading lists, so YomiComp must be assigned on
            // panels that raise this event.
            FormShiori frm = new FormShiori(SHIORITYPE.Shiori, SearchType, YomiComp.YomiLstLst);
            frm.ShowDialog();
        }

        private void KSSearchCommon_OpenFormHistory(object sender, EventArgs e)
        {
            WakaKankyo knk = WakaKankyoUtil.get();
            // With history saving off, writeHistoryFile writes no Hist entries, so a message is
            // shown instead of the window.
            if (knk.SaveHistory == false)
            {
                MessageBox.Show("履歴はありません。履歴を保存する場合は\n「入力履歴を保存します」にチェックを入れてください");
                return;
            }
            // The poem-number panels have no reading boxes and write no history, so their window
            // lists nothing.
            FormShiori frm = new FormShiori(SHIORITYPE.Hist, SearchType, (YomiComp ?? RenkuComp)?.YomiLstLst ?? new YomiListList());
            frm.ShowDialog();
        }

        private void KSSearchCommon_ClearEdit(object sender, EventArgs e)
        {
            // Clears whichever reading control the panel has; counts and options are not touched.
            if (YomiComp != null)
                YomiComp.clear();
            if (RenkuComp != null)
                RenkuComp.clear();
        }
        #endregion

        #region Search Renku
        /// <summary>
        /// Builds the renku count URL from these parts, in order: TargetURL plus count_renku.php,
        /// the database name, the app filter, the renku options and the reading lists. For database
        /// d and apps A and B that is TargetURL +
        /// count_renku.php?dbname=d&amp;app=A,B&amp;&lt;options&gt;&amp;&lt;readings&gt;.
        /// </summary>
        private string createCountRenkuPHP()
        {
            WakaKankyo knk = WakaKankyoUtil.get();
            string url = knk.TargetURL + "count_renku.php";
            url += "?dbname=" + knk.DBName;

            url += createAppRenkuPHP();
            url += "&" + RenkuComp.toStringPHP();
            url += "&" + RenkuComp.YomiLstLst.ToStringPHP(SearchType);
            return url;
        }

        private string createAppRenkuPHP()
        {
            List<WTLogin.AppType> apps = SearchButtonsComp.AppTypes;
            // The app filter is sent only when all is not among the selected apps; with all
            // selected the parameter is omitted. The enum names are joined, for example
            // "&app=A,B".
            if (apps.All(m => m != WTLogin.AppType.all))
            {
                return "&app=" + String.Join(",", apps);
            }
            return "";
        }

        /// <summary>
        /// Runs synchronously on the caller's thread. It sends the request with the session id; the
        /// first content's utaid attribute holds all ids as one comma-separated string, so "3,7,9"
        /// gives three items and a total of 3.
        /// </summary>
        private void countSearchRenkuThread(string url)
        {
            SearchButtonsComp.EdtTotalNum.setText("検索中");
            WakaKankyo knk = WakaKankyoUtil.get();
            WTLoginUtil util = new WTLoginUtil();
            WTContentList conlst = util.getContentListFromURLGet(url, knk.SessID);
            // Cleared before parsing, so a reply with no content or an empty utaid leaves a total
            // of 0.
            ResultUtaIDList.Clear();
            if (conlst.Count > 0 && conlst[0]["utaid"] != null && conlst[0]["utaid"].Length > 0)
            {
                Tokens tok = new Tokens(conlst[0]["utaid"], new char[] { ',' });
                List<int> utaids = new List<int>();

                // A token that is not an integer makes int.Parse throw; the exception reaches the
                // catch in KSSearchCommon_StartSearchRenku, and MessageFinishedSearch is then not
                // raised.
                foreach (string id in tok)
                    utaids.Add(int.Parse(id));
                foreach (int id in utaids)
                {
                    ResultUtaIDList.Add(new UtaIdItem() { UtaId = id });
                }
            }
            SearchButtonsComp.TotalEdit = ResultUtaIDList.Count;
            MessageFinishedSearch(this, new EventArgs());
        }
        #endregion

        #region Search Ku / Goi
        /// <summary>
        /// Builds the FindYomi function URL used by both ku and goi counts, with the function key
        /// sent last as code. A ku search for apps A and B gives FunctionUrl +
        /// FindYomi?searchType=ku&amp;perPage=50000&amp;&lt;readings&gt;&amp;appType=A,B&amp;mainapp=...&amp;&lt;button
        /// options&gt;, then any narrowing, text-type and goi parts, then &amp;code=&lt;key&gt;.
        /// </summary>
        private string CreateCountAllUrl(bool bYomiEmpty)
        {
            WakaKankyo knk = WakaKankyoUtil.get();
            string apiUrl = knk.FunctionUrl;
            string apiKey = knk.FunctionKey;
            List<WTLogin.AppType> apps = SearchButtonsComp.AppTypes;

            string url = apiUrl + "FindYomi";
            url += "?searchType=" + searchType_.ToString();
            url += "&perPage=50000";
            url += "&" + YomiComp.YomiLstLst.ToStringPHP(SearchType);
            if (apps.All(m => m != WTLogin.AppType.all))
            {
                url += "&appType=" + String.Join(",", apps);
            }
            url += "&mainapp=" + AppInfo.MainAppType.ToString();
            url += "&" + SearchButtonsComp.ToStringPHP();

            // Empty narrowing and text-type values add no parameter at all.
            string shibori = ShiboriComp.ToStringPHP();
            if (!string.IsNullOrEmpty(shibori))
            {
                url += "&" + shibori;
            }
            string honbunType = SearchButtonsComp.GetShiboriHonbunType();
            if (!string.IsNullOrEmpty(honbunType))
            {
                url += "&honbunType=" + honbunType;
            }
            // goi options are added whenever the control is assigned, whatever the search type.
            if (SearchGoiOptComp != null)
            {
                url += "&" + SearchGoiOptComp.ToStringPHP();
            }
            url += "&code=" + apiKey;
            return url;
        }

        /// <summary>
        /// The URL is built on the calling thread, where the controls are read, and the request and
        /// parsing run in a pool task. The task is not awaited, so this returns at once and the
        /// total is set later.
        /// </summary>
        private void CountSearchKuAll(bool bYomiEmpty)
        {
            String url = CreateCountAllUrl(bYomiEmpty);

            Task.Run(() => CountSearchKuAllThread(url));
        }

        private void CountSearchGoiAll(bool bYomiEmpty)
        {
            String url = CreateCountAllUrl(bYomiEmpty);

            Task.Run(() => CountSearchGoiAllThread(url));
        }

        /// <summary>
        /// Reads the whole response into memory before returning, so the HttpClient can be disposed
        /// at once; the caller owns the returned stream.
        /// </summary>
        public static async Task<Stream> GetStreamFromURL(string url)
        {
            using (var httpClient = new HttpClient())
            {
                var result = await httpClient.GetByteArrayAsync(url);

                return new MemoryStream(result);
            }
        }

        /// <summary>
        /// Parses the XML reply. Attributes of each waka element become list-level values, and each
        /// item element becomes one content holding its attributes plus its text under "text".
        /// Items with an id already seen are dropped, so ids 5, 8, 5 give two contents. Any
        /// failure, network or XML, is written to the console and the contents parsed so far are
        /// returned, possibly none.
        /// </summary>
        public async Task<WTContentList> GetContentListFromURL(string url)
        {
            WTContentList conlst = new WTContentList();
            XmlTextReader tr = null;
            Dictionary<string, bool> idCheckDict = new Dictionary<string, bool>();
            try
            {
                tr = new XmlTextReader(await GetStreamFromURL(url));
                // No external resources are resolved while reading the reply.
                tr.XmlResolver = null;
                while (tr.Read())
                {
                    if (tr.NodeType == XmlNodeType.Element && tr.Name == "waka")
                    {
                        for (int i = 0; i < tr.AttributeCount; i++)
                        {
                            tr.MoveToAttribute(i);
                            conlst[tr.Name] = tr.Value;
                        }
                    }
                    if (tr.NodeType == XmlNodeType.Element && tr.Name == "item")
                    {
                        WTContent con = new WTContent();
                        for (int i = 0; i < tr.AttributeCount; i++)
                        {
                            tr.MoveToAttribute(i);
                            con[tr.Name] = tr.Value;
                        }

                        // Reads the item's text content into the "text" field after its
                        // attributes.
                        String text = tr.ReadString();
                        if (text != null)
                            con["text"] = text;
                        if (idCheckDict.ContainsKey(con["id"]) == false)
                        {
                            conlst.Add(con);
                            idCheckDict.Add(con["id"], true);
                        }
                        tr.MoveToElement();
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("KSWebUtil getContentListFromURL err msg={0} url={1}", ex.Message, url);
            }
            finally
            {
                if (tr != null)
                    tr.Close();
            }
            return conlst;
        }

        /// <summary>
        /// goi count: the ids come from the first content's hbnid field, are narrowed by author
        /// when one is set, then are combined with ShiboriIDList according to ShiboriSearch and
        /// NotSearch before the total is set and MessageFinishedSearch raised.
        /// </summary>
        private async Task CountSearchGoiAllThread(string url)
        {
            SearchButtonsComp.EdtTotalNum.setText("検索中");
            WakaKankyo knk = WakaKankyoUtil.get();
            WTContentList conlst = await GetContentListFromURL(url);
            List<int> utaIdList = CreateUtaIdList(conlst, "hbnid");
            // 作者が設定されている場合
            string sakushaSearchText = SearchKotaHito?.SearchText;

            if (!string.IsNullOrEmpty(sakushaSearchText))
            {
                SakushaRepository repo = new SakushaRepository(knk.FunctionUrl, knk.FunctionKey);
                List<WakaSakushaDocument> sakushaList = await repo.FindSakusha(sakushaSearchText);

                // 検索した作者の中の歌番号一覧を取得
                List<int> sakushaUtaIdList = SakushaRepository.GetUtaIdList(sakushaList);

                // With an author set, found [1,2,3] and author ids [2,3,4] leave [2,3]; if the
                // reading search found nothing, the author's ids [2,3,4] are used alone.
                if (utaIdList.Count > 0)
                {
                    utaIdList = utaIdList
                                .Where(m => sakushaUtaIdList.Contains(m))
                                .ToList();
                }
                else
                {
                    utaIdList.AddRange(sakushaUtaIdList);
                }

                // Duplicates from either list are removed here, so only the author path makes the
                // goi ids distinct.
                utaIdList = utaIdList.Distinct().ToList();
            }

            ResultUtaIDList.Clear();

            // An empty result ends here with a count of 0, except in NOT mode, where it excludes
            // nothing and every id of ShiboriIDList is kept below.
            if (utaIdList.Count == 0 && NotSearch == false)
            {
                SearchButtonsComp.TotalEdit = 0;
                if (MessageFinishedSearch != null)
                    MessageFinishedSearch(this, new EventArgs());
                return;
            }

            // Narrowing keeps found ids in found order that also appear in ShiboriIDList:
            // ShiboriIDList [1,2,3] and found [2,5] give [2].
            if (ShiboriSearch == true && NotSearch == false)
            {
                foreach (int id in utaIdList)
                {
                    if (ShiboriIDList.Any(m => m.UtaId == id))
                    {
                        ResultUtaIDList.Add(new UtaIdItem() { UtaId = id });
                    }
                }
            }
            else if (ShiboriSearch == true && NotSearch == true)
            {
                // NOT mode keeps the ShiboriIDList items whose id was not found, as the same item
                // objects: ShiboriIDList [1,2,3] and found [2,5] give [1,3].
                foreach (UtaIdItem id in ShiboriIDList)
                {
                    if (utaIdList.Any(m => m == id.UtaId))
                    {
                        continue;
                    }
                    else
                        ResultUtaIDList.Add(id);
                }
            }
            else
            {
                // Without narrowing every found id is kept, and NOT mode without narrowing ends
                // here too, so it does not exclude anything.
                foreach (int id in utaIdList)
                {
                    ResultUtaIDList.Add(new UtaIdItem() { UtaId = id });
                }
            }
            SearchButtonsComp.TotalEdit = ResultUtaIDList.Count;
            if (MessageFinishedSearch != null)
                MessageFinishedSearch(this, new EventArgs());
        }

        /// <summary>
        /// ku count: same steps as the goi count, but the ids come from the utaid field and
        /// duplicates are removed before the author step.
        /// </summary>
        private async Task CountSearchKuAllThread(string url)
        {
            SearchButtonsComp.EdtTotalNum.setText("検索中");
            WakaKankyo knk = WakaKankyoUtil.get();
            string apiUrl = knk.FunctionUrl;
            string apiKey = knk.FunctionKey;
            WTContentList contentList = await GetContentListFromURL(url);
            // Made distinct here, before the author filter, so ids repeated in the reply count
            // once.
            List<int> utaIdList = CreateUtaIdList(contentList, "utaid").Distinct().ToList();

            // 作者が設定されている場合
            string sakushaSearchText = SearchKotaHito?.SearchText;

            if (!string.IsNullOrEmpty(sakushaSearchText))
            {
                SakushaRepository repo = new SakushaRepository(apiUrl, apiKey);
                List<WakaSakushaDocument> sakushaList = await repo.FindSakusha(sakushaSearchText);

                // 検索した作者の中の歌番号一覧を取得
                List<int> sakushaUtaIdList = SakushaRepository.GetUtaIdList(sakushaList);

                if (utaIdList.Count > 0)
                {
                    utaIdList = utaIdList
                                .Where(m => sakushaUtaIdList.Contains(m))
                                .ToList();
                }
                else
                {
                    utaIdList.AddRange(sakushaUtaIdList);
                }
            }

            ResultUtaIDList.Clear();

            if (utaIdList.Count == 0 && NotSearch == false)
            {
                SearchButtonsComp.TotalEdit = 0;
                if (MessageFinishedSearch != null)
                    MessageFinishedSearch(this, new EventArgs());
                return;
            }

            if (ShiboriSearch == true && NotSearch == false)
            {
                foreach (int id in utaIdList)
                {
                    if (ShiboriIDList.Any(m => m.UtaId == id))
                    {
                        ResultUtaIDList.Add(new UtaIdItem() { UtaId = id });
                    }
                }
            }
            else if (ShiboriSearch == true && NotSearch == true)
            {
                foreach (UtaIdItem id in ShiboriIDList)
                {
                    if (utaIdList.Any(m => m == id.UtaId))
                    {
                        continue;
                    }
                    else
                        ResultUtaIDList.Add(id);
                }
            }
            else
            {
                foreach (int id in utaIdList)
                {
                    ResultUtaIDList.Add(new UtaIdItem() { UtaId = id });
                }
            }
            SearchButtonsComp.TotalEdit = ResultUtaIDList.Count;
            if (MessageFinishedSearch != null)
                MessageFinishedSearch(this, new EventArgs());
        }

        /// <summary>
        /// Only the first content is read: its field holds all ids as one comma-separated string,
        /// so "4,10,22" gives [4,10,22]. A missing content or an empty field gives an empty list,
        /// and a token that is not an integer makes int.Parse throw.
        /// </summary>
        private List<int> CreateUtaIdList(WTContentList contentList, string fieldName)
        {
            List<int> utaIdList = new List<int>();

            if (contentList.Count > 0
                && contentList[0][fieldName] != null
                && contentList[0][fieldName].Length > 0)
            {
                Tokens tok = new Tokens(
                    contentList[0][fieldName],
                    new char[] { ',' }
                );
                foreach (string id in tok)
                {
                    utaIdList.Add(int.Parse(id));
                }
            }
            return utaIdList;
        }
        #endregion

        #region Utaban
        private void KSSearchCommon_CountUtaban(object sender, EventArgs e)
        {
            // resultUtaIDList_ is passed by ref, so SearchUtaComp may fill it or replace it with a
            // new list that the view then shows.
            SearchUtaComp.countUtaban(ref resultUtaIDList_);
        }
        #endregion

        #region Options
        /// <summary>
        /// Applies the selected apps to the dependent controls. When a checkbox caused the change,
        /// the buttons control first updates its checkboxes from it. With no app selected nothing
        /// else changes. On a ku panel, apps [kota] enable the author box and [kota, other] disable
        /// it; on goi only the first app is passed on.
        /// </summary>
        private void UpdateOptionComponents(bool isCheckBoxChecked, object sender=null)
        {
            if (isCheckBoxChecked)
            {
                CheckBox chk = sender as CheckBox;
                SearchButtonsComp.UpdateCheckBoxes(chk);
            }

            List<WTLogin.AppType> apps = SearchButtonsComp.AppTypes;
            if (apps.Count == 0)
                return;
            ShiboriComp?.UpdateList(apps, searchType_);
            if (searchType_ == SEARCHTYPE.ku && SearchKotaHito != null)
            {
                // The author box is enabled only when exactly one app is selected and it is kota.
                SearchKotaHito.Enabled = (apps.Count == 1 && apps.Any(m => m == WTLogin.AppType.kota));
            }
            if (searchType_ == SEARCHTYPE.goi)
            {
                SearchGoiOptComp?.enableChangeAppType(apps[0]);
            }
        }

        private void KSSearchCommon_AppTypeChanged(object sender, System.EventArgs e)
        {
            // Any sender that is not a checkbox skips the checkbox update and only reapplies the
            // current selection.
            bool chk = sender is CheckBox;
            UpdateOptionComponents(chk, sender);
        }
        #endregion
        /// <summary>
        /// Only ku and renku enable the reference button, which remembers the input that
        /// raised the event; goi disables it in init.
        /// </summary>
        private void KSSearchCommon_EventYomiEnter(object sender, System.EventArgs e)
        {
            switch(SearchType)
            {
                case SEARCHTYPE.ku:
                case SEARCHTYPE.renku:
                    SearchButtonsComp.BtnSansho.Enabled = true;
                    // The sender is cast to KSTextInput, so only text inputs may raise this event;
                    // the stored input is the one the reference button works with.
                    SearchButtonsComp.SanshoYomiEdit = (KSTextInput)sender;
                    break;
            }
        }

        /// <summary>
        /// Only ku and goi panels take saved conditions; goi options apply only to
        /// goi.
        /// </summary>
        public void setValueFromIniGroup(IniGroup grp)
        {
            switch (SearchType)
            {
                case SEARCHTYPE.ku:
                case SEARCHTYPE.goi:
                    break;
                default:
                    return;
            }
            // For goi the order is buttons, readings, narrowing, then goi options, and YomiComp
            // and ShiboriComp must be assigned on ku and goi panels.
            SearchButtonsComp.setValueFromIniGroup(grp);
            YomiComp.YomiLstLst.setValueFromIniGroup(grp);
            ShiboriComp.setValueFromIniGroup(grp);
            if (SearchType == SEARCHTYPE.goi)
            {
                SearchGoiOptComp.setValueFromIniGroup(grp);
            }
        }
        /// <summary>
        /// Counterpart of setValueFromIniGroup, filling grp from the same controls in the same
        /// order; on other panel types grp is left unchanged.
        /// </summary>
        public void getIniGroupFromComp(ref IniGroup grp)
        {
            switch (SearchType)
            {
                case SEARCHTYPE.ku:
                case SEARCHTYPE.goi:
                    break;
                default:
                    return;
            }
            SearchButtonsComp.getIniGroupFromComp(ref grp);
            YomiComp.YomiLstLst.getIniGroupFromComp(ref grp);
            ShiboriComp.getIniGroupFromComp(ref grp);
            if (SearchType == SEARCHTYPE.goi)
            {
                SearchGoiOptComp.getIniGroupFromComp(ref grp);
            }
        }

        /// <summary>
        /// One entry is appended per search only when SaveHistory is on. It is named by the current
        /// local time and records the search type in FLD_SHURUI. A bookmark (Shiori) is appended the
        /// same way under the name it is given.
        /// </summary>
        internal void writeHistoryFile(SHIORITYPE type = SHIORITYPE.Hist, string name = null)
        {
            WakaKankyo knk = WakaKankyoUtil.get();
            switch (SearchType)
            {
                case SEARCHTYPE.ku:
                case SEARCHTYPE.goi:
                    break;
                default:
                    return;
            }
            // Bookmarks (any type other than Hist) are written even when history saving is off.
            if (type == SHIORITYPE.Hist && knk.SaveHistory == false)
                return;

            DateTime dt = DateTime.Now;
            // Without a given name the entry is named by DateTime.Now in the current culture's
            // default format.
            IniGroup grp = new IniGroup(name ?? dt.ToString(), 0);
            getIniGroupFromComp(ref grp);
            grp[WakaUtil.FLD_SHURUI] = searchType_.ToString();
            
            // The group is appended to the file for the given type, encoded with
            // EncodingUtil.SJIS.
            String pth = WakaUtil.getShioriPath(type);

            IniFileWriter writer = new IniFileWriter(knk.Log);
            writer.writeAddFile(pth, grp, EncodingUtil.SJIS);
        }

        #region Event_handler
        /// <summary>
        /// Renku start: records the input in history, runs the per-box reading searches, then
        /// counts. An exception from any step is caught and ignored, and then MessageFinishedSearch
        /// is not raised.
        /// </summary>
        private async void KSSearchCommon_StartSearchRenku(object sender, EventArgs e)
        {
            try
            {
                MessageStartedSearch(this, new EventArgs());
                RenkuComp.addTextAutoComplete(HistList);
                RenkuComp.clearNumEdit();
                // The app filter is passed as the option string, and no goi options are sent.
                await RenkuComp.searchYomiEach(SearchType, createAppRenkuPHP(), "");
                String url = createCountRenkuPHP();
                countSearchRenkuThread(url);
            }
            catch(Exception)
            {
            }
        }
        
        /// <summary>
        /// The pad check comes first, so an empty pad writes no history and raises no start
        /// message. The history entry is then written from the current conditions before the search
        /// starts.
        /// </summary>
        private async void KSSearchCommon_StartSearch(object sender, EventArgs e)
        {
            if(UIType == UITYPE.Pad)
            {
                if (SearchPad.SearchText.Length == 0)
                {
                    EventYomiEmpty(this, new EventArgs());
                    return;
                }
            }
            writeHistoryFile();            
            MessageStartedSearch(this, new EventArgs());
            if (UIType== UITYPE.Normal)
            {
                if (YomiComp != null)
                {
                    YomiComp.addTextAutoComplete(HistList);
                    YomiComp.clearNumEdit();
                }
            }

            clearNumEdit();

            // Options are read once here, before the per-box searches, and passed to each of them.
            String optsearch = "&" + SearchButtonsComp.ToStringPHP();
            String optgoi = "";
            if (SearchGoiOptComp != null)
            {
                optgoi = "&" + SearchGoiOptComp.ToStringPHP();
                }

            switch (SearchType)
            {
                case SEARCHTYPE.ku:
                case SEARCHTYPE.goi:
                case SEARCHTYPE.KUSETSUGI:
                    // NOT mode is refreshed only for these types; on other panels it keeps its
                    // last value.
                    NotSearch = SearchButtonsComp.ChkNotSearch.Checked;
                    break;
            }
            // The per-box reading searches finish before any count starts.
            await YomiComp.searchYomiEach(SearchType, optsearch, optgoi);

            // utadai has its own count path and skips the ku and goi counts.
            if(SearchType == SEARCHTYPE.utadai)
            {
                await CountUtadaiAllNum();
                return;
            }
            if (SearchType == SEARCHTYPE.goi)
            {
                // Neither count is awaited; each sets the total and raises MessageFinishedSearch
                // later. KUSETSUGI and any other type stop after the reading searches.
                CountSearchGoiAll(YomiComp.isEmpty());
            }
            if (SearchType == SEARCHTYPE.ku)
            {
                CountSearchKuAll(YomiComp.isEmpty());
            }
        }

        /// <summary>
        /// Asks the grep service for the utadai results with false as the second argument and shows
        /// their number, or 0 when the response reports failure. ResultUtaIDList is not changed and
        /// MessageFinishedSearch is not raised.
        /// </summary>
        private async Task CountUtadaiAllNum()
        {
            WakaKankyo knk = WakaKankyoUtil.get();
            GrepRepository repo = new GrepRepository(knk.FunctionUrl, knk.FunctionKey, false);
            SearchGoiResponse response = await repo.SearchUtadaiHonbun(YomiComp.SearchTextList, false, 0);
            SearchButtonsComp.TotalEdit = response.IsSuccess ? response.Result.Count : 0;
        }

        /// <summary>
        /// Each result adds a parent item followed by its child ids. A result 10 with children
        /// [11,12] gives 10 (parent), 11, 12. The list is shown in the shared window as goi.
        /// </summary>
        private async Task SearchUtadai()
        {
            WakaKankyo knk = WakaKankyoUtil.get();
            GrepRepository repo = new GrepRepository(knk.FunctionUrl, knk.FunctionKey, false);
            SearchGoiResponse response = await repo.SearchUtadaiHonbun(YomiComp.SearchTextList, true, 0);
            FormResult frm = FormResult.Instance;

            List<UtaIdItem> utadaiList = new List<UtaIdItem>();
            foreach(SearchGoiResult uta in response.Result)
            {
                utadaiList.Add(new UtaIdItem()
                {
                    UtaId = uta.ResultId,
                    IsParent = true
                });
                utadaiList.AddRange(uta.ResultIdList.Select(id =>
                    new UtaIdItem()
                    {
                        UtaId = id,
                        IsParent = false
                    }
                ));
            }
            // The shared FormResult instance is reused, and the list is shown as goi.
            frm.UtaIDList = utadaiList;
            frm.SearchType = SEARCHTYPE.goi;
            frm.Show();
            await frm.LoadData(true);
        }

        /// <summary>
        /// utadai is re-queried on every view, while other types need a non-empty counted result.
        /// </summary>
        private async void KSSearchCommon_ViewResult(object sender, EventArgs e)
        {
            if(SearchType == SEARCHTYPE.utadai)
            {
                await SearchUtadai();
                return;
            }
            if (ResultUtaIDList.Count == 0)
                return;

            FormResult w;
            // Narrowing results go to a new window marked ShiboriSearch; all other results reuse
            // the shared instance.
            if (ShiboriSearch == true)
            {
                w = new FormResult();
                w.ShiboriSearch = true;
            }
            else
            {
                w = FormResult.Instance;
            }
            w.SearchType = SearchType;
            w.UtaIDList = ResultUtaIDList;
            // The poem-number panels have no readings, so their title shows none.
            w.setSearchJokenText((YomiComp ?? RenkuComp)?.YomiLstLst.ToStringSearchResult() ?? "");
            // SearchTexts is reset first so the shared window does not keep texts from an
            // earlier goi.
            w.SearchTexts = null;
            if (SearchType == SEARCHTYPE.goi)
            {
                // For goi a new list of the search texts is made with ToList and handed to the
                // window.
                w.SearchTexts = YomiComp.SearchTextList.ToList();
            }

            w.Show();
            await w.LoadData(false);
            // Brought to front after loading, so a shared window that was already open comes
            // forward.
            w.BringToFront();
        }
        #endregion
    }
}
