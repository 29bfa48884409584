/*
 * Tree node with an id, a name, a child list created on demand and a found flag that starts false.
 */
namespace waka.lib.Models
{
    public class W2TreeItem
    {
        public int id;
        public string name;
        private W2TreeList childlst=null;
        private bool found_;
        public W2TreeItem(int i, string n)
        {
            id = i;
            name = n;
            found_ = false;
        }
        /// <summary>
        /// childlst stays null until the first addChild, so getChildList returns null for a leaf
        /// and callers must check it, as W2TreeList.resetFlag does.
        /// </summary>
        public void addChild(int i, string n)
        {
            if (childlst == null)
            {
                childlst = new W2TreeList();
            }
            childlst.Add(new W2TreeItem(i, n));
        }
        public W2TreeList getChildList()
        {
            return childlst;
        }
        public void setFound(bool found)
        {
            found_ = found;
        }
        public bool getFound()
        {
            return found_;
        }
    }
}
