/*
 * A composer variant whose lines start 30 units down (UTABAN_HEIGHT) and which does not flow text.
 * The base class therefore turns each tag text into one character object on its paragraph's line,
 * with no wrapping. The second constructor appends to a given WakaWaxLines instead of a new one.
 */
namespace waka.lib.Models
{
    /// <summary>
    /// TextWaxの作成を行う 通常のTagText用
    /// </summary>
    public class WakaTextComposer : WakaTextComposerBase
    {
        private const float UTABAN_HEIGHT = 30f;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="app"></param>
        /// <param name="jizume"></param>
        public WakaTextComposer(wakalib.login.Models.WTLogin.AppType app, int jizume, string gaijidir) : base(app, jizume, gaijidir)
        {
        }

        public WakaTextComposer(WakaWaxLines lines, wakalib.login.Models.WTLogin.AppType app, int jizume, string gaijidir) : base(lines, app, jizume, gaijidir)
        {
        }

        public override float getStartY()
        {
            return UTABAN_HEIGHT;
        }

        public override bool isNariyuki()
        {
            return false;
        }
    }
    //end class WakaTextComposer
}
