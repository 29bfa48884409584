// Data and search logic of WakaStubServer, the replacement server (stubs/) for the product's API functions,
// PHP pages, sign-in and image hosts on this machine: loads stubs/data and computes every reply from it
// (collections, texts, poems and their readings, authors, users).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using Newtonsoft.Json;

namespace WakaStubServer
{
    /// <summary>A work (作品) or its commentary (解題): the WakaKashuDocument fields plus 作品種別 and 時代.</summary>
    class Work
    {
        public string AppType, FileName, JumpName, Title, TitleShort, Title2, Shubetu, Jidai;
        public int FileId, OrderHistory, OrderKansu;
        public List<int> LinkId = new List<int>();
        public bool IsKaidai { get { return FileName.EndsWith("k", StringComparison.OrdinalIgnoreCase) || FileName.ToLower() == "kaisetu"; } }
        public object Doc()
        {
            return new { AppType, FileId, FileName, JumpName, LinkId, Title, TitleShort, Title2, OrderHistory, OrderKansu };
        }
    }

    /// <summary>
    /// One text record: a poem or verse (Cat "uta") with its ku readings (Yomi) and written forms (Kaki), or a
    /// prose line (詞書 jo, 左注 sachu, 判詞 hanji, 作者 hito, 解題 kaidai, 私家集の詞書等 other, 俳文学の作者 hito2 /
    /// 肩書 kokuKatagakiId / 注記 chuki / その他 other2). Id is both the utaid and the hbnid. Gyo..GyoEnd is the 行番
    /// range in the work's story XML.
    /// </summary>
    class Rec
    {
        public int Id, Gyo;
        public int? GyoEnd, Bango, Year;
        public string File, Cat, Kan, Sakusha, Text, Bochu, Bunrui, Shutten, Katagaki;
        public List<string> Yomi, Kaki;
        [JsonIgnore] public Work W;
        [JsonIgnore] public int Hatuku;
        [JsonIgnore] public string Honbun { get { return Text ?? string.Concat(Kaki ?? new List<string>()); } }
        [JsonIgnore] public int SelE { get { return GyoEnd ?? Gyo; } }
        [JsonIgnore] public int OrderYear { get { return Year ?? W.OrderHistory; } }
    }

    class Author { public string Id, Sakusha1, Sakusha2, Shubetsu, Yomi; }
    class IdName { public string Id, Name; }
    class KokuDict { public List<IdName> Bunrui = new List<IdName>(), Shutten = new List<IdName>(), Katagaki = new List<IdName>(); }
    class User { [JsonProperty("User")] public string Name; public string Password, Mail; public List<string> LoginTypes, AppList; public List<int> KenkyuList = new List<int>(); }

    /// <summary>A search term as the client writes it (KSTextUtil): [-][!|@][*]text[$][digits].</summary>
    class Term
    {
        public bool Neg;
        public char Mode = 'y';   // y 読み, k 漢字 (!), h 本文 (@)
        public char Type = 'z';   // z 前方一致, b 部分一致 (*x), e 完全一致 (x$), s 後方一致 (*x$)
        public string Text;
        public int Ichi;          // 句の位置 (1..), 0 = どこでも

        public static Term Parse(string s, char defaultType = 'z')
        {
            s = (s ?? "").Trim();
            var t = new Term();
            if (s.StartsWith("-")) { t.Neg = true; s = s.Substring(1); }
            if (s.StartsWith("!")) { t.Mode = 'k'; s = s.Substring(1); }
            else if (s.StartsWith("@")) { t.Mode = 'h'; s = s.Substring(1); }
            var digits = Regex.Match(s, "[0-9]+$");
            if (digits.Success) { t.Ichi = int.Parse(digits.Value); s = s.Substring(0, digits.Index); }
            bool star = s.StartsWith("*"), dollar = s.EndsWith("$");
            t.Type = star && dollar ? 's' : star ? 'b' : dollar ? 'e' : defaultType;
            t.Text = StubData.Norm(s.Replace("*", "").Replace("$", "").Replace("!", "").Replace("@", ""));
            return t.Text.Length == 0 ? null : t;
        }

        public bool MatchSeg(string seg)
        {
            seg = StubData.Norm(seg);
            switch (Type)
            {
                case 'b': return seg.Contains(Text);
                case 'e': return seg == Text;
                case 's': return seg.EndsWith(Text, StringComparison.Ordinal);
                default: return seg.StartsWith(Text, StringComparison.Ordinal);
            }
        }
    }

