/*
 * Converts strings to numbers, returning the caller's default whenever parsing fails.
 */
namespace pelvodex.kihon
{
    public class ConvUtil
    {
        public static float toFloat2(string buf, float def) {
            float d;
            // Parsing follows the current culture, so the decimal separator depends on locale.
            if (float.TryParse(buf, out d)) return d;
            return def;
        }
        public static int toInt(string buf, int def) {
            int d = def;
            // A failed TryParse sets d to zero, so the default must be returned separately below.
            if (int.TryParse(buf, out d)) return d;
            return def;
        }

        public static long toLong(string buf, long def) {
            long d = def;
            if (long.TryParse(buf, out d)) return d;
            return def;
        }
    }
}
