/*
 * Reads collection documents through the BaseRepository GET helper, which adds the function key
 * and optional dev flag and parses the JSON reply. Each method only picks a function name and
 * builds the query fragment, and failures reach the caller as exceptions from the helper.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using System.Windows.Forms;
using waka.lib.Models;
using static wakalib.login.Models.WTLogin;
using waka.lib.Documents;

namespace waka.lib.Repositories
{
    public class KashuRepository : BaseRepository
    {
        public KashuRepository(string functionUrl, string functionKey)
        {
            _functionUrl = functionUrl;
            _functionKey = functionKey;
        }

        /// <summary>
        /// linkidを含む出典をリスト形式で返す
        /// </summary>
        /// <param name="linkId">linkId</param>
        /// <returns>出典ドキュメントのリスト</returns>
        public async Task<List<WakaKashuDocument>> FindLinkKashu(int[] linkId)
        {
            string funcName = "FindLinkKashu";
            // Only the first 30 ids are sent; for example, ids 1 to 40 produce linkid=1,2,...,30
            // and the other ten are dropped.
            var maxLenLinkId = linkId.Select(m => m.ToString()).Take(30);
            string attrText = "linkid=" + string.Join(",", maxLenLinkId);

            return await GetFromApi<List<WakaKashuDocument>>(funcName, attrText);
        }

        /// <summary>
        /// <see cref="WakaKashuDocument"/>を返す
        /// </summary>
        /// <param name="appType"><see cref="AppType"/>で指定したAPP種別</param>
        /// <param name="fileName">出典の fileName.json</param>
        /// <returns>出典ドキュメント</returns>
        public async Task<WakaKashuDocument> FindKashu(AppType appType, string fileName)
        {
            string funcName = "FindKashu";
            // appType and fileName are passed unchanged, unlike the lower-cased file name in
            // HonbunRepository.
            string attrText = string.Format("appType={0}&fileName={1}", appType, fileName);

            return await GetFromApi<WakaKashuDocument>(funcName, attrText);
        }

        /// <summary>
        /// 出典リストを返す
        /// </summary>
        /// <param name="appTypes"><see cref="AppType"/>でAPP種別指定前者は指定しなくても良い</param>
        /// <param name="honbunType">表示する出典データの本文データの有無<see cref="Constant.HonbunType"/></param>
        /// <param name="order"><see cref="OrderType"/></param>
        /// <returns>出典リスト<see cref="KashuMetaInfo"/></returns>
        public async Task<KashuMetaInfo> ReadKashuList(AppType[] appTypes, Constant.HonbunType honbunType, OrderType order)
        {
            string funcName = "GetKashu";
            // Null or empty appTypes leave the fragment empty so it starts with the ampersand
            // below; otherwise, for example, appType=haiku,heian is joined from the enum names.
            string attrText = appTypes?.Length>0?"appType=" + string.Join(",", appTypes):"";
            attrText += string.Format("&honbunType={0}", honbunType);
            attrText += string.Format("&order={0}", order);
            // The page size is fixed at 100000, and no later page is ever requested.
            attrText += string.Format("&perPage={0}", 100000);

            return await GetFromApi<KashuMetaInfo>(funcName, attrText);
        }
    }
}
