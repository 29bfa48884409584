/*
 * Gives access to one shared MeigKankyo, which is created on the first request.
 */
using pelvodex.kihon;

namespace pelvodex.meigetu
{
    /// <summary>
    /// MeigKankyoクラスを使いやすくするユーティリティ
    /// </summary>
    public class MeigKankyoUtil
    {
        private static MeigKankyo kankyo_;

        /// <summary>
        /// MeigKankyoクラスを返す
        /// </summary>
        /// <returns></returns>
        public static MeigKankyo get()
        {
            return get(0);
        }

        /// <summary>
        /// MeigKankyoを返す
        /// </summary>
        /// <param name="release"></param>
        /// <returns></returns>
        public static MeigKankyo get(int release)
        {
            // Only release 0 creates the instance. Any other value returns the current one, which
            // is null if no get() or get(0) call has happened yet.
            if (release == 0)
            {
                if (kankyo_ == null)
                {
                    kankyo_ = new MeigKankyo();
                }
            }
            return kankyo_;
        }
    }
}
