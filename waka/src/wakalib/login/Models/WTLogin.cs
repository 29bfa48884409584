/*
 * Holds the shared enums, constants and static helpers for login and app identification: app
 * kinds, user types, tab ids, login types, version strings, database and storage directory names,
 * and font and print settings. There is no instance state, so callers use the type's static
 * members directly. GetAppType turns a name into an AppType. GetOSVersion reads the Windows build
 * number from the registry. GetAppNameFromAppType maps a LOGINTYPE to its display name through one
 * of the APPNAME constants.
 */
using System;
using System.Collections.Generic;
using Microsoft.Win32;
using pelvodex.kihon;

namespace wakalib.login.Models
{
    public class WTLogin
    {
        /// <summary>
        /// The constructor does nothing, and every field and method is static or const, so an
        /// instance carries no data.
        /// </summary>
        public WTLogin() { }

        /// <summary>
        /// Values follow declaration order, so inserting a member shifts every later number;
        /// invalid stays -1.
        /// </summary>
        public enum AppType { kosi, kota, koku, kshu, renga, all, kenkyu, journal, waji, SA_SANSHO, EPLAIN, invalid = -1 }
        //						     0     1     2     3     4     5     6         7        8     9          10      -1

        public enum USERTYPE { KOJIN, TOSHO, ANY }

        /// <summary>
        /// Tabs take values 0 to 13 in declaration order; TAB_INVALID stays -1 whatever is
        /// inserted.
        /// </summary>
        public enum TABID 
        {
            TAB_KASHU, TAB_KAIDAI, TAB_KU, TAB_GOI,
            TAB_UTADAI, TAB_UTABAN, TAB_RENKU, TAB_HITO, TAB_BOOK,
			/// <summary>
			/// These Japanese-named tabs continue the numbering, taking 9 through 13, and serve as
			/// identifiers as they stand.
			/// </summary>
			本文しおり, 凡例, 手引き, 環境設定, 終了,

			TAB_INVALID = -1
		};

		/// <summary>
		/// LOGINTYPE numbers its members separately from AppType, so casting an integer between the
		/// two does not keep names; LOGINTYPE.wakajiten is 2, while AppType 2 is koku.
		/// </summary>
		public enum LOGINTYPE
		{
			wakarenga, wakarengahaikai, wakajiten, kanri,
			meigetsu, heian, kenkyu, journal,
			LOGINTYPE_CHARGE, SEIHIN
		}

		public const string UpdateDate = "20161029";

		public const string AppTitle = "日本文学Web図書館";

		public const string APPVERSIONSogo = "6.1.12";
		public const string APPVERSIONAppMain = "5.1.12";

		public const string VersionString = "2026.2";
		/// <summary>
		/// These hold the same text as DBNAME_PHPDIR3 and DBNAME_HBNDIR3 but are separate
		/// constants, so editing one pair leaves the other unchanged.
		/// </summary>
		public const string DBNAME_PHPDIR = "webwaka3v4";
		public const string DBNAME_HBNDIR = "webwaka3_honbun";
		public const string VersionStringAppMain = "2026.2";

		/// <summary>
		/// RegMain and the two WAJI names are static fields, not const, so any code can reassign
		/// them at run time, and later readers see the new value.
		/// </summary>
		public static string RegMain = "software\\pelvodex\\webwaka";
		public static string WAJI_DBNAME = "wakajiten3";
		public static string WAJI_SUBDIR = "wakajiten3";

		public const string SERVER_NAME_KJSYSTEMS = "http://server.example";
		public const string SERVER_NAME_TEST = "http://203.0.113.100";

		public const string AZUREBLOB_SERVER = "https://storage.example";
		public const string AZUREBLOB_DIR_KOTA = "kota-20161029";
		public const string AZUREBLOB_DIR_KOSI = "kosi-20161029";
		public const string AZUREBLOB_DIR_KOKU = "koku-20161029";
		public const string AZUREBLOB_DIR_KSHU = "kshu-20161029";
		public const string AZUREBLOB_DIR_RENGA = "renga-202102";
		public const string AZUREBLOB_DIR_KENKYU = "kenkyu";
		public const string AZUREBLOB_DIR_JOURNAL = "journal";


