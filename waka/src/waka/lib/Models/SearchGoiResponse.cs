/*
 * Newtonsoft.Json shapes of a search reply: a success flag and a message, plus a list of results,
 * each mapped from its camelCase JSON name.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace waka.lib.Models
{
    public class SearchGoiResponse
    {
        [JsonProperty("isSuccess")]
        public bool IsSuccess { get; set; }
        [JsonProperty("message")]
        public string Message { get; set; }
        [JsonProperty("result")]
        public List<SearchGoiResult> Result { get; set; }
    }
    public class SearchGoiResult
    {
        /// <summary>
        /// id is a string and is kept apart from the numeric ResultId.
        /// </summary>
        [JsonProperty("id")]
        public string id { get; set; }
        [JsonProperty("resultId")]
        public int ResultId { get; set; }
        [JsonProperty("utadai")]
        public int Utadai { get; set; }
        [JsonProperty("text")]
        public string Text { get; set; }

        [JsonProperty("resultText")]
        public string ResultText { get; set; }

        /// <summary>
        /// Holds a list of ints alongside the single ResultId.
        /// </summary>
        [JsonProperty("resultIdList")]
        public List<int> ResultIdList { get; set; }

    }
}