    /// <summary>The filters of one FindYomi/CountYomi/renku request and the matcher over the records.</summary>
    class Search
    {
        public string Kind = "ku";               // ku, goi, renku, jo (KOTOBAGAKI)
        public int PosFrom = 1, PosTo = 99;      // SEARCH_KAMI 1-3, SEARCH_SIMO 4-5
        public HashSet<string> Apps;             // null = every collection
        public string HonbunType;                // kashu, kaidai, all
        public List<string> WakaCats;            // goi waka= (null = all categories)
        public string Bochu;                     // all, other, only
        public Dictionary<string, List<string>> Shibori = new Dictionary<string, List<string>>(StringComparer.OrdinalIgnoreCase);
        public StubData D;

        public static readonly string[] ShiboriKeys = { "kosikajin", "kashu", "shubetu", "jidai", "ku", "kotahito",
            "kokuBunruiId", "kokuSakushaId", "kokuShuttenId", "kokuKatagakiId" };

        public IEnumerable<Rec> Candidates()
        {
            return D.Recs.Where(r =>
                (Kind == "goi" ? (WakaCats == null || WakaCats.Contains(r.Cat))
                 : Kind == "jo" ? r.Cat == "jo" || r.Cat == "other"
                 : r.Cat == "uta" && r.Yomi != null)
                && (Kind != "renku" || r.W.AppType == "renga" || r.W.AppType == "koku")
                && (Apps == null || Apps.Contains(r.W.AppType))
                && (HonbunType == "kaidai" ? r.W.IsKaidai : HonbunType == "all" || HonbunType == null || !r.W.IsKaidai)
                && Shibori.All(kv => kv.Value.Any(v => ShiboriHit(r, kv.Key, v))));
        }

        bool ShiboriHit(Rec r, string key, string v)
        {
            Author a = r.Sakusha != null && D.Authors.ContainsKey(r.Sakusha) ? D.Authors[r.Sakusha] : null;
            string nv = StubData.Norm(v);
            Func<string, bool> has = x => !string.IsNullOrEmpty(x) && StubData.Norm(x).Contains(nv);
            switch (key.ToLowerInvariant())
            {
                case "kosikajin":
                case "kotahito": return a != null && (a.Id == v || has(a.Sakusha1) || has(a.Sakusha2));
                case "kokusakushaid": return r.W.AppType == "koku" && a != null && (a.Id == v || has(a.Sakusha1) || has(a.Sakusha2));
                case "kashu": return r.W.FileId.ToString() == v || StubData.Norm(r.W.Title) == nv || StubData.Norm(r.W.TitleShort) == nv;
                case "shubetu": return r.W.Shubetu == v.Trim();
                case "jidai": return r.W.Jidai == v.Trim();
                case "ku": return r.Yomi != null && r.Yomi.Any(y => StubData.Norm(y) == nv);
                case "kokubunruiid": return r.Bunrui == v.Trim();
                case "kokushuttenid": return r.Shutten == v.Trim();
                case "kokukatagakiid": return r.Katagaki == v.Trim();
            }
            return true;
        }

        /// <summary>The segments a term is compared with: ku readings, ku written forms (or prose split at 、。), or the whole text.</summary>
        IEnumerable<KeyValuePair<int, string>> Segments(Rec r, char mode)
        {
            var list = new List<KeyValuePair<int, string>>();
            if (Bochu != "only")
            {
                if (mode == 'y' && r.Yomi != null) list.AddRange(r.Yomi.Select((y, i) => new KeyValuePair<int, string>(i + 1, y)));
                if (mode == 'k') list.AddRange((r.Kaki ?? StubData.Prose(r.Text)).Select((y, i) => new KeyValuePair<int, string>(i + 1, y)));
                if (mode == 'h') list.Add(new KeyValuePair<int, string>(0, r.Honbun));
            }
            if (Bochu != "other" && !string.IsNullOrEmpty(r.Bochu) && mode != 'y')
                list.Add(new KeyValuePair<int, string>(0, r.Bochu));   // 傍書・注
            return list;
        }

        public bool Match(Rec r, Term t)
        {
            return Segments(r, t.Mode).Any(seg =>
                (seg.Key == 0 || (seg.Key >= PosFrom && seg.Key <= PosTo && (t.Ichi == 0 || seg.Key == t.Ichi)))
                && (t.Ichi == 0 || seg.Key != 0)
                && t.MatchSeg(seg.Value));
        }

