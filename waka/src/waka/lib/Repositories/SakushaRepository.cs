/*
 * Fetches author documents from the FindSakusha function and flattens the song ids they list.
 * FindSakusha returns the parsed list, or on any failure shows a message box and returns null.
 * GetUtaIdList then gathers the ids from each document's collections in order.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using System.Windows.Forms;
using Newtonsoft.Json;
using waka.lib.Models;
using waka.lib.Documents;

namespace waka.lib.Repositories
{
    public class SakushaRepository
    {
        private readonly string _functionUrl;
        private readonly string _functionKey;

        public SakushaRepository(string functionUrl, string functionKey)
        {
            _functionUrl = functionUrl;
            _functionKey = functionKey;
        }

        /// <summary>
        /// 作者ドキュメントのリストからutaId(出典日付)のリストを返す 
        /// </summary>        
        public static List<int> GetUtaIdList(List<WakaSakushaDocument> documentList)
        {
            // Ids are appended in document order, then collection order, with duplicates kept; for
            // example, collections holding 3,5 and 5,8 give 3,5,5,8.
            List<int> utaIdList = new List<int>();
            foreach (var doc in documentList)
            {
                foreach (var m in doc.KashuList)
                {
                    utaIdList.AddRange(m.UtaIdList);
                }
            }
            return utaIdList;
        }

        /// <summary>
        /// 作者とその作者の出典になる歌が入っているリストを返す
        /// </summary>
        /// <param name="sakusha">作者名前</param>
        /// <returns>1文字も指定しなくても受け付ける = カンマ区切りでタイトルを入れる</returns>
        public async Task<List<WakaSakushaDocument>> FindSakusha(string sakusha)
        {
            try
            {
                const string funcName = "FindSakusha";
                var url = _functionUrl + funcName + "?code=" + _functionKey;
                // A null or empty name leaves out the sakusha parameter, so the request carries
                // only the code parameter.
                if (!string.IsNullOrEmpty(sakusha))
                {
                    url += "&sakusha=" + sakusha;
                }
                using (var client = new HttpClient())
                {
                    using (var request = new HttpRequestMessage(HttpMethod.Get, url))
                    {
                        using (var response = await client.SendAsync(request))
                        {
                            if (!response.IsSuccessStatusCode)
                            {
                                throw new Exception(response.ToString());
                            }
                            var docs = JsonConvert.DeserializeObject<List<WakaSakushaDocument>>(await response.Content.ReadAsStringAsync());
                            // A JSON body of null is turned into an exception here, so it ends in
                            // the same message box and null return.
                            if (docs == null)
                            {
                                throw new Exception("作者を取得できない sakusha=" + sakusha);
                            }
                            return docs;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                MessageBox.Show("ReadKashuList Message=" + e.Message);
            }

            return null;
        }
    }
}
