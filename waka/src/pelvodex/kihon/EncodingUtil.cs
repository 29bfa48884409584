using System.Text;

namespace pelvodex.kihon
{
    public static class EncodingUtil
    {
        public static Encoding SJIS
        {
            // A new lookup runs on each access. On .NET Core and later, this name resolves only
            // after CodePagesEncodingProvider has been registered.
            get { return Encoding.GetEncoding("Shift_JIS"); }
        }
    }
}
