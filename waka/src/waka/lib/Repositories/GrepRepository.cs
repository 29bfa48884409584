/*
 * Queries two search functions by GET, passing the key in the x-functions-key header instead of
 * the query string, and wraps the parsed JSON list in a SearchGoiResponse. Both methods build the
 * URL from FunctionUrl plus api/ and a function name and send one request on a new client. A
 * non-success status, or a failure while reading or parsing, comes back as IsSuccess false with a
 * Message. SearchUtadaiHonbun uses the key given to the constructor, and GetUtadai uses the key
 * passed in each call.
 */
using Newtonsoft.Json;
using System;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using waka.lib.Models;

namespace waka.lib.Repositories
{
    public class GrepRepository
    {
        private string FunctionUrl { get; set; }
        private string FunctionKey { get; set; }
        private bool IsDebug { get; set; }


        public GrepRepository(string functionUrl, string functionKey, bool isDebug = false)
        {
            FunctionUrl = functionUrl;
            FunctionKey = functionKey;
            this.IsDebug = isDebug;
        }
        /// <summary>
        /// No separator is added here, so FunctionUrl must end with a slash for the result to read
        /// base/api/name.
        /// </summary>
        private string GetApiUrl(string apiName)
        {
            return FunctionUrl + "api/" + apiName;
        }
        /// <summary>
        /// 和歌本文を検索する
        /// </summary>
        /// <param name="txtlst">検索テキストリスト</param>
        /// <param name="isChild">子供フィルタ</param>
        /// <param name="skipValue">検索開始位置</param>
        /// <returns>検索結果</returns>
        public async Task<SearchGoiResponse> SearchUtadaiHonbun(string[] txtlst, bool isChild, int skipValue)
        {
            // The search texts are joined with commas and then encoded, so a comma inside a term
            // still reads as a separator. The boolean is formatted as True or False.
            var url = string.Format("{0}?text={1}&child={2}&skip={3}",
                GetApiUrl("SearchUtadaiHonbun"),
                Uri.EscapeDataString(string.Join(",", txtlst)),
                isChild,
                skipValue);

            Console.WriteLine("SearchGoiUtadai url=" + url);

            using (var client = new HttpClient())
            {
                using (var request = new HttpRequestMessage(HttpMethod.Get, url))
                {
                    request.Headers.Add("x-functions-key", FunctionKey);
                    // The send is waited on synchronously, and it sits outside the try below, so a
                    // failure while sending propagates to the caller instead of becoming a failed
                    // response.
                    using (HttpResponseMessage response = client.SendAsync(request, CancellationToken.None).Result)
                    {
                        try
                        {
                            if (response.IsSuccessStatusCode)
                            {
                                // Result is parsed from a JSON array of SearchGoiResult, and a
                                // body of JSON null gives a null Result with IsSuccess still true.
                                var result = await response.Content.ReadAsStringAsync();
                                return new SearchGoiResponse()
                                {
                                    IsSuccess = true,
                                    Result = JsonConvert.DeserializeObject<System.Collections.Generic.List<SearchGoiResult>>(result)
                                };
                            }
                            else
                            {
                                // A non-success status gives IsSuccess false, with the response's
                                // text form as Message and Result left unset.
                                return new SearchGoiResponse() { IsSuccess = false, Message = response.ToString() };
                            }
                        }
                        catch (Exception e)
                        {
                            // A read or JSON failure keeps the response text and appends the
                            // exception message to it.
                            return new SearchGoiResponse() { IsSuccess = false, Message = response.ToString() + e.Message };
                        }
                    }
                }
            }
        }
        /// <summary>
        /// 題詞和歌と題詞に紐づく和歌本文データを取得する
        /// </summary>
        /// <param name="utadai">題詞ID</param>
        /// <param name="skipValue">n番目から取得</param>
        /// <returns>和歌一首</returns>
        public async Task<SearchGoiResponse> GetUtadai(int utadai, int skipValue, string apiKey)
        {
            // The query carries only utadai and skip; for example, utadai 12 and skip 0 give
            // .../api/GetUtadai?utadai=12&skip=0.
            var url = string.Format("{0}?utadai={1}&skip={2}",
                GetApiUrl("GetUtadai"),
                utadai,
                skipValue);

            Console.WriteLine("GetUtadai url=" + url);

            using (var client = new HttpClient())
            {
                using (var request = new HttpRequestMessage(HttpMethod.Get, url))
                {
                    // Unlike the search method, this call authenticates with the apiKey argument,
                    // not the key held by the repository.
                    request.Headers.Add("x-functions-key", apiKey);
                    using (HttpResponseMessage response = client.SendAsync(request, CancellationToken.None).Result)
                    {
                        try
                        {
                            if (response.IsSuccessStatusCode)
                            {
                                var result = await response.Content.ReadAsStringAsync();
                                return new SearchGoiResponse()
                                {
                                    IsSuccess = true,
                                    Result = JsonConvert.DeserializeObject<System.Collections.Generic.List<SearchGoiResult>>(result)
                                };
                            }
                            else
                            {
                                return new SearchGoiResponse() { IsSuccess = false, Message = response.ToString() };
                            }
                        }
                        catch (Exception e)
                        {
                            return new SearchGoiResponse() { IsSuccess = false, Message = response.ToString() + e.Message };
                        }
                    }
                }
            }
        }
    }
}
