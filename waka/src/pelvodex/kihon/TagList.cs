using System.Collections.Generic;

namespace pelvodex.kihon
{
    /// <summary>
    /// タグ付テキストの要素：開始タグ、終了タグ、空タグ（&lt;名前/&gt;、開始タグとして扱う）、テキスト。
    /// タグの Attrs はそのタグの属性。テキストの Attrs は囲んでいるタグの名前（値 ""）と属性
    /// </summary>
    public class TagBase
    {
        /// <summary>
        /// Empty tags report isOpen() true and isClose() false. Only the parser tells them apart.
        /// </summary>
        internal enum Kind { Text, Open, Close, Empty }

        private readonly Kind kind_;
        private readonly string name_;
        private readonly string text_;

        /// <summary>
        /// Text items get their own copies of names and values, so later edits to a tag's Attrs do
        /// not reach them.
        /// </summary>
        public AttrList Attrs { get; } = new AttrList();

        internal TagBase(Kind kind, string name, string text)
        {
            kind_ = kind;
            name_ = name;
            text_ = text;
        }

        /// <summary>
        /// タグ名。テキストは ""
        /// </summary>
        public string getName()
        {
            return name_;
        }
        public string getValue(string name)
        {
            return Attrs[name];
        }
        /// <summary>
        /// テキスト。タグは ""
        /// </summary>
        public string getText()
        {
            return text_;
        }
        public bool isOpen()
        {
            return kind_ == Kind.Open || kind_ == Kind.Empty;
        }
        public bool isClose()
        {
            return kind_ == Kind.Close;
        }
        public bool isText()
        {
            return kind_ == Kind.Text;
        }
        public override string ToString()
        {
            // Tags return "", so joining ToString over a list gives the plain text.
            return text_;
        }
    }

    public class TagList : List<TagBase>
    {
    }
}
