namespace pelvodex.kihon
{
    /// <summary>
    /// WakaTagText.TagFlag のビット番号。WakaStoryReader の TAG_* と同じビットを指す
    /// </summary>
    public enum TagFlag
    {
        /// <summary>
        /// 反転（TAG_HANTEN = 128）
        /// </summary>
        AllHanTen = 7,
        /// <summary>
        /// 検索語（TAG_AKAJI = 32768、CreateHantenXmlCore が検索語を囲む 赤字）
        /// </summary>
        Kakko = 15
    }

    public static class TagFlagHelper
    {
        public static long flagbit(TagFlag f)
        {
            return 1L << (int)f;
        }
    }
}