        /// <summary>OR within each group, AND across groups, then the '-' terms removed.</summary>
        public List<Rec> Evaluate(List<List<Term>> groups)
        {
            IEnumerable<Rec> res = Candidates();
            var negs = groups.SelectMany(g => g.Where(t => t.Neg)).ToList();
            bool anyPos = false;
            foreach (var g in groups)
            {
                var pos = g.Where(t => !t.Neg).ToList();
                if (pos.Count == 0) continue;
                anyPos = true;
                res = res.Where(r => pos.Any(t => Match(r, t)));
            }
            if (!anyPos && negs.Count == 0 && Shibori.Count == 0) return new List<Rec>();
            return res.Where(r => !negs.Any(t => Match(r, t))).OrderBy(r => r.Id).ToList();
        }

        /// <summary>
        /// count_renku.php kankaku=N (N &gt; 1): each group may be met by a different verse within N consecutive
        /// verses of one work; the hits are the verses of such runs that meet a group, then the '-' terms removed.
        /// </summary>
        public List<Rec> EvaluateRenku(List<List<Term>> groups, int kankaku)
        {
            var pos = groups.Select(g => g.Where(t => !t.Neg).ToList()).Where(g => g.Count > 0).ToList();
            var negs = groups.SelectMany(g => g.Where(t => t.Neg)).ToList();
            var hits = new HashSet<Rec>();
            foreach (var verses in Candidates().GroupBy(r => r.W).Select(g => g.OrderBy(r => r.Gyo).ToList()))
                for (int i = 0; i < verses.Count && pos.Count > 0; i++)
                {
                    var run = verses.Skip(i).Take(kankaku).ToList();
                    if (pos.All(g => run.Any(r => g.Any(t => Match(r, t)))))
                        hits.UnionWith(run.Where(r => pos.Any(g => g.Any(t => Match(r, t)))));
                }
            return hits.Where(r => !negs.Any(t => Match(r, t))).OrderBy(r => r.Id).ToList();
        }
    }

    class StubData
    {
        public string Dir;
        public List<Work> Works;
        public List<Rec> Recs;
        public Dictionary<int, Rec> RecById;
        public Dictionary<string, Author> Authors;
        public KokuDict Koku;
        public List<User> Users;
        public Dictionary<string, string> HonbunPath = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        /// <summary>Known figure file names per AppType (図版 lines of that collection; 画像 lines are always under koku).</summary>
        public Dictionary<string, HashSet<string>> FigureNames = new Dictionary<string, HashSet<string>>();
        public HashSet<string> GlyphNames = new HashSet<string>();
        /// <summary>Meigetsu page images that exist: (volume, first page, last page).</summary>
        public List<Tuple<int, int, int>> MeigetuPages = new List<Tuple<int, int, int>>();

        static readonly string[] CanonicalApps = { "kota", "kosi", "kshu", "renga", "koku" };

        static T Read<T>(string dir, string name)
        {
            return JsonConvert.DeserializeObject<T>(File.ReadAllText(Path.Combine(dir, name), Encoding.UTF8));
        }

