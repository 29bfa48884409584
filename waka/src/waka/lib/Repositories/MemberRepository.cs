/*
 * Looks up members, tries logins and reads authorisation records against a member service. Each
 * call opens its own client. The two lookups by id wait synchronously until the reply arrives,
 * while the login attempt is asynchronous. Each reply body is parsed from JSON into the matching
 * item type.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using waka.lib.Models;


namespace waka.lib.Repositories
{
    public class MemberRepository
    {
        /// <summary>
        /// The address is read again on each use, so a change to the environment settings applies
        /// to the next call.
        /// </summary>
        private static string MainUrl { get { return WakaKankyoUtil.get().MemberURL; } }
        /// <summary>
        /// ユーザIDまたはメールアドレスより会員情報をLoginItemで返す
        /// </summary>
        /// <param name="useridOrMailAddress"></param>
        /// <returns></returns>
        public static LoginItem FindMember(string useridOrMailAddress)
        {
            // A value containing @ counts as a mail address; for example, abc goes to api/user/abc
            // and abc@def to api/mail/abc@def. A null argument throws before any request is sent.
            var url = useridOrMailAddress.IndexOf("@")<0?
                MainUrl + "api/user/" + useridOrMailAddress +
                "?apikey=YOUR_API_KEY"
                :
                MainUrl + "api/mail/" + useridOrMailAddress +
                "?apikey=YOUR_API_KEY";

            using (HttpClient client = new HttpClient())
            {
                using (HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Get, url))
                {
                    using (HttpResponseMessage response = client.SendAsync(request, CancellationToken.None).Result)
                    {
                        var result = response.Content.ReadAsStringAsync().Result;
                        return JsonConvert.DeserializeObject<LoginItem>(result);    // Asyncだとエラー
                    }
                }
            }
        }

        /// <summary>
        /// ログイン試行
        /// </summary>
        /// <param name="useridOrMailAddress">ユーザIDまたはメールアドレス</param>
        /// <param name="password">パスワード</param>
        /// <param name="dbname">WTLoginDB</param>
        public static async Task<ResultItem> TryLogin(string useridOrMailAddress, string password, string dbname)
        {
            var url = MainUrl + "api/trylogin";

            // These values are sent as a form-encoded POST body, so the password travels in the
            // body and not in the URL.
            var param = new Dictionary<string, string>
            {
                { "user", useridOrMailAddress },
                { "password", password },
                { "dbname", dbname },
                {"apikey", "YOUR_API_KEY" }
            };
            var req = new FormUrlEncodedContent(param);
            using (HttpClient client = new HttpClient())
            {
                using (HttpResponseMessage response = await client.PostAsync(url, req))
                {
                    var result = await response.Content.ReadAsStringAsync();
                    // The reply is parsed into ResultItem without checking the status code.
                    return JsonConvert.DeserializeObject<ResultItem>(result);
                }
            }
        }

        /// <summary>
        /// 認証IDより認証データをToshoItemで返す
        /// </summary>
        /// <param name="ninshoId">認証ID</param>
        /// <returns></returns>
        public static ToshoItem FindFromNinshoId(string ninshoId)
        {
            // The id is appended to the path as given, followed by the apikey query.
            var url = MainUrl + "api/ninsho/" + ninshoId +
                      "?apikey=YOUR_API_KEY";

            using (HttpClient client = new HttpClient())
            {
                using (HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Get, url))
                {
                    using (HttpResponseMessage response = client.SendAsync(request, CancellationToken.None).Result)
                    {
                        var result = response.Content.ReadAsStringAsync().Result;
                        return JsonConvert.DeserializeObject<ToshoItem>(result);    // Asyncだとエラー
                    }
                }
            }
        }
    }
}
