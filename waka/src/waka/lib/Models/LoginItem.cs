/*
 * Shape of a login record for Newtonsoft.Json. JsonProperty maps each camelCase JSON name, such as
 * isFound, appList and kenkyuList, onto its property. AppList holds strings and KenkyuList holds
 * ints.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace waka.lib.Models
{
    public class LoginItem
    {
        public const string ApiKey = "<LOGIN_ITEM_API_KEY>";
        [JsonProperty(PropertyName = "isFound")]
        public bool IsFound { get; set; }
        [JsonProperty(PropertyName = "user")]
        public string User { get; set; }
        [JsonProperty(PropertyName = "mail")]
        public string Mail { get; set; }
        [JsonProperty(PropertyName = "password")]
        public string Password { get; set; }
        [JsonProperty(PropertyName = "appList")]
        public List<string> AppList { get; set; }
        [JsonProperty(PropertyName = "kenkyuList")]
        public List<int> KenkyuList { get; set; }
    }
}