        public static StubData Load(string dir)
        {
            var d = new StubData { Dir = dir };
            d.Works = Read<List<Work>>(dir, "kashu.json");
            d.Recs = Read<List<Rec>>(dir, "uta.json");
            d.Authors = Read<List<Author>>(dir, "sakusha.json").ToDictionary(a => a.Id);
            d.Koku = Read<KokuDict>(dir, "koku.json");
            d.Users = Read<List<User>>(dir, "users.json");
            foreach (var r in d.Recs) r.W = d.Works.First(w => w.FileName == r.File);
            d.RecById = d.Recs.ToDictionary(r => r.Id);
            // 初句順: rank of the first ku reading (or the text) among all records
            int rank = 1;
            foreach (var r in d.Recs.OrderBy(r => Norm(r.Yomi != null ? r.Yomi[0] : r.Honbun), StringComparer.Ordinal).ThenBy(r => r.Id))
                r.Hatuku = rank++;
            foreach (var app in CanonicalApps) d.FigureNames[app] = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            foreach (var w in d.Works)
            {
                string path = Path.Combine(dir, "honbun", w.FileName + ".xml");
                if (!File.Exists(path)) { Console.WriteLine("WARN no text for {0}", w.FileName); continue; }
                d.HonbunPath[w.FileName] = path;
                XDocument x = XDocument.Load(path);   // throws on malformed data
                var gyo = new HashSet<int>(x.Descendants().Select(e => (int?)e.Attribute("行番") ?? 0));
                foreach (var r in d.Recs.Where(r => r.W == w && (!gyo.Contains(r.Gyo) || !gyo.Contains(r.SelE))))
                    Console.WriteLine("WARN record {0}: 行番 {1}-{2} not in {3}.xml", r.Id, r.Gyo, r.SelE, w.FileName);
                foreach (var e in x.Descendants("図版")) d.FigureNames[w.AppType].Add(ToHankaku(e.Value.Trim()) + ".bmp");
                foreach (var e in x.Descendants("画像")) d.FigureNames["koku"].Add(ToHankaku(e.Value.Trim()) + ".bmp");
                foreach (var e in x.Descendants("外字")) if (e.Attribute("fname") != null) d.GlyphNames.Add((string)e.Attribute("fname"));
            }
            foreach (string line in StripHeader(File.ReadAllText(Path.Combine(dir, "meigetu.txt"))).Split('\n'))
            {
                var m = Regex.Match(line, @"^\s*(\d+)\s+(\d+)-(\d+)");
                if (m.Success) d.MeigetuPages.Add(Tuple.Create(int.Parse(m.Groups[1].Value), int.Parse(m.Groups[2].Value), int.Parse(m.Groups[3].Value)));
            }
            Console.WriteLine("data: {0} works, {1} records, {2} authors, {3} users", d.Works.Count, d.Recs.Count, d.Authors.Count, d.Users.Count);
            return d;
        }

        #region text helpers
        /// <summary>Drops the leading '#' comment lines that head each data text file.</summary>
        public static string StripHeader(string s)
        {
            var lines = s.Replace("\r\n", "\n").Split('\n').ToList();
            while (lines.Count > 0 && lines[0].StartsWith("#")) lines.RemoveAt(0);
            return string.Join("\n", lines);
        }

        /// <summary>Comparison form: full-width to half-width (NFKC), katakana to hiragana, voiced kana to unvoiced, no spaces.</summary>
        public static string Norm(string s)
        {
            if (s == null) return "";
            var sb = new StringBuilder();
            foreach (char c0 in s.Normalize(NormalizationForm.FormKC).Normalize(NormalizationForm.FormD))
            {
                char c = c0;
                if (c == '\u3099' || c == '\u309A' || c == ' ' || c == '\u3000') continue;
                if (c >= '\u30A1' && c <= '\u30F6') c = (char)(c - 0x60);
                sb.Append(c);
            }
            return sb.ToString().Normalize(NormalizationForm.FormC);
        }

        public static List<string> Prose(string text)
        {
            return (text ?? "").Split(new[] { '、', '。', '　', ' ', '，', '．' }, StringSplitOptions.RemoveEmptyEntries).ToList();
        }

        /// <summary>WakaUtil.toHankaku: full-width Ａ-Ｚ become a-z.</summary>
        static string ToHankaku(string s)
        {
            var sb = new StringBuilder();
            foreach (char c in s) sb.Append(c >= 'Ａ' && c <= 'Ｚ' ? (char)('a' + (c - 'Ａ')) : c);
            return sb.ToString();
        }

        /// <summary>appType/app list → canonical collection names; null when absent or when it holds all.</summary>
        public static HashSet<string> Apps(string list)
        {
            if (string.IsNullOrEmpty(list)) return null;
            var set = new HashSet<string>();
            foreach (string a0 in list.Split(','))
            {
                string a = a0.Trim();
                if (a.Length == 0) continue;
                // SA_SANSHO (the ku lookup) and EPLAIN stand for every collection
                if (a.Equals("all", StringComparison.OrdinalIgnoreCase) || a == "SA_SANSHO" || a == "EPLAIN") return null;
                string c = CanonicalApps.FirstOrDefault(x => x.Equals(a, StringComparison.OrdinalIgnoreCase));
                if (c != null) set.Add(c);
            }
            return set;
        }

        static List<int> Ids(string list)
        {
            var ids = new List<int>();
            foreach (string t in (list ?? "").Split(','))
            {
                int n;
                if (int.TryParse(t.Normalize(NormalizationForm.FormKC).Trim(), out n)) ids.Add(n);
            }
            return ids;
        }

