/*
 * Two-level list of 窓 entries (name plus kumino) that adds children to the last parent and saves
 * to a binary stream. WakaMadoList.write writes a count, then each item. Each item writes its name
 * and kumino and, only at level 0, its child list. read reverses that order, so write and read
 * must start at the same level. Children deeper than level 1 are never written.
 */
using pelvodex.kihon;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace waka.lib.Models
{
    [Serializable()]
    public class WakaMadoItem
    {
        public string name_;
        public int kumino_;
        /// <summary>
        /// Level 0 items write their children as a level 1 list, and level 1 items stop after name
        /// and kumino. For A(1) with child B(2), the output is count 1, "A", 1, count 1, "B", 2.
        /// </summary>
        public void write(System.IO.BinaryWriter bw, int level)
        {
            try
            {
                var bu = new BinUtil(bw);
                bu.w(name_);
                bu.wi(kumino_);
                if (level == 1)
                {
                    return;
                }
                level++;
                if (childlst_ == null)
                {
                    // A missing child list is written as count 0, which read takes as an empty
                    // list.
                    bu.wi(0);
                }
                else
                {
                    childlst_.write(bw, level);
                }
            }
            catch(Exception ex)
            {
                // A failure is rethrown with the nesting level in its message, so the level where
                // it happened can be seen.
                throw new Exception("mado write level=" + level.ToString() + " msg=" + ex.Message);
            }
        }
        public void read(System.IO.BinaryReader br, int level)
        {
            var bu = new BinUtil(br);
            name_ = bu.rt();
            kumino_ = bu.ri();
            if(level == 1)
            {
                return;
            }
            level++;
            // At level 0, read always creates a child list, even for count 0, so ChildList is
            // non-null after a read even where it was null before writing.
            childlst_ = new WakaMadoList();
            childlst_.read(br, level);
        }
        public override string ToString()
        {
            return name_;
        }
        public WakaMadoItem(string n, int k)
        {
            name_ = n;
            kumino_ = k;
        }
        public WakaMadoItem(){}

        /// <summary>
        /// Returns 0 when no child list has been created.
        /// </summary>
        public int countChild()
        {
            if( childlst_ == null )
            {
                return 0;
            }
            return childlst_.Count;
        }
        /// <summary>
        /// The child list is created on first use.
        /// </summary>
        public void addChild(string n, int k)
        {
            if ( childlst_ == null )
            {
                childlst_ = new WakaMadoList();
            }
            childlst_.Add(new WakaMadoItem(n, k));
        }
        /// <summary>
        /// Null until addChild or read creates the list.
        /// </summary>
        public WakaMadoList ChildList { get { return childlst_; } }


        private WakaMadoList childlst_;
    }
    [Serializable()]
    public class WakaMadoList : System.Collections.Generic.List<WakaMadoItem>
    {
        /// <summary>
        /// Top-level entry point; it starts at level 0 so that each item writes its children.
        /// </summary>
        public void write(System.IO.BinaryWriter bw)
        {
            write(bw, 0);
        }
        public void write(System.IO.BinaryWriter bw, int level)
        {
            try
            {
                var bu = new BinUtil(bw);
                bu.wi(Count);
                foreach (WakaMadoItem item in this)
                {
                    item.write(bw, level);
                }
            }
            catch (Exception ex)
            {
                throw new Exception("madolist write level=" + level.ToString() + " msg=" + ex.Message);
            }
        }
        public void read(System.IO.BinaryReader br)
        {
            read(br, 0);
        }
        /// <summary>
        /// Reads the count, then that many items, each at the given level; the stream must be in
        /// the layout write produced.
        /// </summary>
        public void read(System.IO.BinaryReader br, int level)
        {
            var bu = new BinUtil(br);
            int childnum = bu.ri();
            for (int i = 0; i < childnum; i++)
            {
                WakaMadoItem child = new WakaMadoItem();
                child.read(br, level);
                Add(child);
            }
        }

        public void addItem(string name, int kumino)
        {
            Add(new WakaMadoItem(name, kumino));
        }
        /// <summary>
        /// Attaches to the most recently added item, so parents must be added before their
        /// children; an empty list throws.
        /// </summary>
        public void addChild(string name, int kumino)
        {
            if ( Count == 0 )
            {
                throw new Exception("窓右の親（窓左）がありません 窓右=" + name);
            }
            this[this.Count - 1].addChild(name, kumino);
        }
        /// <summary>
        /// Joins the item names with "|", for example "A|B"; an empty list gives "".
        /// </summary>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            for(int i=0; i<Count; i++)
            {
                if( i!= 0 )
                {
                    sb.Append( "|" );
                }
                sb.Append( this[i].ToString() );
            }
            return sb.ToString();
        }
    }

    
}
