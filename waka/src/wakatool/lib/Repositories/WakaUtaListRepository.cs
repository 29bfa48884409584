/*
 * Fetches song entries for a list of ids from the GetUtaList function through the BaseRepository
 * GET helper. Lists longer than 500 are split into requests of at most 500 ids, and the replies
 * are concatenated in order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using waka.lib.Repositories;
using wakatool.lib.Documents;

namespace wakatool.lib.Repositories
{
    public class WakaUtaListRepository : BaseRepository
    {
        public WakaUtaListRepository(string functionUrl, string functionKey)
        {
            _functionUrl = functionUrl;
            _functionKey = functionKey;
        }
        /// <summary>
        /// 指定したutaidに対応する出典を返す
        /// </summary>
        /// <param name="utaIdList">出典IDのリスト</param>
        /// <returns>出典ドキュメントのリスト</returns>
        public async Task<List<WakaUtaListDocument>> Get(List<int> utaIdList)
        {
            string funcName = "GetUtaList";
            const int chunkSize = 500;
            // Ids are grouped by their position divided by 500; for example, 1200 ids give groups
            // of 500, 500 and 200, which means three requests.
            var subArrays = utaIdList.Select((v, i) => new {v, i})
                .GroupBy(x => x.i / chunkSize)
                .Select(g => g.Select(x => x.v));
            List<WakaUtaListDocument> result = new List<WakaUtaListDocument>();

            // A list of 500 or fewer ids, including an empty one, is sent as one request, and that
            // reply list is returned as is.
            if (utaIdList.Count <= chunkSize) {
                string attrText = "utaid=" + string.Join(",", utaIdList);
                result = await GetFromApi<List<WakaUtaListDocument>>(funcName, attrText);
            } else {
                foreach (var subArray in subArrays) {
                    string attrText = "utaid=" + string.Join(",", subArray);
                    result.AddRange(await GetFromApi<List<WakaUtaListDocument>>(funcName, attrText));
                }
            }
            return result;
        }
    }
}
