using System.Windows.Forms;
using waka.gui.lib.Models;
using waka.lib.Extensions;
using waka.lib.Models;
using waka.gui.lib.Controls;

namespace waka.gui.lib.Component
{
	/// <summary>
	/// KSInputComp の概要の説明です。
	/// </summary>
	public partial class KSInputComp : UserControl
	{
		/// <summary>
		/// Only builds the designer layout; no values or handlers are set here.
		/// </summary>
		public KSInputComp()
		{
			//
			// Windows フォーム デザイナー サポートに必要です。
			//
			InitializeComponent();
		}
	}
}
