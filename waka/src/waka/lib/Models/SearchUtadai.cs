/*
 * JSON record with a string id, a numeric ResultId, a ResultStt to ResultEnd pair and a Level,
 * each mapped to its camelCase name.
 */
using Newtonsoft.Json;

namespace waka.lib.Models
{
    public class SearchUtadai
    {
        [JsonProperty("id")]
        public string id { get; set; }
        [JsonProperty("resultId")]
        public int ResultId { get; set; }
        [JsonProperty("resultStt")]
        public int ResultStt { get; set; }
        [JsonProperty("resultEnd")]
        public int ResultEnd { get; set; }
        [JsonProperty("level")]
        public int Level { get; set; }
    }
}
