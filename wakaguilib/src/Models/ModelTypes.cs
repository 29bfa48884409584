using System;

namespace waka.gui.lib.Models
{
	public delegate void OnEventUpdateNumLabel(object sender, EventArgs e);
	public delegate void OnEventYomiEmpty(object sender, EventArgs e);
	public delegate void OnMessageStartedSearch(object sender, EventArgs e);
	public delegate void OnMessageFinishedSearch(object sender, EventArgs e);
}
