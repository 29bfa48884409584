/*
 * Turns tagged text into a list of character entries. TagTextUtil.parseText splits buf into tags
 * and text runs. Each tag for which isOpen() is true becomes a W2Gaiji named by its fname value.
 * Each text run becomes one or more W2Char entries.
 */
using System;
using System.Collections.Generic;

namespace waka.lib.Models
{
    public class W2CharList : List<W2CharBase>
    {
        private void addgai(string fname)
        {
            Add(new W2Gaiji(fname));
        }
        private void addchar(string ch)
        {
            Add(new W2Char(ch));
        }


        public void createCharList(string buf)
        {
            pelvodex.kihon.TagList lst = new pelvodex.kihon.TagList();
            string emsg = "";
            pelvodex.kihon.TagTextUtil.parseText(buf, ref lst, true, ref emsg);
            foreach (var tag in lst)
            {
                if (tag.isOpen())
                {
                    var fname = tag.getValue("fname");
                    // A tag without fname stops the parse with an exception; entries added before
                    // it stay in the list.
                    if (fname.Length == 0)
                    {
                        throw new Exception("外字ファイル名を取得できない " + tag.ToString());
                    }
                    addgai(fname);
                }
                else
                {
                    // A run containing &# is kept whole as a single W2Char, so the reference is
                    // not split apart.
                    if (tag.ToString().IndexOf("&#", StringComparison.Ordinal) >= 0)
                    {
                        addchar(tag.ToString());
                    }
                    else
                    { 
                        var tagText = tag.ToString();
                        // Any other run yields one entry per UTF-16 char, so a surrogate pair
                        // yields two entries.
                        for (int i = 0; i < tagText.Length; i++)
                        {
                            var ch = tagText[i];
                            addchar(ch.ToString());
                        }
                    }

                }
            }
        }
    }
}