        static string E(string s) { return Program.Esc(s); }
        #endregion

        #region JSON functions
        /// <summary>GetKashu: KashuMetaInfo of the works filtered by appType and honbunType, sorted by fileid or year.</summary>
        public object GetKashu(Req q)
        {
            var apps = Apps(q.Q("appType"));
            string hb = (q.Q("honbunType") ?? "kashu").ToLowerInvariant();
            string order = q.Q("order") ?? "fileid";
            int perPage, page;
            if (!int.TryParse(q.Q("perPage"), out perPage) || perPage <= 0) perPage = 100;
            if (!int.TryParse(q.Q("page"), out page) || page <= 0) page = 1;
            var docs = Works.Where(w => (apps == null || apps.Contains(w.AppType))
                    && (hb == "kaidai" ? w.IsKaidai : hb == "all" || !w.IsKaidai));
            docs = order == "year" ? docs.OrderBy(w => w.OrderHistory).ThenBy(w => w.FileId) : docs.OrderBy(w => w.FileId);
            var all = docs.ToList();
            int totalPage = Math.Max(1, (all.Count + perPage - 1) / perPage);
            return new
            {
                AppType = apps == null ? "all" : string.Join(",", apps),
                HonbunType = hb,
                Order = order,
                Total = all.Count,
                TotalPage = totalPage,
                PerPage = perPage,
                Page = page,
                IsFirstPage = page == 1,
                IsLastPage = page >= totalPage,
                Documents = all.Skip((page - 1) * perPage).Take(perPage).Select(w => w.Doc()).ToList()
            };
        }

        Work FindWork(string appType, string fileName)
        {
            var apps = Apps(appType);
            return Works.FirstOrDefault(w => string.Equals(w.FileName, fileName, StringComparison.OrdinalIgnoreCase)
                && (apps == null || apps.Contains(w.AppType)));
        }

        /// <summary>FindKashu: the document, or an empty one with LinkId [] (the client dereferences LinkId).</summary>
        public object FindKashu(string appType, string fileName)
        {
            Work w = FindWork(appType, fileName);
            return w != null ? w.Doc() : new { AppType = appType, FileId = 0, FileName = fileName, LinkId = new int[0] };
        }

        public object FindLinkKashu(string linkid)
        {
            var ids = Ids(linkid);
            return Works.Where(w => ids.Contains(w.FileId)).OrderBy(w => ids.IndexOf(w.FileId)).Select(w => w.Doc()).ToList();
        }

        /// <summary>GetHonbun: base64 of a zip holding &lt;fileName&gt;.xml; JSON null when the work is unknown.</summary>
        public object GetHonbun(string appType, string fileName)
        {
            Work w = FindWork(appType, fileName);
            string path;
            if (w == null || !HonbunPath.TryGetValue(w.FileName, out path)) return null;
            using (var ms = new MemoryStream())
            {
                using (var zip = new ZipArchive(ms, ZipArchiveMode.Create, true))
                {
                    var entry = zip.CreateEntry(fileName + ".xml");
                    using (var es = entry.Open()) { byte[] b = File.ReadAllBytes(path); es.Write(b, 0, b.Length); }
                }
                return new { AppType = w.AppType, FileName = fileName, Text = Convert.ToBase64String(ms.ToArray()) };
            }
        }

        static int OldAppId(string app) { return app == "kota" ? 1 : app == "kosi" ? 2 : app == "koku" ? 3 : 0; }

        public object GetUtaList(string utaid)
        {
            return Ids(utaid).Where(RecById.ContainsKey).Distinct().Select(id => RecById[id]).Select(r => new
            {
                Id = r.W.FileName + ".json",
                OldAppId = OldAppId(r.W.AppType),
                AppType = r.W.AppType,
                UtaId = r.Id,
                FileName = r.W.FileName,
                KumiNo = r.Gyo,
                sel_e = r.SelE,
                temp1 = 0,
                Title2 = r.Honbun.Length.ToString(),
                UtaBango = r.Bango,
                Honbun = r.Honbun,
                OrderYear = r.OrderYear,
                OrderHatuku = r.Hatuku
            }).ToList();
        }

