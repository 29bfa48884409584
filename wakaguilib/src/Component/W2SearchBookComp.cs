using waka.lib.Models;

namespace waka.gui.lib.Component
{
	/// <summary>
	/// 出典別句検索(俳文): 出典の索引 (book.csv) から句を一覧にして開く。
	/// </summary>
	public class W2SearchBookComp : W2SearchTreeComp
	{
		public W2SearchBookComp() : base(HITOTYPE.book, "出典")
		{
		}
	}
}
