/*
 * Data holders: an entry with Id, Sakusha1, Shubetsu and Sakusha2 that owns a list of KashuItem,
 * each carrying an id, name and integer UtaIdList.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace waka.lib.Documents
{
	public class WakaSakushaDocument
	{
		public string Id { get; set; }
		public string Sakusha1 { get; set; }
		public string Shubetsu { get; set; }
		public string Sakusha2 { get; set; }
		public List<KashuItem> KashuList { get; set; }

	}

	public class KashuItem
	{
		public string Id { get; set; }
		public string Name { get; set; }
		public List<int> UtaIdList { get; set; }
	}
}
