/*
 * Pairs an id with a display title, both set by the constructor.
 */
namespace waka.lib.Models
{
    public class LinkItem
    {
        public string id;
        public string title;
        public LinkItem(string i, string t)
        {
            id = i;
            title = t;
        }
    }
}
