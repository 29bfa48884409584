using System.IO;
using System.Net;
using System.Text;

namespace pelvodex.kihon
{
    /// <summary>
    /// URL からテキストを取得する。postData があれば POST、なければ GET
    /// </summary>
    public class WebGetUtil
    {
        private ILogger log_;

        public WebGetUtil(ILogger log)
        {
            log_ = log;
        }
        public static HttpWebRequest CreateWebRequest(string url)
        {
            return (HttpWebRequest)WebRequest.Create(url);
        }
        /// <summary>
        /// sessID が空でなければ PHPSESSID のクッキーを付ける。失敗は記録して "" を返す
        /// </summary>
        public string getContentFromURL(string url, Encoding enc, string sessID, string postData)
        {
            try
            {
                HttpWebRequest req = CreateWebRequest(url);
                if (!string.IsNullOrEmpty(sessID))
                {
                    req.Headers[HttpRequestHeader.Cookie] = "PHPSESSID=" + sessID;
                }
                if (!string.IsNullOrEmpty(postData))
                {
                    // postData is sent as ASCII, so it must already be form-encoded. ContentLength
                    // must equal the number of bytes written below.
                    byte[] bytes = Encoding.ASCII.GetBytes(postData);
                    req.Method = "POST";
                    req.ContentType = "application/x-www-form-urlencoded";
                    req.ContentLength = bytes.Length;
                    using (Stream rq = req.GetRequestStream())
                    {
                        rq.Write(bytes, 0, bytes.Length);
                    }
                }
                using (WebResponse res = req.GetResponse())
                using (StreamReader sr = new StreamReader(res.GetResponseStream(), enc))
                {
                    return sr.ReadToEnd();
                }
            }
            catch (WebException e)
            {
                log_.err("webget", url + " " + e.Message);
                return "";
            }
        }
    }
}
