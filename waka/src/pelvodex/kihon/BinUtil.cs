using System.IO;

namespace pelvodex.kihon
{
    /// <summary>
    /// BinaryWriter / BinaryReader の読み書き。文字列は BinaryWriter の長さ付き文字列で、null は "" として書く。
    /// AttrList は 個数(int) と 名前・値(string) の組で、AttrList.read が読む
    /// </summary>
    public class BinUtil
    {
        private BinaryWriter bw_;
        private BinaryReader br_;

        /// <summary>
        /// Each instance either writes or reads, depending on the constructor. The other field
        /// stays null, so the other set of methods throws.
        /// </summary>
        public BinUtil(BinaryWriter bw)
        {
            bw_ = bw;
        }
        public BinUtil(BinaryReader br)
        {
            br_ = br;
        }

        public void w(string s)
        {
            // A round trip turns null into "".
            bw_.Write(s ?? "");
        }
        public void w(bool b)
        {
            bw_.Write(b);
        }
        public void w(AttrList a)
        {
            // The count comes first, then name and value for each item. AttrList.read expects this
            // order.
            wi(a.Count);
            foreach (AttrItem item in a)
            {
                w(item.Name);
                w(item.Value);
            }
        }
        public void wi(int i)
        {
            bw_.Write(i);
        }
        public void wf(float f)
        {
            bw_.Write(f);
        }
        public void wl(long l)
        {
            bw_.Write(l);
        }

        /// <summary>
        /// Reads a length-prefixed string written by w(string).
        /// </summary>
        public string rt()
        {
            return br_.ReadString();
        }
        public int ri()
        {
            return br_.ReadInt32();
        }
        public float rf()
        {
            return br_.ReadSingle();
        }
        public bool rb()
        {
            return br_.ReadBoolean();
        }
        public long rl()
        {
            return br_.ReadInt64();
        }
    }
}
