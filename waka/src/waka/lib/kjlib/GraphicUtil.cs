/*
 * Converts point sizes to pixels: 12pt at 96 DPI gives 16.
 */
namespace waka.lib.kjlib
{
	/// <summary>
	/// ポイント数→ピクセル数
	/// </summary>
	public class GraphicUtil
	{

        public static float pt2pix(System.Drawing.Graphics g, float pt)
        {
            return pt * g.DpiX / 72;
        }
    }
}
