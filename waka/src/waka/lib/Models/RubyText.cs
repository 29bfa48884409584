/*
 * Holds four ruby strings and four matching integers. The constructor calls reset, so the strings
 * start empty rather than null; reset leaves the integers unchanged.
 */
namespace waka.lib.Models
{
    public class RubyText
    {
        public string ruby;
        public string rubyl;
        public string rubyr2;
        public string rubyl2;
        public int ruby_s;
        public int rubyl_s;
        public int rubyr2_s;
        public int rubyl2_s;
        public RubyText()
        {
            reset();
        }
        public void reset()
        {
            ruby = "";
            rubyl = "";
            rubyr2 = "";
            rubyl2 = "";
        }
    };
}
