/*
 * Holds one kashu entry: file location with optional anchor, linked kashu ids, titles and two
 * ordering numbers; ToString returns Title.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace waka.lib.Documents
{
    public class WakaKashuDocument
    {
        public string AppType { get; set; }

        public int FileId { get; set; }

        //ファイルのパス
        public string FileName { get; set; }
        //ファイル内のジャンプするアンカー名
        public string JumpName { get; set; }

		/// <summary>
		/// Joins path and anchor with a bar, e.g. FileName "a.htm" and JumpName "x" give "a.htm|x";
		/// a null or empty JumpName returns FileName alone.
		/// </summary>
		public string GetFileNameWithJumpName()
		{
			if( !string.IsNullOrEmpty(JumpName))
			{
				return FileName + "|" + JumpName;
			}
			return FileName;

		}
        /// <summary>
        /// リンクする歌集のid
        /// </summary>
        public List<int> LinkId { get; set; }

        //歌集名称
        public string Title { get; set; }
        /// <summary>
        /// 歌集名短 新編国歌から
        /// </summary>
        public string TitleShort { get; set; }
        //歌集名称かな
        public string Title2 { get; set; }
        /// <summary>
        /// 完成された年
        /// </summary>
        public int OrderHistory { get; set; }
        /// <summary>
        /// 勅撰集の順番
        /// </summary>
        public int OrderKansu { get; set; }
        /// <summary>
        /// コンボボックス等で表示される際に、表示する内容
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return this.Title;
        }
	}
}
