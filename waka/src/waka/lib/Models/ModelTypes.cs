/*
 * Shared enums for person/book kinds, data types, draw modes, ordering, search, filter and
 * bookmark kinds, two event delegates, and the interface for drawn characters.
 */
using System;
using System.Drawing;
using pelvodex.kihon;

namespace waka.lib.Models
{
	/// <summary>
	/// All enum values are explicit, so any stored or cast integer depends on them; renumbering
	/// changes what saved numbers mean.
	/// </summary>
	public enum HITOTYPE
	{
		hito = 0,
		book = 1
	}

	public enum KOKU_DATATYPE
	{
		KOKU_MOKUJI = 0,
		KOKU_HITOBOOK = 1
	}

	public enum KSDrawMode
	{
		Normal = 0,
		Simple = 1,
		MULTIL = 2
	}

	public delegate void OnEventStoryReading(object sender, EventArgs e);

	public delegate void OnFontChange(object sender, EventArgs e);

	public enum OrderType
	{
		fileid = 0,
		year = 1
	}

	/// <summary>
	/// Values 0 to 6 are lowercase kinds and 7 onward uppercase ones; all share one numeric range.
	/// </summary>
	public enum SEARCHTYPE
	{
		ku = 0,
		goi = 1,
		utadai = 2,
		utaban = 3,
		renku = 4,
		all = 5,
		invalid = 6,
		SEARCH_KU = 7,
		SEARCH_KAMI = 8,
		SEARCH_SIMO = 9,
		NONE = 10,
		SHIBORI = 11,
		HAN_KANA = 12,
		HAN_HIRA = 13,
		PUBLISH = 14,
		CODE = 15,
		KOTOBAGAKI = 16,
		NORMAL = 17,
		KUSETSUGI = 18
	}

	public enum SHIBORITYPE
	{
		kosikajin = 0,
		kashu = 1,
		shubetu = 2,
		jidai = 3,
		ku = 4,
		kotahito = 5,
		kokuBunruiId = 6,
		kokuSakushaId = 7,
		kokuShuttenId = 8,
		kokuKatagakiId = 9
	}

	public enum SHIORITYPE
	{
		Shiori = 0,
		Hist = 1
	}

	/// <summary>
	/// 描画する文字のインターフェース
	/// </summary>
	public interface W2AbstractWaxChar
	{
		/// <summary>
		/// Members are vertical position, size and width, text with attributes, ruby offsets, a
		/// width-calculation flag, tag bits and a top y.
		/// </summary>
		float PosY { get; set; }
		float Size { get; }
		float Width { get; }
		string Text { get; set; }
		AttrList Attrs { get; set; }
		/// <summary>
		/// Takes the graphics, a font name, sx, a selection flag, gamenw, topy and gaidir.
		/// </summary>
		void draw(Graphics g, string fnt, float sx, bool bSel, float gamenw, float topy, string gaidir);
		float RubyPlusY { get; set; }
		float RubyForceY { get; set; }
		float getCharWidth(int m);
		bool CalcWidth { get; set; }
		long TagFlag { get; }
		float DanTopY { get; set; }
	}
}
