// WakaStubServer: a replacement server for the product's API functions (Azure Functions), PHP pages,
// sign-in service, settings host and image/glyph hosts, for running and testing the client on this
// machine. Every answer is computed from the small data set in stubs/data (StubData.cs).
//
// Start (from the repository root):
//   dotnet build stubs/WakaStubServer.csproj
//   MONO_IOMAP=all mono stubs/bin/Debug/net48/WakaStubServer.exe [dataDir]
//   (dataDir defaults to the "data" folder copied beside the exe; Ctrl+C or kill <pid> stops it)
// It listens on http://127.0.0.1:7071/ and http://localhost:7071/. Settings that point the client here:
//   WakaKankyo.FunctionUrl = http://localhost:7071/api/   (Constant.ApiLocalhostUrl; any FunctionKey)
//   WakaKankyo.MainURL     = http://localhost:7071        (TargetURL = MainURL/<subdir>/ for the PHP pages
//                            and image/<app>/<name>.bmp, LogoutURL = MainURL/api/Logout, meigetu/image/..)
//   ini "loginurl"         = http://localhost:7071/api/Login
//   the hosts of WakaKankyo.MemberURL, StorageURL and GaijiURL (ini memberurl, storageurl, gaijiurl) answer
//   under the same paths here: api/{user,mail,ninsho}/<x>, api/trylogin, prog/settings.ini, webtosho-gaiji/<name>.
// Routing is on the last path segment (so /api/api/X, //x.php and /webwaka3v4/x.php all work); the key
// may come as code= or x-functions-key and any key is accepted.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Web;
using Newtonsoft.Json;

namespace WakaStubServer
{
    /// <summary>One request: path segments, query pairs (raw values kept for the yomiN lists) and form body.</summary>
    class Req
    {
        public HttpListenerContext Ctx;
        public List<string> Segs = new List<string>();
        public List<KeyValuePair<string, string>> Query;
        public List<KeyValuePair<string, string>> Form = new List<KeyValuePair<string, string>>();
        public string BodyText = "";

        public Req(HttpListenerContext ctx)
        {
            Ctx = ctx;
            string raw = ctx.Request.RawUrl ?? "/";
            int scheme = raw.IndexOf("://");
            if (scheme >= 0)
            {
                int slash = raw.IndexOf('/', scheme + 3);
                raw = slash < 0 ? "/" : raw.Substring(slash);
            }
            int q = raw.IndexOf('?');
            string path = q < 0 ? raw : raw.Substring(0, q);
            Query = Pairs(q < 0 ? "" : raw.Substring(q + 1));
            foreach (string s in path.Split('/'))
                if (s.Length > 0) Segs.Add(HttpUtility.UrlDecode(s, Encoding.UTF8));
            if (ctx.Request.HasEntityBody)
            {
                byte[] body;
                using (var ms = new MemoryStream()) { ctx.Request.InputStream.CopyTo(ms); body = ms.ToArray(); }
                BodyText = DecodeBody(body);
                Form = Pairs(BodyText);
            }
        }

        /// <summary>Splits a=b&amp;c=d on '&amp;' and the first '='; empty segments are ignored, values stay raw.</summary>
        public static List<KeyValuePair<string, string>> Pairs(string s)
        {
            var list = new List<KeyValuePair<string, string>>();
            foreach (string seg in s.Split('&'))
            {
                if (seg.Length == 0) continue;
                int eq = seg.IndexOf('=');
                string key = HttpUtility.UrlDecode(eq < 0 ? seg : seg.Substring(0, eq), Encoding.UTF8);
                list.Add(new KeyValuePair<string, string>(key, eq < 0 ? "" : seg.Substring(eq + 1)));
            }
            return list;
        }

        /// <summary>UTF-8 when the bytes are valid UTF-8, otherwise Shift_JIS (WebClient's default on Japanese Windows).</summary>
        static string DecodeBody(byte[] b)
        {
            try { return new UTF8Encoding(false, true).GetString(b); }
            catch (ArgumentException) { return Encoding.GetEncoding(932).GetString(b); }
        }

