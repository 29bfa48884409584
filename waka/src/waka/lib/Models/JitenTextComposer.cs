using pelvodex.kihon.Utils;

namespace waka.lib.Models
{
    /// <summary>
    /// TextWaxの作成を行う 通常のTagText用
    /// </summary>
    public class JitenTextComposer : WakaTextComposerBase
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="app"></param>
        /// <param name="jizume"></param>
        /// <param name="gaijidir"></param>
        public JitenTextComposer(wakalib.login.Models.WTLogin.AppType app, int jizume, string gaijidir) : base(app, jizume, gaijidir)
        {
        }

        /// <summary>
        /// Dictionary text starts at the top of the line.
        /// </summary>
        public override float getStartY()
        {
            return 0;
        }

        /// <summary>
        /// Dictionary text is wrapped to the line depth.
        /// </summary>
        public override bool isNariyuki()
        {
            return true;
        }
    }
    //end class JitenTextComposer
}
