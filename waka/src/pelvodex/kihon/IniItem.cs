namespace pelvodex.kihon
{
    /// <summary>
    /// ini の1項目（名前=値）
    /// </summary>
    public class IniItem
    {
        public string name;
        public string value;
        /// <summary>
        /// Neither part is trimmed. IniFileReader splits at the first '=', so only the value can
        /// contain '='.
        /// </summary>
        public IniItem(string name, string value)
        {
            this.name = name;
            this.value = value;
        }
    }
}
