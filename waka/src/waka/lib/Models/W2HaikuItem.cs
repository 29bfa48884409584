/*
 * Node in a tree of titles and body text, with a parent link that the constructor leaves unset.
 */
namespace waka.lib.Models
{
    public class W2HaikuItem
    {
        public W2HaikuItem parent;
        public int level;
        /// <summary>
        /// 親ノードの場合には、0
        /// 本文の場合には、title[0]
        /// </summary>
        public string id;
        public int mador;
        public string title;
        /// <summary>
        /// Only an empty id means a title; a null id is not equal to "", so it counts as body text.
        /// </summary>
        public bool isTitle()
        {
            return (id == "" ? true : false);

        }
        public bool isHonbun()
        {
            return !this.isTitle();
        }

        public W2HaikuItem(int l, string i, int m, string t)
        {
            level = l;
            mador = m;
            id = i;
            title = t;
        }
    }
}
