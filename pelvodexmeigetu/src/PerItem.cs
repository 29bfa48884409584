/*
 * Wraps a view percentage for display, where 0 shows a special label instead of a percentage.
 */
namespace pelvodex.meigetu
{
    public class PerItem
    {
        private int per; // 値 0の場合は特別な文言。ちゃんと％の値ではない

        public int Per
        {
            get {
                return per;
            }
        }

        public PerItem(int p)
        {
            per = p;
        }
        public override string ToString()
        {
            if (per == 0)
            {
                return "全体表示";
            }
            else
            {
                // The value is right-aligned in five characters: 80 becomes "   80%".
                return string.Format("{0,5}%", per);
            }
        }
    }
}
