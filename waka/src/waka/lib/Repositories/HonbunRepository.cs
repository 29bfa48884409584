/*
 * Fetches one text document for an app kind and file name from the GetHonbun function and returns
 * it parsed from JSON. Any failure inside the try, whether a bad status, a null document or an
 * exception while sending or parsing, is shown in a message box and turned into a null result, so
 * callers must check for null.
 */
using Newtonsoft.Json;
using System;
using System.Net.Http;
using System.Threading.Tasks;
using System.Windows.Forms;
using static wakalib.login.Models.WTLogin;
using waka.lib.Documents;

namespace waka.lib.Repositories
{
    public class HonbunRepository
    {
        private readonly string _functionUrl;
        private readonly string _functionKey;

        public HonbunRepository(string functionUrl, string functionKey)
        {
            _functionUrl = functionUrl;
            _functionKey = functionKey;
        }

        /// <summary>
        /// <see cref="WakaHonbunDocument"/>を返す
        /// </summary>
        /// <param name="appType"><see cref="AppType"/>で指定したAPP種別</param>
        /// <param name="fileName">出典の fileName.json</param>
        /// <returns>出典ドキュメント</returns>
        public async Task<WakaHonbunDocument> GetDocument(AppType appType, string fileName)
        {
            string url = "";
            try
            {
                const string funcName = "GetHonbun";
                url = _functionUrl + funcName + "?code=" + _functionKey;
                // appType is formatted by its enum name, for example haiku.
                url += string.Format("&appType={0}", appType);
                // The file name is lower-cased before sending, so HAIKU.json and haiku.json fetch
                // the same document; a null name throws here inside the try and ends as null.
                url += "&fileName=" + fileName.ToLower();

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
                            var doc = JsonConvert.DeserializeObject<WakaHonbunDocument>(await response.Content.ReadAsStringAsync());
                            // A JSON body of null parses to null, which is raised here so it takes
                            // the same message box path.
                            if (doc == null) {
                                throw new Exception(string.Format("ドキュメントを取得できない AppType={0} FileName={1}", appType, fileName));
                            }
                            return doc;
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
