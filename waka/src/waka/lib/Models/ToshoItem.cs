/*
 * JSON record with a found flag, two ids, a name, an address string and an app list, each mapped
 * from its camelCase JSON name.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace waka.lib.Models
{
    public class ToshoItem
    {
        [JsonProperty(PropertyName = "isFound")]
        public bool IsFound { get; set; }
        [JsonProperty(PropertyName = "toshoId")]
        public string ToshoId { get; set; }
        [JsonProperty(PropertyName = "name")]
        public string Name { get; set; }
        /// <summary>
        /// The JSON name is ipadd, all lower case, though the property is IPAdd.
        /// </summary>
        [JsonProperty(PropertyName = "ipadd")]
        public string IPAdd { get; set; }
        [JsonProperty(PropertyName = "ninshoId")]
        public string NinshoId { get; set; }
        [JsonProperty(PropertyName = "appList")]
        public List<string> AppList { get; set; }
    }
}
