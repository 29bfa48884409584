namespace waka.lib.Models
{
    /// <summary>
    /// Shared constants: service endpoints and keys, tab captions, tab and list control names, and
    /// application names per collection.
    /// </summary>
    public class Constant
    {
        /// <summary>
        /// Azure + API Key for Production
        /// /api/dbapi
        /// Run On F5 refres file in function.json
        /// </summary>
        public const string AzureApiProdUrl = "https://api.example/api/";
        public const string AzureApiProdKey = "<AZURE_API_PROD_KEY>";

        /// <summary>
        /// Azure + API Key for Development
        /// /api/dbapi
        /// Run On F5 refres file in function.json
        /// </summary>
        public const string AzureApiDevUrl = "https://func-dev.example/api/";
        public const string AzureApiDevKey = "<AZURE_API_DEV_KEY>";

        /// <summary>
        /// Localhsot  + API Key
        /// </summary>
        public const string ApiLocalhostUrl = "http://localhost:7071/api/";

        /// <summary>
        /// Login API KEY
        /// </summary>
        public const string LoginApiKey = "<LOGIN_API_KEY>";

        /// <summary>
        /// DevLogin
        /// </summary>
        public const string LoginDevUrl = "https://func-dev.example";
        public const string LoginDevApiKey = "<AZURE_API_DEV_KEY>";

        /// <summary>
        /// JITEN V2
        /// </summary>
        public const string Jitenv2Field = "jitenv2";
        public const string Jitenv2AppName = "和歌辞典";

        /// <summary>
        /// タブページ名
        /// </summary>
        public const string TabSakuhinIchiran = "作品一覧";
        public const string TabTitleKuni = "国歌大観";
        public const string TabTitleShika = "私家集大成";
        public const string TabTitleKasho = "歌書集成";
        public const string TabTitleRenga = "連歌大観";
        public const string TabTitleHaiku = "俳文学大系";
        public const string TabTitleAll = "すべて";

        /// <summary>
        /// タブページ識別名
        /// </summary>
        public const string TabPageKuni = "TabPageKuni";
        public const string TabPageShika = "TabPageShika";
        public const string TabPageKasho = "TabPageKasho";
        public const string TabPageRenga = "TabPageRenga";
        public const string TabPageHaiku = "TabPageHaiku";
        public const string TabPageAll = "TabPageAll";

        /// <summary>
        /// 作品リスト識別名
        /// </summary>
        public const string ListBoxKuni = "ListBoxKuni";
        public const string ListBoxShika = "ListBoxShika";
        public const string ListBoxKasho = "ListBoxKasho";
        public const string ListBoxRenga = "ListBoxRenga";
        public const string ListBoxHaiku = "ListBoxHaiku";
        public const string ListBoxAll = "ListBoxAll";

        /// <summary>
        /// アプリ名
        /// </summary>
        public const string AppNameKuni = "国歌大観";
        public const string AppNameShika = "私家集大成";
        public const string AppNameKasho = "歌書集成";
        public const string AppNameRenga = "連歌大観";
        public const string AppNameHaiku = "俳文学大系";
        public const string AppNameAll = "すべて";

        /// <summary>
        /// Selects whether a body is read as the collection text or as its commentary.
        /// </summary>
        public enum HonbunType
        {
            kashu,
            kaidai,
            HAIKU,
            NORMAL
        }
    }
}