		public const string DBNAME_WEBWAKA1 = "webwaka";
		public const string DBNAME_SUBDIR1 = "webwaka_v101";
		public const string DBNAME_HBNDIR1 = "webwaka_honbun";

		public const string DBNAME_WEBWAKA2 = "webwaka2";
		public const string DBNAME_HBNDIR2 = "webwaka2_honbun";

		public const string DBNAME_WEBWAKA3 = "wakarengahaikai";
		public const string DBNAME_PHPDIR3 = "webwaka3v4";
		public const string DBNAME_HBNDIR3 = "webwaka3_honbun";

		/// <summary>
		/// SUBDIR_HEIAN has the same text as DBNAME_WEBWAKA2, but the two are separate constants.
		/// </summary>
		public const string SUBDIR_HEIAN = "webwaka2";
		public const string DBNAME_WEBWAKA4 = "wakarenga";
		public const string SUBDIR_MEIGETU = "meigetu";
		public const string DBNAME_MEIGETU = "meigetu";
		public const string IMGDIR_MEIGETU = "image_meigetu";

		public const string APPNAME_WAJI = "和歌辞典";
		public const string APPNAME_WAKA = "WEB和歌";
		public const string APPNAME_HAIKU = "WEB俳句";
		public const string APPNAME_HEIAN = "WEB平安";
		public const string APPNAME_KENKYU = "WEB研究";
		public const string APPNAME_JOURNAL = "研究J";
		public const string APPNAME_MEIGETU = "明月記";

		public static AppType GetAppType(string appType)
		{
			// Names match case-sensitively. An unknown name throws ArgumentException and null
			// throws ArgumentNullException. A numeric string also parses, e.g. "3" gives kshu,
			// even when the number names no member.
			return (AppType)Enum.Parse(typeof(AppType), appType);
		}
		public const string MSG_OVERLICENCE = "既定の同時アクセス数を超えたため、ただいまログインできません\n後ほどアクセスしてください";

		public static int GetOSVersion()
		{
			string subKey = @"SOFTWARE\Microsoft\Windows NT\CurrentVersion";
			// The build number is stored as text, so it is converted to an integer; a stored
			// "19045" gives 19045.
			string name = "CurrentBuildNumber";
			// Reads from HKLM; a missing or empty value yields 0 rather than an exception.
			var val = waka.lib.kjlib.RegUtil.readRegBase(subKey, name, "", Registry.LocalMachine);
			if (string.IsNullOrEmpty(val)) return 0;
			return val.toInt(0);
		}


		public const int TATEYOKO_KETA = 3;

        public const string HBN_FONTNAME = "ＭＳ 明朝";
		public const float HBN_FONTSIZE = 10.5f;
		public const float HBN_FONTSIZE_PRINT = 9.5f;
		public const float PRT_GYOKANRATE = 1.8f;
		public const string PRINT_COPYRIGHT = "(C)2017 (株)サンプル書房 All rights reserved";

		public static string GetAppNameFromAppType(WTLogin.LOGINTYPE appType)
		{
			// A new dictionary is built on every call. Besides kanri, LOGINTYPE_CHARGE and SEIHIN
			// also have no entry, so they fail the same way.
			Dictionary<LOGINTYPE, string> appNameDic = new Dictionary<LOGINTYPE, string>()
			{
				{ LOGINTYPE.wakarenga, APPNAME_WAKA },
				{ LOGINTYPE.wakarengahaikai, APPNAME_HAIKU },
				{ LOGINTYPE.wakajiten, APPNAME_WAJI },
				{ LOGINTYPE.heian, APPNAME_HEIAN },
				{ LOGINTYPE.kenkyu, APPNAME_KENKYU },
				{ LOGINTYPE.journal, APPNAME_JOURNAL },
				{ LOGINTYPE.meigetsu, APPNAME_MEIGETU },
			};

			// kanri has no entry, so passing it throws KeyNotFoundException.
			return appNameDic[appType];
		}
	}
}
