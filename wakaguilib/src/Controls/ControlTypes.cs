using System;

namespace waka.gui.lib.Controls
{
	/// <summary>
	/// All share the EventHandler signature, so any method with that shape can subscribe.
	/// </summary>
	public delegate void OnEventViewHonbunFromID(object sender, EventArgs e);
	public delegate void OnTextViewScrollUpdate(object sender, EventArgs e);
	public delegate void OnTextViewViewImage(object sender, EventArgs e);
	public delegate void OnEventResize(object sender, EventArgs e);
	public delegate void OnEventYomiEnter(object sender, EventArgs e);
}
