namespace pelvodex.kihon
{
    /// <summary>
    /// 読み込み処理の基底。ログと処理中のファイルを持つ
    /// </summary>
    public class kihon_base
    {
        public kihon_base(ILogger log)
        {
            Log = log;
        }
        public ILogger Log { get; }
        /// <summary>
        /// Starts as null; the caller sets it to the file being read.
        /// </summary>
        public string Path { get; set; }
    }
}
