using waka.lib.Models;

namespace waka.gui.lib.Component
{
	/// <summary>
	/// 作者別句検索(俳文): 作者の索引 (hito.csv) から句を一覧にして開く。
	/// </summary>
	public class W2SearchHitoComp : W2SearchTreeComp
	{
		public W2SearchHitoComp() : base(HITOTYPE.hito, "作者")
		{
		}
	}
}
