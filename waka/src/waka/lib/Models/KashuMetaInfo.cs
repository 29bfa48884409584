/*
 * Carries one page of WakaKashuDocument results with paging counts and three string settings.
 * HonbunType here is a string, not the Constant.HonbunType enum.
 */
using System.Collections.Generic;
using waka.lib.Documents;

namespace waka.lib.Models
{
    public class KashuMetaInfo
    {

        public string AppType { get; set; }
        public string HonbunType { get; set; }
        public string Order{ get; set; }

        // Metadata for pagination.
        public int Total { get; set; }
        public int TotalPage { get; set; }
        public int PerPage { get; set; }
        public int Page { get; set; }
        public bool IsFirstPage { get; set; }
        public bool IsLastPage { get; set; }

        // The query result.
        public IList<WakaKashuDocument> Documents { get; set; }

    }
}