        public static string Dec(string raw) { return raw == null ? null : HttpUtility.UrlDecode(raw, Encoding.UTF8); }

        /// <summary>First raw value of a query parameter (case-insensitive name), or null.</summary>
        public string QRaw(string key)
        {
            foreach (var kv in Query) if (string.Equals(kv.Key, key, StringComparison.OrdinalIgnoreCase)) return kv.Value;
            return null;
        }
        public string Q(string key) { return Dec(QRaw(key)); }
        public bool Has(string key) { return QRaw(key) != null; }

        /// <summary>Form value as sent (not decoded), for the login bodies that the client writes unencoded.</summary>
        public string FRaw(string key)
        {
            foreach (var kv in Form) if (string.Equals(kv.Key, key, StringComparison.OrdinalIgnoreCase)) return kv.Value;
            return null;
        }
        public string F(string key) { return Dec(FRaw(key)); }
        /// <summary>Query value, else form value (decoded).</summary>
        public string QF(string key) { return Q(key) ?? F(key); }

        public string Cookie(string name)
        {
            string h = Ctx.Request.Headers["Cookie"];
            if (h == null) return null;
            foreach (string part in h.Split(';'))
            {
                int eq = part.IndexOf('=');
                if (eq > 0 && part.Substring(0, eq).Trim() == name) return part.Substring(eq + 1).Trim();
            }
            return null;
        }
    }

    class Program
    {
        static StubData D;
        /// <summary>Live sign-in sessions: PHPSESSID → (user, dbname).</summary>
        static readonly Dictionary<string, KeyValuePair<string, string>> Sessions = new Dictionary<string, KeyValuePair<string, string>>();
        /// <summary>Login types that stand for the paid product; this stand-in never grants them.</summary>
        static readonly string[] PaidTypes = { "wakarengahaikai", "LOGINTYPE_CHARGE", "SEIHIN" };

        static int Main(string[] args)
        {
            string dir = args.Length > 0 ? args[0] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data");
            D = StubData.Load(dir);
            var listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:7071/");
            listener.Prefixes.Add("http://localhost:7071/");
            listener.Start();
            Console.WriteLine("WakaStubServer listening on http://localhost:7071/ (data: {0})", Path.GetFullPath(dir));
            while (listener.IsListening)
            {
                HttpListenerContext ctx = listener.GetContext();
                ThreadPool.QueueUserWorkItem(_ => Handle(ctx));
            }
            return 0;
        }

        static void Handle(HttpListenerContext ctx)
        {
            try
            {
                var r = new Req(ctx);
                Route(r);
            }
            catch (Exception ex)
            {
                Console.WriteLine("ERROR {0}: {1}", ctx.Request.RawUrl, ex);
                try { Send(ctx, 500, "text/plain; charset=utf-8", Encoding.UTF8.GetBytes(ex.Message)); } catch { }
            }
        }

