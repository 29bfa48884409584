/*
 * Holds one song entry of a collection, filled by property name from the JSON reply that
 * WakaUtaListRepository.Get parses.
 */
using waka.lib.Models;

namespace wakatool.lib.Documents
{
    public class WakaUtaListDocument
    {
        // 出典の fileName.json
        public string Id { get; set; }

        // OldAppId
        public int OldAppId { get; set; }

        // AppType
        public string AppType { get; set; }

        // 歌ID
        public int UtaId { get; set; }

        // FileName
        public string FileName { get; set; }

        // 組番号
        public int KumiNo { get; set; }

        // エディタでの歌ID
        public int sel_e { get; set; }

        public int temp1 { get; set; }

        // 文字数
        public string Title2 { get; set; }

        // 歌番号
        public int? UtaBango { get; set; }

        // 本文
        public string Honbun { get; set; }

        // 年
        public int OrderYear { get; set; }

        // 歌番号
        public int OrderHatuku { get; set; }
    }
}
