/*
 * Builds request URLs for the backing web services and runs the password, session, IP-number,
 * IP-address and code sign-ins and the logout call against them, turning each XML reply into an
 * AttrList. Every sign-in sends form data or a query string with WebClient or HttpClient, writes
 * the reply text to a new file from getTempPath through writeTextToPath, and reads it back with
 * getTextFromXMLPath or getTextFromLoginIpXMLPath. Those readers fill attrs from named elements
 * and return the text of the result element. The session ID is taken from the PHPSESSID Set-Cookie
 * header, and tryLogin replaces it with the XML sessionId when one is present. Shared settings
 * such as URLs, keys and the dev-mode flag come from WakaKankyoUtil.get(). The password, session
 * and IP-number sign-ins throw with getErrorMessage text on failure, while the IP-address and code
 * lookups return attrs for the caller to inspect.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Net;
using System.Xml;

using pelvodex.kihon;
using pelvodex.kihon.Utils;
using System.IO;
using wakalib.login.Models;
using waka.lib.Helpers;
using System.Windows.Forms;
using System.Threading.Tasks;
using System.Net.Http;

namespace waka.lib.Models
{
    public class WTLoginUtil
    {
        /// <summary>
        /// One encoding serves both the request decoding in getContentFromURL and the temp XML
        /// files written by writeTextToPath.
        /// </summary>
        public static Encoding getEnc()
        {
            return Encoding.UTF8;
        }
        public static string getTitle(string subtitle)
        {
            string version = "2026.2";
            // The subtitle comes first and the fixed suffix with the version in parentheses
            // follows, so getTitle("X") starts with "X" and ends with "(2026.2)-".
            return subtitle + string.Format(" -日本文学Web図書館({0})-", version);
        }
        public static string getTargetApiUrl(string mainurl)
        {
            // No separator check is made, so "h" becomes "h/api/", and an argument already ending
            // in "/" gives a doubled slash.
            return string.Format("{0}/api/", mainurl);
        }
        public static bool downloadImage(string url, WTLogin.AppType appType, string fname, string outpath)
        {
            // The url must end with a separator because "image/" is appended directly, so "h/"
            // with app type A and file "a.png" gives "h/image/A/a.png".
            string imgurl = url + "image/" + appType.ToString() + "/" + fname;
            // Removing an old file first means a failed download leaves no stale image behind. The
            // method returns true whenever DownloadFile does not throw, and download errors
            // propagate to the caller.
            if (File.Exists(outpath))
                File.Delete(outpath);

            using (WebClient wc = new WebClient())
            {
                wc.DownloadFile(imgurl, outpath);
            }
            return true;
        }
        public static string GetKokuTreeUri(string fileName)
        {
            // The function URL and key both come from the shared environment object, so they
            // change together when the settings change.
            WakaKankyo env = WakaKankyoUtil.get();

            string mainURL = env.FunctionUrl;
            // 関数キーを設定から取得する
            string code = env.FunctionKey;

            // 国語ツリーを取得するためのリクエストURLを作成
            // - mainURL: 関数アプリのURL
            // - code: Azure Functions呼び出し認証キー
            // - fileName: 取得対象のファイル名（小文字で指定）
            return mainURL + "GetKokuTree?code=" + code + "&fileName=" + fileName.ToLower();
        }

        public static string getHanreiPHP(WTLogin.AppType appType)
        {
            WakaKankyo kankyo = WakaKankyoUtil.get();
            
            // TargetURL must end with a separator, because "gethanrei.php" is appended to it
            // directly.
            return string.Format("{0}gethanrei.php?type={1}&hbndir={2}"
                , WakaKankyoUtil.get().TargetURL
                , appType.ToString()
                , kankyo.HbnDir);
        }
        /// <summary>
        /// Streams the file at xmlpath and copies every attribute of a result element, plus the
        /// text of sessionId, dbname, appTable, jitenv2 and errcode elements, into attrs. It
        /// returns the result text. Any read or parse error is only logged, so a broken file yields
        /// whatever was collected before the error, and "" if no result element was reached. If
        /// result appears twice, the last one sets the return value.
        /// </summary>
        private string getTextFromXMLPath(String xmlpath, ref AttrList attrs)
        {
            XmlTextReader r = null;
            string rettext = "";
            try
            {
                r = new XmlTextReader(xmlpath);
                // With no resolver, external resources that the document references are not
                // loaded.
                r.XmlResolver = null;
                while (r.Read())
                {
                    if (r.NodeType == XmlNodeType.Element
                        && r.Name == "result")
                    {
                        // 属性を取得する
                        for (int i = 0; i < r.AttributeCount; ++i)
                        {
                            r.MoveToAttribute(i);
                            attrs.add(r.Name, r.Value);
                        }
                        rettext = r.ReadString();
                        // Line breaks are stripped so that a reply like "ok" followed by a newline
                        // still matches the exact "ok" or "true" comparisons made by the callers.
                        rettext = rettext.Replace("\r", "").Replace("\n", "");
                    }
                    else if (r.NodeType == XmlNodeType.Element
                        && r.Name == "sessionId")
                    {
                        // アプリ開始成功:sessionId
                        string sessionId = r.ReadString();
                        attrs.add("sessionId", sessionId);
                    }
                    else if (r.NodeType == XmlNodeType.Element
                        && r.Name == "dbname")
                    {
                        string dbname = r.ReadString();
                        attrs.add("dbname", dbname);
                    }
                    else if (r.NodeType == XmlNodeType.Element
                        && r.Name == "appTable")
                    {
                        string appTable = r.ReadString();
                        attrs.add("appTable", appTable);
                    }
                    else if (r.NodeType == XmlNodeType.Element
                        && r.Name == "jitenv2")
                    {
                        string jitenv2 = r.ReadString();
                        attrs.add("jitenv2", jitenv2);
                    }
                    else if (r.NodeType == XmlNodeType.Element
                        && r.Name == "errcode")
                    {
                        string errcode = r.ReadString();
                        attrs.add("errcode", errcode);
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.AddLog("LOGINUTL XLMPATH error: " + ex.Message);
            }
            finally
            {
                if (r != null)
                    r.Close();
            }
            r = null;
            GC.Collect();

            return rettext;
        }
        public string getContentFromURL(string url, string sessID, string postData )
        {
            // The call is delegated to WebGetUtil with the shared log and the UTF-8 encoding from
            // getEnc.
            WebGetUtil wgu = new WebGetUtil(WakaKankyoUtil.get().Log);
            return wgu.getContentFromURL(url, getEnc(), sessID, postData);
        }

        public WTContentList getContentListFromURLGet(string url, string sessID)
        {
            // The empty body is still sent as a POST, because GetStreamFromURL always posts.
            return getContentListFromURL(url, sessID, "");
        }

        /// <summary>
        /// Sends postData as a form-encoded POST and returns the raw response stream, which the
        /// caller must close. A WebException yields null. The body is encoded as ASCII, so postData
        /// must already be URL-encoded.
        /// </summary>
        public Stream GetStreamFromURL(string url, string sessID, string postData)
        {
            Encoding enc = getEnc();
            try
            {
                byte[] bytes = Encoding.ASCII.GetBytes(postData);
                HttpWebRequest objWReq = WebGetUtil.CreateWebRequest(url);

                objWReq.Method = "POST";
                objWReq.ContentType = "application/x-www-form-urlencoded";
                objWReq.ContentLength = bytes.Length;

                // sessID must not be null; an empty string means no session cookie is attached.
                if (sessID.Length > 0)
                {
                    string sessData = "PHPSESSID=" + sessID;
                    objWReq.Headers[HttpRequestHeader.Cookie] = sessData;
                }

                // The body has to be written and its stream closed before GetResponse, or the
                // request would not be complete.
                Stream rqStream = objWReq.GetRequestStream();
                rqStream.Write(bytes, 0, bytes.Length);
                rqStream.Close();

                HttpWebResponse rs = (HttpWebResponse)objWReq.GetResponse();

                return rs.GetResponseStream();
            }
            catch (WebException)
            {

            }
            return null;
        } 
        /// <summary>
        /// Attributes of the root waka element become list-level values, and each item element
        /// becomes a WTContent with its attributes and its text stored under "text". Items are
        /// de-duplicated by id, keeping the first one: ids 1, 2, 1 give two entries. Any exception
        /// is written to the console and the partly filled list is returned.
        /// </summary>
        private WTContentList getContentListFromURL(string url, string sessID, string postData)
        {
            WTContentList rslt = new WTContentList();

            XmlTextReader r = null;

            Dictionary<string, bool> mapContents = new Dictionary<string, bool>();

            try
            {
                r = new XmlTextReader(GetStreamFromURL( url, sessID, postData));
                r.XmlResolver = null;

                while (r.Read())
                {
                    if (r.NodeType == XmlNodeType.Element
                        && r.Name == "waka")
                    {
                        // 属性を取得する
                        for (int i = 0; i < r.AttributeCount; ++i)
                        {
                            r.MoveToAttribute(i);
                            rslt[r.Name] = r.Value;
                        }
                    }

                    if (r.NodeType == XmlNodeType.Element
                        && r.Name == "item")
                    {
                        WTContent content = new WTContent();
                        for (int i = 0; i < r.AttributeCount; ++i)
                        {
                            r.MoveToAttribute(i);
                            content[r.Name] = r.Value;
                        }
                        string str = r.ReadString();
                        if (str != null)
                        {
                            content["text"] = str;
                        }

                        if (!mapContents.ContainsKey(content["id"]))
                        {
                            rslt.Add(content);
                            mapContents.Add(content["id"], true);
                        }
                        // 属性ノードから要素ノードへ戻します
                        r.MoveToElement();
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("KSWebUtil getContentListFromURL err msg={0} url={1}", ex.Message, url, url);
            }
            finally
            {
                if (r != null)
                    r.Close();
            }
            return rslt;
        }

        /// <summary>
        /// Walks the response headers and, for each Set-Cookie value, splits on '='. When the first
        /// token is PHPSESSID, the second token is kept up to its first ';', so a second token
        /// "abc; path" gives "abc". Only a ';' after position 0 is cut. The result is "" when no
        /// such cookie exists.
        /// </summary>
        private static string getSessidFromResponse(System.Net.WebClient wc)
        {
            string sessID = "";

            System.Net.WebHeaderCollection hc = wc.ResponseHeaders;

            for (int i = 0; i < hc.Count; ++i)
            {
                if (hc.GetKey(i) == "Set-Cookie")
                {
                    foreach (string str in hc.GetValues(i))
                    {
                        Tokens tkn = new Tokens(str, new char[] { '=' });
                        string key = tkn[0];
                        string sess = tkn[1];
                        if (key == "PHPSESSID")
                        {
                            sessID = sess;
                            int idx = sessID.IndexOf(';');
                            if (idx > 0)
                                sessID = sessID.Substring(0, idx);
                            break;
                        }
                    }
                }
            }

            return sessID;
        }

        /// <summary>
        /// Maps a server error code to a fixed message and always appends the code. For example,
        /// -42 gives the concurrent-licence message followed by "(ERRCODE=-42)", while an unlisted
        /// code such as 5, or the fallback 0, gives only "(ERRCODE=5)" or "(ERRCODE=0)".
        /// </summary>
        private string getErrorMessage(int errcode)
        {
            string mes = "";

            switch (errcode)
            {
                case -1:
                    mes = "ＩＤ、パスワードが違っています";
                    break;
                case -3:
                    mes = "登録されていないIPアドレスです";
                    break;
                case -7:
                    mes = "認証コードが異なります";
                    break;

                case -43:
                case -42:
                case -41:
                    mes = "同時アクセスのライセンス数が超過しています。\nしばらくしてから再度ログインしてください。";
                    break;
            }
            mes += string.Format("(ERRCODE={0})", errcode);

            return mes;
        }

        /// <summary>
        /// Re-logs in with an existing session by posting dbname, sessid and the version text. It
        /// stores the new PHPSESSID cookie in resSessID and requires the result text "ok". It
        /// either returns true or throws. The catch rethrows a plain Exception carrying only the
        /// message, so callers cannot tell an HTTP failure from a rejected login by type.
        /// </summary>
        public bool tryLoginSessID(string url, string dbname, string sessID, ref string resSessID, ref AttrList attrs)
        {
            bool rslt = false;
            try
            {
                WakaKankyo kankyo = WakaKankyoUtil.get();

                System.Net.WebClient wc = new System.Net.WebClient();
                wc.Headers.Add("Content-Type", "application/x-www-form-urlencoded");
                string postdata = string.Format("dbname={0}&sessid={1}"
                    , dbname, sessID);

                postdata += "&ver=" + GetLogVersionText();
                string res = wc.UploadString(url, postdata);

                // The cookie has to be read before Dispose, because the headers belong to this
                // client instance.
                resSessID = getSessidFromResponse(wc);
                wc.Dispose();

                // XMLパスの取得
                string xmlpath = getTempPath();
                writeTextToPath(res, xmlpath);

                // The reply is parsed from the temp file that was just written, not from the res
                // string directly.
                string resText = getTextFromXMLPath(xmlpath, ref attrs);

                string overlic = attrs.findValue("overlic");

                if (resText != "ok")
                {
                    // A missing or non-numeric errcode falls back to 0 through the second argument
                    // of toInt.
                    int errcode = ConvUtil.toInt(attrs["errcode"], 0);
                    throw new Exception(getErrorMessage(errcode));
                }
                rslt = true;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }

            return rslt;
        }
        /// <summary>
        /// Logs in with only dbname and the version text; the server decides by the caller's
        /// address. The session ID comes from the response cookie. Success requires the result text
        /// "ok", and any other result throws with the getErrorMessage text.
        /// </summary>
        public bool tryLoginIP(string url, string dbname, ref string sessID, ref bool bOverLicence , ref AttrList attrs)
        {
            WakaKankyo kankyo = WakaKankyoUtil.get();

            System.Net.WebClient wc = new System.Net.WebClient();
            wc.Headers.Add("Content-Type", "application/x-www-form-urlencoded");
            string postdata = string.Format("dbname={0}", dbname);

            postdata += "&ver=" + GetLogVersionText();
            string res = wc.UploadString(url, postdata);
            sessID = getSessidFromResponse(wc);
            wc.Dispose();

            // XMLパスの取得
            string xmlpath = getTempPath();
            writeTextToPath(res, xmlpath);

            string resText = getTextFromXMLPath(xmlpath, ref attrs);
            Console.WriteLine("FORMLOGIN TRYLOGINIP 3 getTextFromXNL RES={0}", resText);

            string overlic = attrs.findValue("overlic");

            // bOverLicence is set from the overlic attribute of the result element before the
            // success check, so it is set even on a failed login. It is never reset to false, so
            // the caller must initialise it.
            if (overlic == "true")
            {
                bOverLicence = true;
            }
            if (resText != "ok")
            {
                int errcode = ConvUtil.toInt(attrs["errcode"], 0);
                throw new Exception(getErrorMessage(errcode));
            }
            return true;
        }
        public static string GetLogVersionText()
        {
            WakaKankyo env = WakaKankyoUtil.get();
            // Produces two fixed version numbers joined by '-', then "PC=" with the environment's
            // RandomID and "OS=" with the OS version. The text is sent unescaped in every login
            // body.
            return string.Format("{0}-{1} PC={2} OS={3}"
                , "6.1.12"
                , "5.1.12"
                , env.RandomID
                , WTLogin.GetOSVersion()
            );
        }
        /// <summary>
        /// This is the HttpClient counterpart of tryLogin. Success also requires the result text
        /// "true", but it returns only the cookie session ID and skips the XML sessionId override.
        /// Because async methods cannot take ref parameters, attrs is filled in place through its
        /// reference.
        /// </summary>
        public async Task<string> tryLoginAsync(string url, string dbname, string user, string pass, WTLogin.LOGINTYPE loginType, AttrList attrs, string zip = "")
        {
            WakaKankyo kankyo = WakaKankyoUtil.get();
            // Each '&' in the password is replaced with five underscores, because a raw '&' would
            // end the password field in the form body.
            string passEncode = pass.Replace("&", "_____");
            // バージョン情報を含める
            string postdata = "username=" + user + "&password=" + passEncode + "&appType=" + dbname + "&ver=" + GetLogVersionText();

            if (!string.IsNullOrEmpty(zip))
            {
                postdata += "&zip=" + zip;
            }

            // The key is chosen by the URL prefix, so the test host gets the dev key. It is
            // appended with '?', so the url must not already carry a query string.
            string code = url.StartsWith("https://login-test.example")
                ? "YOUR_DEV_FUNCTION_KEY"
                : "YOUR_FUNCTION_KEY";

            url += $"?code={code}";

            // The dev flag is appended after the key, so the '?' added above must come first.
            if (kankyo.IsDevMode)
            {
                url += "&dev=1";
            }

            using (var client = new HttpClient())
            {
                // User-Agent を追加
                client.DefaultRequestHeaders.Add("User-Agent", "Other");

                using (var content = new StringContent(postdata, System.Text.Encoding.UTF8, "application/x-www-form-urlencoded"))
                using (var response = await client.PostAsync(url, content))
                {
                    string res = await response.Content.ReadAsStringAsync();
                    LogHelper.AddLog("LOGINUTL TRYLOGIN result: " + res);

                    var sessID = ExtractSessionIdFromResponse(response);

                    string xmlpath = getTempPath();

                    writeTextToPath(res, xmlpath);

                    Console.WriteLine("trylogin path=" + xmlpath);

                    // attrs is a by-value parameter here, so the ref only aliases the local copy
                    // of the reference, and the caller's list still receives the entries.
                    string resText = getTextFromXMLPath(xmlpath, ref attrs);
                    if (resText != "true")
                    {
                        int errcode = ConvUtil.toInt(attrs["errcode"], 0);
                        throw new Exception(getErrorMessage(errcode));
                    }
                    return sessID;
                }
            }
        }

        /// <summary>
        /// レスポンスからセッションIDを抽出
        /// </summary>
        private static string ExtractSessionIdFromResponse(HttpResponseMessage response)
        {
            // Returns the value after the first "PHPSESSID=" found in any Set-Cookie header, up to
            // the next ';' or the end of the string. "PHPSESSID=xyz; path=/" gives "xyz", and the
            // result is "" when no such header exists.
            if (response.Headers.TryGetValues("Set-Cookie", out var cookies))
            {
                foreach (var cookie in cookies)
                {
                    if (cookie.Contains("PHPSESSID="))
                    {
                        var sessionIdStart = cookie.IndexOf("PHPSESSID=") + "PHPSESSID=".Length;
                        var sessionIdEnd = cookie.IndexOf(";", sessionIdStart);
                        if (sessionIdEnd == -1) sessionIdEnd = cookie.Length;

                        return cookie.Substring(sessionIdStart, sessionIdEnd - sessionIdStart);
                    }
                }
            }
            return string.Empty;
        }
        /// <summary>
        /// Performs a synchronous form login that logs each stage. Success requires the result text
        /// "true", and any other result throws. The session ID comes from the cookie, but a
        /// non-empty sessionId element in the XML replaces it.
        /// </summary>
        public string tryLogin(string url, string dbname, string user, string pass, WTLogin.LOGINTYPE loginType, ref AttrList attrs, string zip = "")
        {
            WakaKankyo kankyo = WakaKankyoUtil.get();
            string passEncode = pass.Replace("&", "_____");
            string postdata = "username=" + user + "&password=" + passEncode + "&appType=" + dbname + "&ver=" + GetLogVersionText();

            if (!string.IsNullOrEmpty(zip))
            {
                postdata += "&zip=" + zip;
            }

            // URLにより本番・開発の関数キーを切り替える
            string code = url.StartsWith("https://login-test.example")
                ? "YOUR_DEV_FUNCTION_KEY"
                : "YOUR_FUNCTION_KEY";
            
            url += $"?code={code}";

            if (kankyo.IsDevMode)
            {
                url += "&dev=1";
            }

            // Replacing the key with "***" keeps the function key out of the log.
            LogHelper.AddLog($"[{DateTime.Now:HH:mm:ss}] LOGINXML START url={url.Replace(code, "***")} dbname={dbname} user={user} loginType={loginType}");

            // WebClientを使用して、application/x-www-form-urlencodedでPOST
            System.Net.WebClient wc = new System.Net.WebClient();
            wc.Headers.Add("Content-Type", "application/x-www-form-urlencoded");
            // The single-string "name: value" form of Headers.Add is used here, while the other
            // methods pass the name and value separately.
            wc.Headers.Add("User-Agent: Other");

            string res = wc.UploadString(url, postdata);
            LogHelper.AddLog($"[{DateTime.Now:HH:mm:ss}] LOGINXML RESPONSE: {res}");

            string sessID = getSessidFromResponse(wc);
            LogHelper.AddLog($"[{DateTime.Now:HH:mm:ss}] LOGINXML sessID(header)={sessID}");
            
            wc.Dispose();

            // XMLパスの取得
            string xmlpath = getTempPath();
            writeTextToPath(res, xmlpath);
            LogHelper.AddLog($"[{DateTime.Now:HH:mm:ss}] LOGINXML xmlpath={xmlpath}");

            string resText = getTextFromXMLPath(xmlpath, ref attrs);
            // Logging this line reads four attrs keys, including any that the reply did not
            // contain.
            LogHelper.AddLog($"[{DateTime.Now:HH:mm:ss}] LOGINXML resText={resText} sessionId={attrs["sessionId"]} dbname={attrs["dbname"]} appTable={attrs["appTable"]} errcode={attrs["errcode"]}");

            if (resText != "true")
            {
                int errcode = ConvUtil.toInt(attrs["errcode"], 0);
                string errMsg = getErrorMessage(errcode);
                LogHelper.AddLog($"[{DateTime.Now:HH:mm:ss}] LOGINXML ERROR errcode={errcode} errmsg={errMsg}");
                throw new Exception(errMsg);
            }

            // XMLにsessionIdがあればそちらを使用する
            if (!string.IsNullOrEmpty(attrs["sessionId"]))
            {
                sessID = attrs["sessionId"];
            }

            LogHelper.AddLog($"[{DateTime.Now:HH:mm:ss}] LOGINXML SUCCESS sessID={sessID}");

            return sessID;
        }

        /// <summary>
        /// Asks the server, by GET, which library matches the caller's address. appType, zip and
        /// the dev flag are added only when set. No exception is raised for a failed result; the
        /// result text is only logged, so callers must inspect errcode or the other entries in the
        /// returned list.
        /// </summary>
        public AttrList tryLoginIpAddress(string url, string appType = "", string zip = "")
        {
            WakaKankyo kankyo = WakaKankyoUtil.get();

            // URLにより本番・開発の関数キーを切り替える
            string code = url.StartsWith("https://login-test.example")
                ? "YOUR_DEV_FUNCTION_KEY"
                : "YOUR_FUNCTION_KEY";

            url += $"?code={code}";

            if (!string.IsNullOrEmpty(appType))
            {
                url += "&appType=" + appType;
            }
            
            if (!string.IsNullOrEmpty(zip))
            {
                url += "&zip=" + zip;
            }

            if (kankyo.IsDevMode)
            {
                url += "&dev=1";
            }

            LogHelper.AddLog($"[{DateTime.Now:HH:mm:ss}] LOGINIP START url={url.Replace(code, "***")}");

            System.Net.WebClient wc = new System.Net.WebClient();
            wc.Headers.Add("User-Agent", "Other");

            // HTTP errors from DownloadString are not caught here and propagate to the caller.
            string res = wc.DownloadString(url);

            LogHelper.AddLog($"[{DateTime.Now:HH:mm:ss}] LOGINIP RESPONSE: {res}");

            wc.Dispose();

            // XMLパスの取得
            string xmlpath = getTempPath();
            writeTextToPath(res, xmlpath);

            // A fresh list is used for each call, so entries from earlier lookups are never mixed
            // in.
            var attrs = new AttrList();
            string resText = getTextFromLoginIpXMLPath(xmlpath, ref attrs);

            LogHelper.AddLog($"[{DateTime.Now:HH:mm:ss}] LOGINIP resText={resText} errcode={attrs["errcode"]} appTable={attrs["appTable"]} sessionId={attrs["sessionId"]}");

            return attrs;
        }

        public AttrList tryLoginNinshoCode(string url, string ninshoCode, string appType, string zip = "")
        {
            WakaKankyo kankyo = WakaKankyoUtil.get();

            // URLにより本番・開発の関数キーを切り替える
            string code = url.StartsWith("https://login-test.example")
                ? "YOUR_DEV_FUNCTION_KEY"
                : "YOUR_FUNCTION_KEY";

            // The code, appType and key all travel in the query string, and the request is sent as
            // a GET.
            string postUrl = $"{url}?ninshoCode={ninshoCode}&appType={appType}&code={code}";
            
            if (!string.IsNullOrEmpty(zip))
            {
                postUrl += "&zip=" + zip;
            }

            if (kankyo.IsDevMode)
            {
                postUrl += "&dev=1";
            }

            LogHelper.AddLog($"[{DateTime.Now:HH:mm:ss}] NINSHO START url={postUrl.Replace(code, "***")}");

            System.Net.WebClient wc = new System.Net.WebClient();
            wc.Headers.Add("User-Agent", "Other");

            string res = wc.DownloadString(postUrl);
            wc.Dispose();

            LogHelper.AddLog($"[{DateTime.Now:HH:mm:ss}] NINSHO RESPONSE: {res}");

            // XMLパスの取得
            string xmlpath = getTempPath();
            writeTextToPath(res, xmlpath);

            var responseAttrs = new AttrList();
            string resText = getTextFromLoginIpXMLPath(xmlpath, ref responseAttrs);

            // Unlike tryLoginIpAddress, the result text is copied into the list under "result" so
            // the caller can read it. It is skipped when empty.
            if (!string.IsNullOrEmpty(resText))
            {
                responseAttrs.add("result", resText);
            }

            LogHelper.AddLog($"[{DateTime.Now:HH:mm:ss}] NINSHO resText={resText} errcode={responseAttrs["errcode"]} sessionId={responseAttrs["sessionId"]}");

            return responseAttrs;
        }

        /// <summary>
        /// Collects the listed elements into attrs and returns the result text. Unlike
        /// getTextFromXMLPath, it copies no result attributes and keeps line breaks in the result
        /// text. Each app element becomes "appStatus.&lt;type&gt;", and a missing available
        /// attribute counts as "true": an app of type X with no available gives appStatus.X =
        /// "true". An app element without a type is ignored, and parse errors are only logged.
        /// </summary>
        private string getTextFromLoginIpXMLPath(String xmlpath, ref AttrList attrs)
        {
            XmlTextReader r = null;
            string rettext = "";
            try
            {
                r = new XmlTextReader(xmlpath);
                r.XmlResolver = null;

                while (r.Read())
                {
                    if (r.NodeType == XmlNodeType.Element)
                    {
                        switch (r.Name)
                        {
                            case "result":
                                rettext = r.ReadString();
                                break;
                            case "errcode":
                                attrs.add("errcode", r.ReadString());
                                break;
                            case "sessionId":
                                attrs.add("sessionId", r.ReadString());
                                break;
                            case "ipAddress":
                                attrs.add("ipAddress", r.ReadString());
                                break;
                            case "toshoId":
                                attrs.add("toshoId", r.ReadString());
                                break;
                            case "toshoName":
                                attrs.add("toshoName", r.ReadString());
                                break;
                            case "appTable":
                                attrs.add("appTable", r.ReadString());
                                break;
                            case "jitenv2":
                                attrs.add("jitenv2", r.ReadString());
                                break;
                            case "app":
                                string type = r.GetAttribute("type");
                                string available = r.GetAttribute("available");
                                if (!string.IsNullOrEmpty(type))
                                {
                                    attrs.add($"appStatus.{type}", available ?? "true");
                                }
                                break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.AddLog("LOGINIP XMLPATH error: " + ex.Message);
            }
            finally
            {
                if (r != null)
                    r.Close();
            }

            return rettext;
        }

        /// <summary>
        /// Sends the session ID in the query string with an empty POST body. Every error is caught
        /// and logged, so logout never throws, and the server reply is only logged.
        /// </summary>
        public void logout(string url, string sessID, string zip = "")
        {
            try
            {
                WakaKankyo kankyo = WakaKankyoUtil.get();

                // URLにより本番・開発の関数キーを切り替える
                string code = url.StartsWith("https://login-test.example")
                    ? "YOUR_DEV_FUNCTION_KEY"
                    : "YOUR_FUNCTION_KEY";

                string postUrl = url + $"?sessionId={sessID}&code={code}";
                
                if (!string.IsNullOrEmpty(zip))
                {
                    postUrl += "&zip=" + zip;
                }

                if (kankyo.IsDevMode)
                {
                    postUrl += "&dev=1";
                }

                LogHelper.AddLog($"[{DateTime.Now:HH:mm:ss}] LOGOUT START url={postUrl.Replace(code, "***")}");

                using (System.Net.WebClient wc = new System.Net.WebClient())
                {
                    wc.Headers.Add("User-Agent", "Other");

                    // ボディは空でUploadString
                    string res = wc.UploadString(postUrl, "");
                
                    LogHelper.AddLog($"[{DateTime.Now:HH:mm:ss}] LOGOUT RESPONSE: {res}");
                }
            }
            catch (Exception ex)
            {
                LogHelper.AddLog($"[{DateTime.Now:HH:mm:ss}] LOGOUT ERROR: {ex.Message}");
            }
        }

        public static void writeTextToPath(string resXML, string xmlpath)
        {
            Encoding enc = WTLoginUtil.getEnc();
            // Passing false means any existing file at xmlpath is overwritten rather than appended
            // to.
            using (StreamWriter sw = new StreamWriter(xmlpath, false, enc))
            {
                sw.Write(resXML);
            }
        }
        public static string getTempPath()
        {
            // GetTempFileName creates an empty file in the system temp folder, which is deleted at
            // once. Only its name is reused, under the "kj" folder.
            string path = Path.GetTempFileName();
            File.Delete(path);


            // The "kj" name is appended directly, so getTempDir must end with a separator; a temp
            // dir of "C:\T\" gives paths like "C:\T\kj\" followed by the temp file name.
            string tempdir = FileUtil.getTempDir() + "kj";
            if (!Directory.Exists(tempdir))
            {
                Directory.CreateDirectory(tempdir);
            }
            tempdir = tempdir + @"\" + Path.GetFileName(path);
            // Each path is registered with the environment object before it is returned to the
            // login methods.
            WakaKankyoUtil.get().addTempPath(tempdir);
            return tempdir;
        }
    }
}
