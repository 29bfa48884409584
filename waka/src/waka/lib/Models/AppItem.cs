/*
 * Defines the app kinds and exposes their names as strings, in the same order as the enum members.
 */
namespace waka.lib.Models
{
    public class AppItem
    {
        public enum AppType
        {
            webwaka,
            haiku,
            heian,
            jiten,
            journal,
            kenkyu,
            meigetu,
        };

        /// <summary>
        /// A new array is built on every read, so callers never change a shared copy.
        /// </summary>
        public static string[] AppTable => new[] {
            AppType.webwaka.ToString(), // 0
            AppType.haiku.ToString(),
            AppType.heian.ToString(),
            AppType.jiten.ToString(),
            AppType.journal.ToString(),
            AppType.kenkyu.ToString(),
            AppType.meigetu.ToString()
        };
    }
}