        static void Route(Req r)
        {
            var s = r.Segs;
            string last = s.Count > 0 ? s[s.Count - 1] : "";
            int i = s.LastIndexOf("meigetu");
            if (i >= 0 && s.Count == i + 4 && s[i + 1] == "image") { MeigetuImage(r, s[i + 2], s[i + 3]); return; }
            i = s.LastIndexOf("webtosho-gaiji");
            if (i >= 0 && s.Count == i + 2) { Image(r, D.GlyphNames.Contains(last), last, 64, 64); return; }
            i = s.LastIndexOf("image");
            if (i >= 0 && s.Count == i + 3 && last.EndsWith(".bmp", StringComparison.OrdinalIgnoreCase))
            {
                HashSet<string> names;
                Image(r, D.FigureNames.TryGetValue(s[i + 1], out names) && names.Contains(last), last, 300, 200);
                return;
            }
            if (s.Count >= 2)
            {
                switch (s[s.Count - 2].ToLowerInvariant())
                {
                    case "user": Json(r, FindMember(last, false)); return;
                    case "mail": Json(r, FindMember(last, true)); return;
                    case "ninsho": Json(r, new { isFound = false }); return;   // 機関認証は常に不可
                }
            }
            switch (last.ToLowerInvariant())
            {
                case "getkashu": Json(r, D.GetKashu(r)); return;
                case "findkashu": Json(r, D.FindKashu(r.Q("appType"), r.Q("fileName"))); return;
                case "findlinkkashu": Json(r, D.FindLinkKashu(r.Q("linkid"))); return;
                case "gethonbun": Json(r, D.GetHonbun(r.Q("appType"), r.Q("fileName"))); return;
                case "getutalist": Json(r, D.GetUtaList(r.QF("utaid"))); return;
                case "findsakusha": Json(r, D.FindSakusha(r.Q("sakusha"))); return;
                case "findyomi": Xml(r, D.FindYomi(r, r.Q("searchType"))); return;
                case "countyomi": Xml(r, D.CountYomi(r, r.Q("searchType"))); return;
                case "getutalistfromkashu": Xml(r, D.GetUtaListFromKashu(r.Q("kashuId"), r.Q("utaBango"))); return;
                case "gethbnlist": Xml(r, D.HbnList(r.QF("utaid"), false)); return;
                case "getkokutree": TextFile(r, Path.Combine(D.Dir, "tree"), r.Q("fileName"), "text/plain"); return;
                case "settings.ini": TextFile(r, D.Dir, "settings.ini", "text/plain"); return;
                case "gethanrei.php": TextFile(r, Path.Combine(D.Dir, "hanrei"), (r.Q("type") ?? "") + ".xml", "application/xml"); return;
                case "getkumi.php": if (HasSession(r)) Xml(r, D.HbnList(r.F("utaid") ?? r.Q("utaid"), true)); return;
                case "count_renku.php": if (HasSession(r)) Xml(r, D.FindYomi(r, "renku")); return;
                case "count_yomi_renku.php": if (HasSession(r)) Xml(r, D.CountYomi(r, "renku")); return;
                case "getutalist.php": if (HasSession(r)) Xml(r, D.HaikuList(r.QF("type"), r.QF("id"))); return;
                case "login":
                case "trylogin": Login(r); return;
                case "logout": Logout(r); return;
            }
            if (last.StartsWith("GetOpt", StringComparison.OrdinalIgnoreCase) && last.EndsWith("List", StringComparison.OrdinalIgnoreCase))
            {
                string xml = D.OptList(r, last.Substring(6, last.Length - 10));
                if (xml != null) { Xml(r, xml); return; }
            }
            Send(r.Ctx, 404, "text/plain; charset=utf-8", Encoding.UTF8.GetBytes("not found: " + r.Ctx.Request.RawUrl));
        }

        #region replies
        static void Send(HttpListenerContext ctx, int status, string ctype, byte[] body, string setCookie = null)
        {
            var res = ctx.Response;
            res.StatusCode = status;
            res.ContentType = ctype;
            if (setCookie != null) res.Headers.Add("Set-Cookie", setCookie);
            res.ContentLength64 = body.Length;
            res.OutputStream.Write(body, 0, body.Length);
            res.OutputStream.Close();
            Console.WriteLine("{0} {1} {2} -> {3} ({4} bytes)", DateTime.Now.ToString("HH:mm:ss"), ctx.Request.HttpMethod,
                Regex.Replace(ctx.Request.RawUrl, "code=[^&]*", "code=***"), status, body.Length);
        }
        static void Json(Req r, object o)
        {
            Send(r.Ctx, 200, "application/json; charset=utf-8", Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(o)));
        }
        static void Xml(Req r, string body, string setCookie = null)
        {
            Send(r.Ctx, 200, "application/xml; charset=utf-8",
                Encoding.UTF8.GetBytes("<?xml version=\"1.0\" encoding=\"UTF-8\"?>\n" + body), setCookie);
        }
        /// <summary>Serves a data text file by name (case-insensitive), without its leading '#' comment lines.</summary>
        static void TextFile(Req r, string dir, string name, string ctype)
        {
            string path = name == null || name.IndexOfAny(new[] { '/', '\\' }) >= 0 || !Directory.Exists(dir) ? null
                : Directory.GetFiles(dir).FirstOrDefault(f => string.Equals(Path.GetFileName(f), name, StringComparison.OrdinalIgnoreCase));
            if (path == null) { Send(r.Ctx, 404, "text/plain; charset=utf-8", Encoding.UTF8.GetBytes("no file: " + name)); return; }
            Send(r.Ctx, 200, ctype + "; charset=utf-8", Encoding.UTF8.GetBytes(StubData.StripHeader(File.ReadAllText(path, Encoding.UTF8))));
        }
        #endregion

