/*
 * Stores a fixed start and end page pair. PageRangeList is a plain list of these pairs, used as
 * MeigKankyo.PageList.
 */
using System.Collections.Generic;

namespace pelvodex.meigetu
{
    public class PageRangeList : List<PageRange>
    {
    }

    public class PageRange
    {
        private int stt_;
        private int end_;

        public PageRange(int stt, int end)
        {
            stt_ = stt;
            end_ = end;
        }
        public int Stt
        {
            get { return stt_; }
        }
        public int End
        {
            get { return end_; }
        }
    }
}
