/*
 * Reads an INI settings file from the prog container at the storage address and answers lookups
 * for the Heian URL, database and hbn URL entries. Every lookup downloads and parses the whole
 * file again. Each name has a name.list group of entries and a name.default group, whose name item
 * selects the default entry from the list.
 */
using pelvodex.kihon;
using kjlib.lib.Models;
using System.Net.Http;
using System.Threading.Tasks;
using System.Collections.Generic;
using System.Linq;

namespace waka.lib.Repositories
{
    public class SettingsRepository
    {
        private static string MainUrl { get { return waka.lib.Models.WakaKankyoUtil.get().StorageURL; } }
        private const string ProgContainer = "prog";


        private const string NameHeianHbnUrl = "平安hbnurl";
        private const string NameHeianDb = "平安db";
        private const string NameHeianUrl = "平安url";

        private string SettingUrl
        {
            get { return MainUrl + "/" + ProgContainer + "/" + "settings.ini"; }
        }
        private static HttpClient Client
        {
            // Each read creates a new client, which the reader disposes.
            get { return new HttpClient(); }
        }
        public async Task<IniGroups> ReadSettingFile()
        {
            using (var client = Client)
            using (var stream = await client.GetStreamAsync(SettingUrl))
            {
                IniGroups result;
                IniFileReader.ReadFromStream(stream, System.Text.Encoding.UTF8, out result);
                return result;
            }
        }
        private async Task<string> GetName(string name)
        {
            var settings = await ReadSettingFile();
            // For example, with 平安url the name item of 平安url.default gives a key, and the value
            // under that key in 平安url.list is returned; when a group lookup yields null, the
            // result is null.
            var defs = settings[name + ".default"];
            var def = defs?.Items?["name"];
            var lst = settings[name +".list"];
            return lst?.Items?[def];
        }
        private async Task<List<string>> GetList(string name)
        {
            var settings = await ReadSettingFile();
            var lst = settings[name + ".list"];
            // Returns the values of all entries in the list group, or null when the group or its
            // items are null.
            return lst?.Items?.Select(m => m.value).ToList();
        }

        public async Task<string> GetHeianUrl()
        {
            return await GetName(NameHeianUrl);
        }
        public async Task<List<string>> GetHeianUrlList()
        {
            return await GetList(NameHeianUrl);
        }
        public async Task<string> GetHeianDbName()
        {
            return await GetName(NameHeianDb);
        }
        public async Task<List<string>> GetHeianDbList()
        {
            return await GetList(NameHeianDb);
        }
        public async Task<string> GetHeianHbnUrlName()
        {
            return await GetName(NameHeianHbnUrl);
        }
        public async Task<List<string>> GetHeianHbnUrlList()
        {
            return await GetList(NameHeianHbnUrl);
        }
    }
}