        #region images
        /// <summary>A placeholder image showing its name (a glyph shows 〓) in the format the extension names; 404 when the name is not in the data.</summary>
        static void Image(Req r, bool known, string name, int w, int h)
        {
            if (!known) { Send(r.Ctx, 404, "text/plain; charset=utf-8", Encoding.UTF8.GetBytes("no image: " + name)); return; }
            string ext = Path.GetExtension(name).ToLowerInvariant();
            ImageFormat fmt = ext == ".bmp" ? ImageFormat.Bmp : ext == ".jpg" || ext == ".jpeg" ? ImageFormat.Jpeg : ext == ".gif" ? ImageFormat.Gif : ImageFormat.Png;
            string ctype = ext == ".bmp" ? "image/bmp" : ext == ".jpg" || ext == ".jpeg" ? "image/jpeg" : ext == ".gif" ? "image/gif" : "image/png";
            using (var bmp = new Bitmap(w, h))
            using (var g = Graphics.FromImage(bmp))
            using (var ms = new MemoryStream())
            {
                g.Clear(Color.White);
                g.DrawRectangle(Pens.Gray, 0, 0, w - 1, h - 1);
                // 何の画像かが見えるように名前を描く（外字は字の大きさに縮むので太い〓）
                string label = w <= 64 ? "〓" : Path.GetFileNameWithoutExtension(name);
                using (var font = new Font(FontFamily.GenericSansSerif, w <= 64 ? h * 0.8f : h / 10f, FontStyle.Bold, GraphicsUnit.Pixel))
                    g.DrawString(label, font, Brushes.Black, new RectangleF(0, 0, w, h),
                        new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center });
                bmp.Save(ms, fmt);
                Send(r.Ctx, 200, ctype, ms.ToArray());
            }
        }
        static void MeigetuImage(Req r, string kan, string page)
        {
            int k, p;
            bool known = Regex.IsMatch(kan, "^[0-9]{2}$") && Regex.IsMatch(page, "^[0-9]{3}\\.jpg$")
                && int.TryParse(kan, out k) && int.TryParse(page.Substring(0, 3), out p)
                && D.MeigetuPages.Any(m => m.Item1 == k && m.Item2 <= p && p <= m.Item3);
            Image(r, known, page, 600, 850);
        }
        #endregion

        #region sign-in
        static bool HasSession(Req r)
        {
            string id = r.Cookie("PHPSESSID");
            lock (Sessions)
            {
                if (id != null && Sessions.ContainsKey(id)) return true;
            }
            Xml(r, "<waka count=\"0\" errcode=\"-2\"/>");   // セッションなし: 空の結果
            return false;
        }

        static string LoginXml(string result, string errcode, string extra = "", string resultAttrs = "")
        {
            return "<login><result" + resultAttrs + ">" + result + "</result>" + extra + "<errcode>" + errcode + "</errcode></login>";
        }

        static User FindUser(string idOrMail)
        {
            return D.Users.FirstOrDefault(u => u.Name == idOrMail || (u.Mail != null && u.Mail == idOrMail));
        }

        /// <summary>
        /// The login URL (ini loginurl) and MemberRepository's trylogin. The body decides the variant:
        /// username= (tryLogin/tryLoginAsync, XML), user= (MemberRepository.TryLogin, JSON), sessid=
        /// (tryLoginSessID), otherwise a POST is the IP login (tryLoginIP) and a GET is tryLoginIpAddress or
        /// tryLoginNinshoCode. The licence checks (IP address, institution code) always refuse.
        /// </summary>
        static void Login(Req r)
        {
            string method = r.Ctx.Request.HttpMethod;
            if (method == "GET")
            {
                if (r.Has("ninshoCode"))
                    Xml(r, LoginXml("ng", "-7"));   // 認証コードが異なります
                else
                    Xml(r, LoginXml("ng", "-3", "<ipAddress>" + Esc(r.Ctx.Request.RemoteEndPoint.Address.ToString()) + "</ipAddress>"));
                return;
            }
            if (r.FRaw("username") != null)
            {
                // Body fields are sent unencoded; '&' in the password arrives as "_____".
                string user = r.FRaw("username");
                string pass = (r.FRaw("password") ?? "").Replace("_____", "&");
                User u = D.Users.FirstOrDefault(x => x.Name == user && x.Password == pass);
                if (u == null) { Xml(r, LoginXml("false", "-1")); return; }
                string db = GrantedDb(u, r.FRaw("appType"));
                string sid = NewSession(u.Name, db);
                Xml(r, LoginXml("true", "0",
                    "<sessionId>" + sid + "</sessionId><dbname>" + Esc(db) + "</dbname><appTable>" + Esc(string.Join(",", u.AppList))
                    + "</appTable><jitenv2>false</jitenv2>", " overlic=\"false\""), "PHPSESSID=" + sid + "; path=/");
                return;
            }
            if (r.FRaw("user") != null)
            {
                User u = FindUser(r.F("user"));
                bool ok = u != null && u.Password == r.F("password");
                Json(r, new { Status = ok, Message = ok ? "ok" : "ＩＤ、パスワードが違っています" });
                return;
            }
            if (r.FRaw("sessid") != null)
            {
                string sid = r.F("sessid");
                KeyValuePair<string, string> sess;
                bool live;
                lock (Sessions) live = Sessions.TryGetValue(sid, out sess);
                if (!live) { Xml(r, LoginXml("ng", "-2")); return; }
                Xml(r, LoginXml("ok", "0", "<sessionId>" + Esc(sid) + "</sessionId><dbname>" + Esc(sess.Value) + "</dbname>"),
                    "PHPSESSID=" + sid + "; path=/");
                return;
            }
            Xml(r, LoginXml("ng", "-3", "", " overlic=\"false\""));   // 登録されていないIPアドレスです
        }

        /// <summary>The requested login type when the user has it and it is not a paid type; otherwise the user's ordinary one.</summary>
        static string GrantedDb(User u, string requested)
        {
            if (requested != null && u.LoginTypes.Contains(requested) && !PaidTypes.Contains(requested, StringComparer.OrdinalIgnoreCase))
                return requested;
            return u.LoginTypes.First(t => !PaidTypes.Contains(t, StringComparer.OrdinalIgnoreCase));
        }

        static string NewSession(string user, string db)
        {
            string sid = Guid.NewGuid().ToString("N").Substring(0, 26);
            lock (Sessions) Sessions[sid] = new KeyValuePair<string, string>(user, db);
            return sid;
        }

        static void Logout(Req r)
        {
            string sid = r.QF("sessionId") ?? "";
            bool removed;
            lock (Sessions) removed = Sessions.Remove(sid);
            Xml(r, LoginXml(removed ? "ok" : "ng", removed ? "0" : "-2"));
        }

        /// <summary>MemberRepository.FindMember; the password is never sent back.</summary>
        static object FindMember(string key, bool byMail)
        {
            User u = D.Users.FirstOrDefault(x => byMail ? x.Mail == key : x.Name == key);
            if (u == null) return new { isFound = false };
            return new { isFound = true, user = u.Name, mail = u.Mail, password = (string)null, appList = u.AppList, kenkyuList = u.KenkyuList };
        }
        #endregion

        public static string Esc(string s) { return System.Security.SecurityElement.Escape(s ?? ""); }
    }
}
