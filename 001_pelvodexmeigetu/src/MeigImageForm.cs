using System;
using System.Windows.Forms;

namespace pelvodex.meigetu
{
    /// <summary>
    /// Handlers for paging forward and back. They have the same signature as EventHandler.
    /// </summary>
    public delegate void OnNextPage(object sender , EventArgs e);
    public delegate void OnPrevPage(object sender , EventArgs e);
}
