namespace pelvodex.kihon.Utils
{
    /// <summary>
    /// 禁則処理の文字判定（1文字の文字列で判定し、それ以外は false）
    /// </summary>
    public static class KinsokuUtil
    {
        /// <summary>
        /// 行末に置けない文字（開き括弧）。次の行の頭に送る
        /// </summary>
        private const string START_CHARS = "「『（〔［｛〈《【〘〖“‘([{";
        /// <summary>
        /// 行頭に置けない文字（句読点、閉じ括弧、長音、小書きの仮名など）。前の行の末尾に付ける
        /// </summary>
        private const string END_CHARS = "、。，．,.・：；:;？！?!゛゜ヽヾゝゞ々ー－‐～…‥」』）〕］｝〉》】〙〗”’)]}ぁぃぅぇぉっゃゅょゎァィゥェォッャュョヮヵヶ";

        /// <summary>
        /// 行の頭に付く文字（行末禁則の文字）なら true
        /// </summary>
        public static bool isStartChar(string s)
        {
            return s.Length == 1 && START_CHARS.IndexOf(s[0]) >= 0;
        }
        /// <summary>
        /// 行の末尾に付く文字（行頭禁則の文字）なら true
        /// </summary>
        public static bool isEndChar(string s)
        {
            return s.Length == 1 && END_CHARS.IndexOf(s[0]) >= 0;
        }
    }
}
