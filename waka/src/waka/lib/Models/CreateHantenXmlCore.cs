/*
 * Copies an XML file element by element into a UTF-8 output file. Inside 本文, the content of
 * elements whose 行番 or 組番 falls in a selected range is wrapped in <反転>, and search terms in text
 * are wrapped in <赤字>. Call setupSearchText before createKuminoXmlFromPath for terms to be marked;
 * with no terms, text is copied escaped but otherwise unchanged. All conversion state lives in
 * local variables while XmlTextReader streams the file. Nodes that MoveToContent skips, such as
 * whitespace, comments and the source XML declaration, are not written; a fixed UTF-8 declaration
 * is written instead.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security;
using System.Text;
using System.Xml;
using pelvodex.kihon;

namespace waka.lib.Models
{
    public class CreateHantenXmlCore
    {
        /// <summary>
        /// Holds the element names after whose end tag a line break is written; everything else in
        /// the output stays on one line.
        /// </summary>
        static bool isBreakTag(string tagName)
        {
            string[] tagsbreak = { "文章", "窓一覧", "窓", "よみ", "歌", "文章" };
            foreach (string tag in tagsbreak)
            {
                if (tag == tagName)
                {
                    return true;
                }
            }
            return false;
        }
        List<string> searchText_;
        /// <summary>
        /// Stores the list by reference, so changes the caller makes to it later are seen by the
        /// next conversion.
        /// </summary>
        public void setupSearchText(List<string> lst)
        {
            searchText_ = lst;
        }
        /// <summary>
        /// Returns buf unchanged when isMushi is true (the caller passes true inside 割注) or when no
        /// terms are set. Otherwise each term found in buf is wrapped; for example, the term 花 and
        /// the text 花の色 give &lt;赤字&gt;花&lt;/赤字&gt;の色.
        /// </summary>
        private string replaceAkajiText(string buf, bool isMushi)
        {
            if (isMushi)
            {
                return buf;
            }
            if (searchText_ == null || searchText_.Count == 0)
            {
                return buf;
            }
            string retstr = buf;
            foreach (string searchText in searchText_)
            {
                if (buf.Contains(searchText))
                {
                    retstr = retstr.Replace(searchText, "<赤字>" + searchText + "</赤字>");
                }
            }
            return retstr;
        }

        public void createKuminoXmlFromPath(int selstt, int selend, string srcpath, string outpath)
        {
            FileStream fs = new FileStream(srcpath, FileMode.Open, FileAccess.Read);
            XmlTextReader xmlReader = new XmlTextReader(fs);
            xmlReader.XmlResolver = null;
            StreamWriter sw = new StreamWriter(outpath, false, Encoding.UTF8);
            sw.WriteLine("<?xml version=\"1.0\" encoding=\"UTF-8\" ?>");
            // hanten is 0 when no match is pending, 1 after a matching attribute, and 2 while a
            // <反転> wrapper is open; current holds the name of the element that matched.
            int hanten = 0;
            string current = "";
            // Becomes true at the first 本文 element and is never reset, so range matching also
            // applies to every element after it.
            bool isHonbun = false;
            // Keeps the name of the most recently opened element, so text that follows a nested
            // end tag is still judged by the inner element's name.
            string tagName = "";
            bool isWarichu = false;
            while (xmlReader.Read())
            {
                xmlReader.MoveToContent();
                if (xmlReader.NodeType == XmlNodeType.Element)
                {
                    tagName = xmlReader.Name;
                    if (tagName == "本文")
                    {
                        isHonbun = true;
                    }
                    if (tagName == "割注" && !xmlReader.IsEmptyElement)
                    {
                        isWarichu = true;
                    }

                    // The reader's Value is unescaped, so attribute values and text are escaped
                    // again when they are written.
                    sw.Write("<" + xmlReader.Name);
                    if (xmlReader.HasAttributes)
                    {
                        for (int i = 0; i < xmlReader.AttributeCount; i++)
                        {
                            xmlReader.MoveToAttribute(i);
                            sw.Write(string.Format(" {0}=\"{1}\"", xmlReader.Name, SecurityElement.Escape(xmlReader.Value)));
                            const string gyobanstr = "行番";
                            if (isHonbun)
                            {
                                if (xmlReader.Name == gyobanstr || xmlReader.Name == "組番")
                                {
                                    // Inclusive range: with selstt 3 and selend 5, a 行番 or 組番 of
                                    // 3, 4 or 5 matches.
                                    if ((selstt <= ConvUtil.toInt(xmlReader.Value, 0))
                                        && (ConvUtil.toInt(xmlReader.Value, 0) <= selend))
                                    {
                                        hanten = 1;
                                        current = tagName;
                                    }
                                }
                            }
                        }
                    }
                    // Returns from the last attribute to the element, so IsEmptyElement and the
                    // closing of the start tag refer to the element itself.
                    xmlReader.MoveToElement();
                    if (xmlReader.IsEmptyElement)
                    {
                        sw.Write("/");
                    }
                    sw.Write(">");
                    if (hanten == 1)
                    {
                        if (current == tagName && xmlReader.IsEmptyElement)
                        {
                            // An empty element has no content to wrap.
                            hanten = 0;
                            current = "";
                        }
                        else if (current == tagName)
                        {
                            // For example, <歌 行番="4"> becomes <歌 行番="4"><反転>, and the end-tag
                            // branch later writes </反転> just before </歌>.
                            sw.Write("<反転>");
                            hanten++;
                        }
                    }
                }
                // Text in the four listed elements is escaped but never marked with <赤字>; all
                // other text also passes through the search-term marking.
                if (xmlReader.MoveToContent() == XmlNodeType.Text)
                {
                    if (new string[] { "集名", "窓左", "窓右", "窓" }.Any((m) => { return m == tagName; }))
                    {
                        sw.Write(SecurityElement.Escape(xmlReader.Value));
                    }
                    else
                    {
                        sw.Write(replaceAkajiText(SecurityElement.Escape(xmlReader.Value),isWarichu));
                    }
                }
                if (xmlReader.NodeType == XmlNodeType.EndElement)
                {
                    if (xmlReader.Name == "割注")
                    {
                        isWarichu = false;
                    }
                    // The wrapper closes at the first end tag whose name equals current.
                    if (hanten == 2)
                    {
                        if (current == xmlReader.Name)
                        {
                            sw.Write("</反転>");
                            hanten = 0;
                            current = "";
                        }
                    }

                    sw.Write("</" + xmlReader.Name + ">");
                    if (isBreakTag(xmlReader.Name))
                    {
                        sw.WriteLine("");
                    }
                }
            }
            // Disposing the writer flushes its buffered output to outpath.
            if (sw != null)
            {
                sw.Dispose();
            }
            if (xmlReader != null)
            {
                xmlReader = null;
            }
            if (fs != null)
            {
                fs.Dispose();
            }
            GC.Collect();
            return;
        }



    }
}
