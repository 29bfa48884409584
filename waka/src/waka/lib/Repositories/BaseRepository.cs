/*
 * Gives derived repositories one shared way to call a remote function by GET and parse its JSON
 * reply into the requested type. Derived constructors set the URL and key fields, and their
 * methods then call GetFromApi with a function name and a query fragment.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using System.Windows.Forms;
using Newtonsoft.Json;
using waka.lib.Models;

namespace waka.lib.Repositories
{
    public class BaseRepository
    {
        protected string _functionUrl;
        protected string _functionKey;

        static HttpClient _httpClient = new HttpClient();

        protected async Task<T> GetFromApi<T>(string funcName, string attrText)
        {
            // For example, funcName FindKashu and attrText appType=haiku give base +
            // FindKashu?code=key&appType=haiku, with &dev=1 added in dev mode.
            var url = _functionUrl + funcName + "?code=" + _functionKey;
            url += "&" + attrText;
            var kankyo = WakaKankyoUtil.get();
            if (kankyo.IsDevMode)
            {
                url += "&dev=1";
            }

            try
            {
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;

                using (HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Get, url))
                {
                    HttpResponseMessage response = await _httpClient.SendAsync(request);
                    if (!response.IsSuccessStatusCode)
                    {
                        // This plain Exception is not caught below, so only transport errors show
                        // a message box; both kinds still reach the caller.
                        throw new Exception(string.Format("status code: {0} response:", (int)response.StatusCode) + response.ToString());
                    }
                    return JsonConvert.DeserializeObject<T>(await response.Content.ReadAsStringAsync());
                }
            }
            catch (HttpRequestException e)
            {
                MessageBox.Show(funcName + " msg: " + e.Message);
                throw;
            }
        }
    }
}
