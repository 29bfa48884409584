/*
 * Turns a set of song ids into a WTContentList by posting them to a remote service and reading its
 * XML reply. The search type chosen at construction decides the route: goi posts the ids to the
 * GetHbnList function and parses the reply here, while every other type posts to getkumi.php under
 * TargetUrl with the stored session id as a PHPSESSID cookie. That second route hands the reply to
 * WakaUtil for parsing. DbName and SessId are used only on the second route.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using System.Xml;
using waka.lib.Models;

namespace waka.lib.Repositories
{
    public class KumiRepository
    {
        private SEARCHTYPE SearchType { get; set; }
        private string DbName { get; set; }
        private string TargetUrl { get; set; }
        private string SessId { get; set; }

        public KumiRepository(string targetUrl, string dbname, string sessId, SEARCHTYPE searchType)
        {
            TargetUrl = targetUrl;
            DbName = dbname;
            SessId = sessId;
            SearchType = searchType;
        }

        /// <summary>
        /// 検索化歌内のUtaIdを<see cref="WTContentList"/>に詰め込んで返す
        /// 遅くて呼ばれないと思われ
        /// </summary>
        /// <param name="utalst">歌IDリスト</param>
        /// <returns>歌IDに紐づく本文リストを<see cref="WTContentList"/>で返す</returns>        
        public async Task<WTContentList> GetContentList(IEnumerable<UtaIdItem> utalst)
        {
            // The goi route takes its function address and key from the current environment
            // settings, not from the constructor.
            var kankyo = WakaKankyoUtil.get();
            string functionUrl = kankyo.FunctionUrl;
            string functionKey = kankyo.FunctionKey;
            // 文字検索なら{出典ファイル名},{番号}が入る
            // 句検索なら utaid が入る
            if (SearchType == SEARCHTYPE.goi)
            {
                // ここには入らないかも・・・
                var funcUri = functionUrl + "GetHbnList?code=" + functionKey;
                // Ids are joined with commas and posted as one form field named utaid; for
                // example, 101, 102 and 205 become 101,102,205.
                string utaidList = string.Join(",", utalst.Select(m=>m.UtaId));
                return await GetContentListFromURL(funcUri, utaidList);
            }
            else
            {
                return await GetContentListKu(utalst);
            }
        }
        /// <summary>
        /// post送信で贈った結果をストリームで返す
        /// </summary>
        /// <param name="url">検索URL</param>
        /// <param name="utaid">歌ID</param>
        /// <returns>詰めた結果をストリームで返す</returns>
        private static async Task<Stream> PostAndGetStreamFromURL(string url, string utaid)
        {
            using (var client = new HttpClient())
            {
                var requestContent = new FormUrlEncodedContent(new[]
                {
                    new KeyValuePair<string, string>("utaid", utaid),
                });
                // PostAsync waits for the whole body by default, so the returned stream can still
                // be read after this client is disposed.
                return await (await client.PostAsync(url, requestContent)).Content.ReadAsStreamAsync();
            }
        }

        /// <summary>
        /// 詰めた結果を<see cref="WTContentList"/>に変換して返す
        /// </summary>
        /// <param name="url">検索URL</param>
        /// <param name="utaid">歌ID</param>
        /// <returns>本文リストを<see cref="WTContentList"/>で返す</returns>
        private async Task<WTContentList> GetContentListFromURL(string url, string utaid)
        {
            WTContentList lst = new WTContentList();
            XmlTextReader tr = null;
            try
            {
                Stream stream = await PostAndGetStreamFromURL(url, utaid);
                tr = new XmlTextReader(stream);
                while (tr.Read())
                {
                    if (tr.NodeType == XmlNodeType.Element && tr.Name == "waka")
                    {
                        for (int i = 0; i < tr.AttributeCount; i++)
                        {
                            tr.MoveToAttribute(i);
                            // Each attribute of a waka element is stored on the list itself by
                            // name, so a repeated name keeps the last value read.
                            lst[tr.Name] = tr.Value;
                        }
                    }
                    if (tr.NodeType == XmlNodeType.Element && tr.Name == "item")
                    {
                        var item = new WTContent();
                        for (int i = 0; i < tr.AttributeCount; i++)
                        {
                            tr.MoveToAttribute(i);
                            item[tr.Name] = tr.Value;
                        }
                        // The item's text is taken from its naiyo attribute.
                        item.Text = item["naiyo"];
                        lst.Add(item);
                        // Moves the reader back from the last attribute to the element node before
                        // reading on.
                        tr.MoveToElement();
                    }
                }
            }
            catch (XmlException e)
            {
                // Malformed XML is only logged, and the entries parsed before the error are still
                // returned.
                Console.WriteLine(string.Format("エラーメッセージ: {0} 行番号: {1} 位置: {2}", e.Message, e.LineNumber, e.LinePosition));
            }
            finally
            {
                if (tr != null)
                {
                    tr.Close();
                }
            }

            return lst;
        }
        /// <summary>
        /// Kuスタで作成したPHPを実行し検索化を実行する
        /// 数秒かかるのでおかしい場合もある
        /// </summary>
        /// <param name="utalst">歌IDリスト</param>
        /// <returns>検索化リストを<see cref="WTContentList"/>で返す</returns>
        private async Task<WTContentList> GetContentListKu(IEnumerable<UtaIdItem> utalst)
        {
            var parameters = new Dictionary<string, string>
            {
                {"type", SearchType.ToString()},
                {"dbname", DbName},
                {"utaid", string.Join(",", utalst.Select(m => m.UtaId))},
            };
            var sb = new StringBuilder();
            // Builds type=<search type>&dbname=<db>&utaid=1,2 by hand, in the order the dictionary
            // entries were added.
            foreach (var param in parameters)
            {
                if (sb.Length > 0) sb.Append('&');
                sb.Append(param.Key);
                sb.Append('=');
                sb.Append(param.Value);
            }
            var postContent = new StringContent(sb.ToString(), Encoding.UTF8, "application/x-www-form-urlencoded");

            using (var handler = new HttpClientHandler())
            {
                // Cookie handling is turned off so the handler does not replace the Cookie header
                // added by hand below.
                handler.UseCookies = false;
                using (var client = new HttpClient(handler))
                {
                    using (var request = new HttpRequestMessage(HttpMethod.Post, TargetUrl + "getkumi.php") )
                    {
                        request.Headers.Add("Cookie", "PHPSESSID=" + SessId);
                        request.Content = postContent;
                        using (var response = await client.SendAsync(request) )
                        {
                            try
                            {
                                // A non-success status and any exception while reading or parsing
                                // both give null, so callers must handle null as well as an empty
                                // list.
                                if (response.IsSuccessStatusCode)
                                {
                                    var stream = await response.Content.ReadAsStreamAsync();
                                    var lst = new WTContentList();
                                    // Parsing is done by WakaUtil, which fills lst through the ref
                                    // argument.
                                    WakaUtil.CreateContentListFromXmlReader(new XmlTextReader(stream), ref lst);
                                    return lst;
                                }
                            }
                            catch (Exception)
                            {
                                return null;
                            }
                            return null;
                        }
                    }
                }
            }
        }
    }
}
