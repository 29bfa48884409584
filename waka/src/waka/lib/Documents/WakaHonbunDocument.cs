/*
 * Plain data holder for an application type, a file path and its text.
 */
using System.Xml.Serialization;

namespace waka.lib.Documents
{
	public class WakaHonbunDocument
	{
		public string AppType { get; set; }
		//ファイルのパス
		public string FileName { get; set; }
		public string Text { get; set; }

	}
}
