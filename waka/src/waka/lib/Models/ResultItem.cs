/*
 * Pairs a status flag with a message text.
 */
namespace waka.lib.Models
{
    public class ResultItem
    {
        public bool Status { get; set; }
        public string Message { get; set; }
    }
}