        /// <summary>FindSakusha: authors whose name (or reading) contains one of the comma-separated names; all without a name.</summary>
        public object FindSakusha(string sakusha)
        {
            var names = (sakusha ?? "").Split(',').Select(Norm).Where(n => n.Length > 0).ToList();
            return Authors.Values.Where(a => names.Count == 0 || names.Any(n =>
                    Norm(a.Sakusha1).Contains(n) || Norm(a.Sakusha2).Contains(n) || Norm(a.Yomi).StartsWith(n, StringComparison.Ordinal)))
                .Select(a => new
                {
                    a.Id, a.Sakusha1, a.Shubetsu, a.Sakusha2,
                    KashuList = Recs.Where(r => r.Sakusha == a.Id && r.Cat == "uta").GroupBy(r => r.W)
                        .Select(g => new { Id = g.Key.FileId.ToString(), Name = g.Key.Title, UtaIdList = g.Select(r => r.Id).ToList() }).ToList()
                }).ToList();
        }
        #endregion

        #region XML functions
        /// <summary>The search kind and position range for a searchType value (ENUMS.md member names).</summary>
        static Search NewSearch(string searchType)
        {
            var s = new Search();
            switch ((searchType ?? "ku").ToLowerInvariant())
            {
                case "ku": case "search_ku": case "han_kana": case "han_hira": case "all": s.Kind = "ku"; break;
                case "search_kami": s.Kind = "ku"; s.PosTo = 3; break;
                case "search_simo": s.Kind = "ku"; s.PosFrom = 4; break;
                case "goi": s.Kind = "goi"; break;
                case "kotobagaki": s.Kind = "jo"; break;
                case "renku": s.Kind = "renku"; break;
                default: return null;
            }
            return s;
        }

        /// <summary>Filters shared by FindYomi, CountYomi and the renku pages.</summary>
        Search BuildSearch(Req q, string searchType)
        {
            Search s = NewSearch(searchType);
            if (s == null) return null;
            s.D = this;
            s.Apps = Apps(q.Q("appType") ?? q.Q("app"));
            s.HonbunType = q.Q("honbunType")?.ToLowerInvariant();
            if (s.HonbunType == "haiku" || s.HonbunType == "normal") s.HonbunType = "kashu";
            if (q.Has("waka")) s.WakaCats = q.Q("waka").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).ToList();
            s.Bochu = q.Q("bochu");
            foreach (string key in Search.ShiboriKeys)
            {
                string v = q.Q(key);
                if (!string.IsNullOrEmpty(v)) s.Shibori[key] = v.Split(',').Where(x => x.Trim().Length > 0).ToList();
            }
            return s;
        }

        static string CountXml(int n) { return "<waka count=\"" + n + "\"/>"; }

        /// <summary>FindYomi and count_renku.php: yomi1..yomiN groups; each raw value is a comma list of url-encoded terms (count_renku.php: kankaku=N, see EvaluateRenku).</summary>
        public string FindYomi(Req q, string searchType)
        {
            Search s = BuildSearch(q, searchType);
            if (s == null) return "<waka count=\"0\"><item id=\"1\" utaid=\"\" hbnid=\"\"/></waka>";
            var groups = q.Query.Where(kv => Regex.IsMatch(kv.Key, "^yomi[0-9]+$", RegexOptions.IgnoreCase))
                .GroupBy(kv => int.Parse(kv.Key.Substring(4))).OrderBy(g => g.Key)
                .Select(g => g.First().Value.Split(',').Select(t => Term.Parse(Req.Dec(t))).Where(t => t != null).ToList())
                .ToList();
            int kankaku;
            var hits = s.Kind == "renku" && int.TryParse(q.Q("kankaku"), out kankaku) && kankaku > 1 ? s.EvaluateRenku(groups, kankaku) : s.Evaluate(groups);
            int perPage;
            if (int.TryParse(q.Q("perPage"), out perPage) && perPage > 0) hits = hits.Take(perPage).ToList();
            string ids = string.Join(",", hits.Select(r => r.Id));
            return "<waka count=\"" + hits.Count + "\"><item id=\"1\" utaid=\"" + ids + "\" hbnid=\"" + ids + "\"/></waka>";
        }

        /// <summary>CountYomi and count_yomi_renku.php: the number of records one term matches (a '-' term counts what it would remove).</summary>
        public string CountYomi(Req q, string searchType)
        {
            Search s = BuildSearch(q, searchType);
            if (s == null) return CountXml(0);
            Term t = Term.Parse(q.Q("yomi"));
            return CountXml(t == null ? 0 : s.Candidates().Count(r => s.Match(r, t)));
        }

