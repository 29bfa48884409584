using System;

namespace waka.gui.lib.Component
{
	/// <summary>
	/// All of these share EventHandler's signature, so one method can handle any of these events.
	/// </summary>
	public delegate void OnCloseForm(object sender, EventArgs e);
	public delegate void OnOpenFormShiori(object sender, EventArgs e);
	public delegate void OnOpenFormShioriAdd(object sender, EventArgs e);
	public delegate void OnOpenFormHistory(object sender, EventArgs e);
	public delegate void OnViewResult(object sender, EventArgs e);
	public delegate void OnCountUtaban(object sender, EventArgs e);
	public delegate void OnStartSearch(object sender, EventArgs e);
	public delegate void OnClearEdit(object sender, EventArgs e);
	public delegate void OnEventAppTypeChanged(object sender, EventArgs e);
}
