using pelvodex.kihon;
using System.IO;
using System.Xml;

namespace waka.gui.lib.Utils
{
    static class AzureFunctionHelper
    {
        /// <summary>
        /// Both outputs keep 0 and null when no matching element arrives; with several item
        /// elements only the last utaid survives.
        /// </summary>
        public static void GetUtaListFromUrl(string url,out int count ,out string utaid)
        {
            count = 0;
            utaid = null;


            var req = System.Net.WebRequest.Create(url) as System.Net.HttpWebRequest;
            req.Method = "GET";

            using (var stream = req.GetResponse().GetResponseStream())
            {
                using (XmlTextReader reader = new XmlTextReader(stream))
                {
                    // Clearing the resolver stops the reader from fetching external DTDs or
                    // entities named in the response.
                    reader.XmlResolver = null;
                    while (reader.Read())
                    {
                        if (reader.NodeType != XmlNodeType.Element) continue;

                        if (reader.Name == "waka")
                        {
                            count = ConvUtil.toInt(reader.GetAttribute("count"), 0);
                        }
                        else if (reader.Name == "item")
                        {
                            utaid = reader.GetAttribute("utaid");
                        }
                    }
                }
            }
        }
    }
}