        /// <summary>GetUtaListFromKashu: poems of collection kashuId (a FileId), narrowed to the given poem numbers.</summary>
        public string GetUtaListFromKashu(string kashuId, string utaBango)
        {
            int fid = 0;
            bool hasKashu = !string.IsNullOrEmpty(kashuId) && int.TryParse(kashuId, out fid);
            var nums = Ids(utaBango);
            var hits = Recs.Where(r => r.Cat == "uta" && (!hasKashu || r.W.FileId == fid) && (nums.Count == 0 || (r.Bango.HasValue && nums.Contains(r.Bango.Value))))
                .OrderBy(r => r.W.FileId).ThenBy(r => nums.Count == 0 ? r.Bango ?? 0 : nums.IndexOf(r.Bango.Value)).ToList();
            if (hits.Count == 0) return CountXml(0);
            return "<waka count=\"" + hits.Count + "\"><item id=\"1\" utaid=\"" + string.Join(",", hits.Select(r => r.Id)) + "\"/></waka>";
        }

        /// <summary>
        /// getutalist.php: the haiku (俳文学大系 verses) of one author (type=hito, id = the number of the sakusha.json
        /// id, a13 → 13) or one source (type=book, id = the koku.json 出典 id), in id order; each item's fname is the
        /// work's FileName and its text is "&lt;short title&gt;　&lt;verse&gt;".
        /// </summary>
        public string HaikuList(string type, string id)
        {
            int n;
            if (!int.TryParse(id, out n)) n = -1;
            var hits = Recs.Where(r => r.Cat == "uta" && r.W.AppType == "koku"
                && (type == "hito" ? r.Sakusha != null && int.Parse(r.Sakusha.Substring(1)) == n
                    : type == "book" && r.Shutten == n.ToString())).OrderBy(r => r.Id).ToList();
            return "<waka count=\"" + hits.Count + "\">\n" + string.Concat(hits.Select(r =>
                "<item id=\"" + r.Id + "\" fname=\"" + E(r.W.FileName) + "\">" + E(r.W.TitleShort + "　" + r.Honbun) + "</item>\n")) + "</waka>";
        }

        static readonly Dictionary<string, string> AppChar = new Dictionary<string, string> { { "kota", "国" }, { "kosi", "私" }, { "kshu", "歌" }, { "renga", "連" }, { "koku", "俳" } };
        static readonly Dictionary<string, string> CatChar = new Dictionary<string, string> {
            { "uta", "歌" }, { "jo", "詞" }, { "sachu", "左" }, { "hanji", "判" }, { "hito", "作" }, { "kaidai", "解" },
            { "other", "詞" }, { "hito2", "作" }, { "kokuKatagakiId", "作" }, { "chuki", "評" }, { "other2", "次" } };

        static int SjisWidth(char c) { return c < 0x80 || (c >= '\uFF61' && c <= '\uFF9F') ? 1 : 2; }

        /// <summary>The fixed-width naiyo row that HbnItemUtil.DivText cuts at Shift_JIS byte offsets.</summary>
        static string Naiyo(Rec r)
        {
            var sb = new StringBuilder();
            int cur = 0;
            Action<int, string, int> put = (pos, text, len) =>
            {
                while (cur < pos) { sb.Append(' '); cur++; }
                int used = 0;
                foreach (char c in text ?? "")
                {
                    if (used + SjisWidth(c) > len) break;
                    sb.Append(c); used += SjisWidth(c); cur += SjisWidth(c);
                }
            };
            put(0, AppChar.ContainsKey(r.W.AppType) ? AppChar[r.W.AppType] : "", 2);
            put(3, r.Kan, 9);
            put(18, r.W.TitleShort, 9);
            put(31, CatChar.ContainsKey(r.Cat) ? CatChar[r.Cat] : "次", 2);
            put(34, r.Bango?.ToString(), 5);
            put(40, r.Bango.HasValue ? "番" : "", 2);
            put(44, r.Honbun, 60);
            return sb.ToString();
        }

