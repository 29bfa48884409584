using System;
using System.Windows.Forms;

namespace waka.gui.lib.Controls
{
	/// <summary>
	/// setEnabled は別スレッド (件数の集計) からも呼ばれるので、UI スレッドに回して設定する。
	/// </summary>
	public class KSButton : Button
	{
		delegate void SetEnabledCallback(bool b);

		public void setEnabled(bool b)
		{
			if (this.InvokeRequired)
			{
				// This blocks the worker until the UI thread re-enters setEnabled, which then
				// takes the else branch.
				this.Invoke(new SetEnabledCallback(setEnabled), new object[] { b });
			}
			else
			{
				this.Enabled = b;
			}
		}
	}
}