        /// <summary>GetHbnList (and getkumi.php with rows as inner text): one item per id.</summary>
        public string HbnList(string utaid, bool withText)
        {
            var sb = new StringBuilder();
            int n = 0;
            foreach (int id in Ids(utaid).Distinct())
            {
                Rec r;
                if (RecById.TryGetValue(id, out r))
                {
                    sb.AppendFormat("<item id=\"{0}\" utaid=\"{0}\" app=\"{1}\" type=\"{2}\" fname=\"{3}\" kumino=\"{4}\" sel_e=\"{5}\" order_kansu=\"{0}\" order_hatuku=\"{6}\" order_year=\"{7}\" naiyo=\"{8}\" text=\"{9}\">{10}</item>\n",
                        r.Id, OldAppId(r.W.AppType), r.W.AppType, E(r.W.FileName), r.Gyo, r.SelE, r.Hatuku, r.OrderYear, E(Naiyo(r)), E(r.Honbun), withText ? E(r.Honbun) : "");
                    n++;
                }
            }
            return "<waka count=\"" + n + "\">\n" + sb + "</waka>";
        }

        /// <summary>
        /// The lookup lists of FormSansho, GetOpt&lt;X&gt;List: Ku (yomi=), Kashu, Kosikajin, Kotahito, Shubetu, Jidai,
        /// KokuBunrui, KokuSakusha, KokuShutten, KokuKatagaki (an "Id" suffix is allowed). The filter is yomi=, or
        /// the first other parameter; null for an unknown list.
        /// </summary>
        public string OptList(Req q, string what)
        {
            var apps = Apps(q.Q("appType"));
            string filter = q.Q("yomi") ?? q.Query.Where(kv => !new[] { "code", "dbname", "appType", "dev" }.Contains(kv.Key, StringComparer.OrdinalIgnoreCase))
                .Select(kv => Req.Dec(kv.Value)).FirstOrDefault();
            string f = Norm(filter);
            Func<string, bool> pre = x => Norm(x).StartsWith(f, StringComparison.Ordinal);
            Func<string, bool> has = x => Norm(x).Contains(f);
            var recs = Recs.Where(r => apps == null || apps.Contains(r.W.AppType));
            var works = Works.Where(w => !w.IsKaidai && (apps == null || apps.Contains(w.AppType)));
            Func<IEnumerable<Rec>, IEnumerable<KeyValuePair<string, string>>> authors = rs => rs.Where(r => r.Cat == "uta" && r.Sakusha != null)
                .Select(r => Authors[r.Sakusha]).Distinct().Where(a => has(a.Sakusha1) || has(a.Sakusha2) || pre(a.Yomi))
                .Select(a => new KeyValuePair<string, string>(a.Id, a.Sakusha1));
            Func<List<IdName>, IEnumerable<KeyValuePair<string, string>>> dict = l => l.Where(x => has(x.Name)).Select(x => new KeyValuePair<string, string>(x.Id, x.Name));
            IEnumerable<KeyValuePair<string, string>> items;
            switch (Regex.Replace(what.ToLowerInvariant(), "id$", ""))
            {
                case "ku":
                    items = recs.Where(r => r.Cat == "uta" && r.Yomi != null)
                        .SelectMany(r => r.Yomi.Select((y, i) => new KeyValuePair<string, string>((r.Id * 10 + i + 1).ToString(), y)))
                        .Where(kv => pre(kv.Value)).GroupBy(kv => Norm(kv.Value)).Select(g => g.First()).OrderBy(kv => kv.Value, StringComparer.Ordinal);
                    break;
                case "kashu":
                    items = works.Where(w => has(w.Title) || has(w.TitleShort) || pre(w.Title2)).OrderBy(w => w.FileId)
                        .Select(w => new KeyValuePair<string, string>(w.FileId.ToString(), w.Title));
                    break;
                case "kosikajin": items = authors(recs); break;
                case "kotahito": items = authors(recs.Where(r => r.W.AppType == "kota")); break;
                case "kokusakusha": items = authors(recs.Where(r => r.W.AppType == "koku")); break;
                case "shubetu": items = works.Select(w => w.Shubetu).Distinct().Where(has).Select(x => new KeyValuePair<string, string>(x, x)); break;
                case "jidai": items = works.Select(w => w.Jidai).Distinct().Where(has).Select(x => new KeyValuePair<string, string>(x, x)); break;
                case "kokubunrui": items = dict(Koku.Bunrui); break;
                case "kokushutten": items = dict(Koku.Shutten); break;
                case "kokukatagaki": items = dict(Koku.Katagaki); break;
                default: return null;
            }
            var list = items.ToList();
            return "<waka count=\"" + list.Count + "\">\n" + string.Concat(list.Select(kv => "<item id=\"" + E(kv.Key) + "\" value=\"" + E(kv.Value) + "\"/>\n")) + "</waka>";
        }
        #endregion
    }
}
